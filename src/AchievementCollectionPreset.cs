/*
 * Inspector-serialized definition of an achievement collection, keyed by achievementCollectionId
 * in RSProductionData.
 */
using UnityEngine;

[System.Serializable]
public class AchievementCollectionPreset
{

    public int achievementCollectionId;

    public string nameTK = string.Empty;
    public string detailTK = string.Empty;

    public bool isGrouped;
    public bool isAccumulated;
    public bool isHidden;

    public AchievementCollectionType collectionType;

}
