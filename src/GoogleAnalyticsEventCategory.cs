/// <summary>
/// Event categories sent to analytics as they are written.
/// </summary>
public enum GoogleAnalyticsEventCategory
{
    GameAccess,
    BuyFairyEggs
}
