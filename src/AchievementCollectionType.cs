/// <summary>
/// Kinds of achievement collection; it declares no members, so only the default 0 exists.
/// </summary>
public enum AchievementCollectionType
{
}
