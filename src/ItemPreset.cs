/*
 * Inspector-serialized item definition with per-level prices and values, reforge variants,
 * prefabs, sprite names and translation keys.
 */
using UnityEngine;

[System.Serializable]
public class ItemPreset
{
    /// <summary>
    /// One entry per upgrade level; value1 to value3 are read by item logic elsewhere.
    /// </summary>
    [System.Serializable]
    public class LevelSetting
    {
        public int price;
        public float value1;
        public float value2;
        public float value3;
    }
    /// <summary>
    /// A reforged variant with its own price, sprites, prefabs and text keys, which replace the
    /// base item's.
    /// </summary>
    [System.Serializable]
    public class ReforgeSetting
    {
        public int price;
        public string iconTextureSpriteName = string.Empty;
        public string announcerSpriteName = string.Empty;
        public GameObject characterHoldingPrefab;
        public GameObject fireItemPrefab;

        public string nameTK = string.Empty;
        public string detailTK = string.Empty;
        public string reforgeTK = string.Empty;
    }

    public int id;
    public ItemType itemType;
    public ItemUpgradeType upgradeType;
    public int sorting;
    public GameObject characterHoldingPrefab;
    public GameObject fireItemPrefab;

    public bool isSpecial;

    public string nameTK = string.Empty;
    public string descriptionTK = string.Empty;
    public string detailTK = string.Empty;
    public string upgradeTK = string.Empty;

    /// <summary>
    /// The level count is the length of levelSettings, which is 10 unless the asset changes it.
    /// </summary>
    public int mexLevel { get { return levelSettings.Length; } }
    public LevelSetting[] levelSettings = new LevelSetting[10];
    public ReforgeSetting[] reforgeSettings = new ReforgeSetting[1];

    public string iconTextureSpriteName = string.Empty;
    public string announcerSpriteName = string.Empty;
}
