/// <summary>
/// Fairies that the race's code names, by their id in the fairy presets.
/// </summary>
public enum FairyId
{
    JELLY_FISH = 22,
    RACHEL_DOLL = 23
}
