/// <summary>
/// Scene backgrounds that can be loaded; NONE is 0, the enum's default.
/// </summary>
public enum BackgroundId
{
    NONE,
    MAIN_THEME_BRIGHT,
    MAIN_THEME_DARK,
    LANDING,
    THEME01,
    THEME02
}
