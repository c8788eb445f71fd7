/*
 * A named decoration layout for one stage pattern, grouped by parentPattern and looked up by
 * idHash.
 */
using UnityEngine;

[System.Serializable]
public class PatternThemePreset
{

    [System.Serializable]
    public class DecorationData
    {
        public StageDecorationId decorationId;
        public FacingId facing;
        public Vector3 position = Vector3.zero;
    }

    public StagePatternId parentPattern;

    /// <summary>
    /// Must be unique across all presets, because RSProductionData adds it as a dictionary key.
    /// </summary>
    public string idHash = string.Empty;

    public DecorationData[] decorationArray = new DecorationData[0];
}
