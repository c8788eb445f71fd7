/// <summary>
/// Screen names sent to analytics as they are written.
/// </summary>
public enum GoogleAnalyticsScreen
{
    LANDING
}
