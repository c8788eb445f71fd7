/// <summary>
/// Currencies an achievement can pay: COINS is 0 and DIAMONDS is 1.
/// </summary>
public enum AchievementRewardType
{
    COINS,
    DIAMONDS
}
