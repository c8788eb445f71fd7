public enum AchievementRewardType
{
    COINS
}
