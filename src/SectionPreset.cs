/*
 * Inspector-serialized layout of one stage section: its zoom type, placed patterns, special
 * objects, obstacles and end point.
 */
using UnityEngine;


[System.Serializable]
public class SectionPreset
{

	public StageSectionId stageSectionId;
    public GamePlayZoomType zoomType;


    /// <summary>
    /// A pattern placed at a position, with a list of theme preset ids and an isRandomAllStyle flag
    /// that defaults to true.
    /// </summary>
    [System.Serializable]
    public class PatternData
    {
        public StagePatternId patternId;
        public string[] themePresetIds = new string[0];
        public Vector3 position = Vector3.zero;

        public bool isRandomAllStyle = true;
    }
    public PatternData[] patternDataArray;

    /// <summary>
    /// A special object placed at a position, with GemMakerData for its gem settings.
    /// </summary>
    [System.Serializable]
    public class SpecialData
    {
        public StageSpecialId specialId;
        public Vector3 position = Vector3.zero;

        public GemMakerData gemMakerData;
    }
    public SpecialData[] specialDataArray;

    /// <summary>
    /// An obstacle with its position and rotation.
    /// </summary>
    [System.Serializable]
    public class ObstructData
    {
        public StageObstructId obstructId;
        public Vector3 position = Vector3.zero;
        public Vector3 rotation = Vector3.zero;
    }
    public ObstructData[] obstructDataArray;

    public Vector2 endPoint = Vector2.zero;
}
