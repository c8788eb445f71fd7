public enum AchievementCollectionType
{
}
