/// <summary>
/// Talents that the race's code names, by their id in the talent presets.
/// </summary>
public enum TalentId
{
    DISGUISE = 10
}
