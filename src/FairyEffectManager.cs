using Data;

/// <summary>
/// The effect of the fairy that a racer brings: its preset's value, or 0 with no fairy.
/// </summary>
public static class FairyEffectManager
{
    /// <summary>
    /// Fairies whose effect the race's code names, by their fairy id.
    /// </summary>
    public enum Fairy
    {
        SIRENA = 25
    }

    public static float GetFairyEffect(Player player)
    {
        FairyPreset fairyPreset;
        return RSProductionData.Get().fairyPresetDict.TryGetValue(player.currentFairyId, out fairyPreset) ? fairyPreset.value1 : 0f;
    }
}
