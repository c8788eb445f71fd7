/*
 * Serializable jewel definition: an id, a name key, a type, a quality tier and the stat bonuses it
 * grants.
 */
using UnityEngine;

[System.Serializable]
public class JewelPreset
{
    public int id;
    public string nameTK = string.Empty;
    public Type jewelType;
    public Quality jewelQuality;
    /// <summary>
    /// Each entry is a CharacterStatsBonus; only those whose isValid is true carry an effect.
    /// </summary>
    public CharacterStatsBonus[] characterStatsBonuses;

    public enum Quality
    {
        NONE = 0,
        JEWEL_QUALITY_1 = 1,
        JEWEL_QUALITY_2 = 2,
        JEWEL_QUALITY_3 = 3,
        JEWEL_QUALITY_4 = 4,
        JEWEL_QUALITY_5 = 5,
    }

    public enum Type
    {
        NONE = 0,
        JEWEL_TYPE_1 = 1,
        JEWEL_TYPE_2 = 2,
        JEWEL_TYPE_3 = 3,
        JEWEL_TYPE_4 = 4,
    }
}
