/// <summary>
/// Talents that the race's code names, by their id in the talent presets.
/// </summary>
public enum TalentId
{
    DISGUISE = 10,
    SOFTEN_THE_BLOW = 11,
    NEVER_GIVE_UP = 12,
    POWER_RUSH = 13
}
