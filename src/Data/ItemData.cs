using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// An item at a level, with its current reforge (0 = none, N = the preset's reforge setting
    /// N - 1) and the reforges unlocked for it. Names, texts and numbers come from its preset.
    /// </summary>
    public class ItemData
    {
        public int itemId;
        public int level;
        public int reforge;
        public List<int> unlockedReforges;

        public ItemData(int itemId, int level, int reforge, List<int> unlockedReforges)
        {
            this.itemId = itemId;
            this.level = level;
            this.reforge = reforge;
            this.unlockedReforges = unlockedReforges ?? new List<int>();
        }

        public ItemPreset itemPreset
        {
            get { return RSProductionData.Get().itemPresetDict[itemId]; }
        }

        /// <summary>
        /// The setting of the current level; its price is what the next level costs.
        /// </summary>
        public ItemPreset.LevelSetting currentLevelSetting
        {
            get { return itemPreset.levelSettings[level - 1]; }
        }

        public ItemType type
        {
            get { return itemPreset.itemType; }
        }

        public bool isMaxLevel
        {
            get { return level >= itemPreset.mexLevel; }
        }

        ItemPreset.ReforgeSetting reforgeSetting
        {
            get { return reforge > 0 ? itemPreset.reforgeSettings[reforge - 1] : null; }
        }

        public string baseName
        {
            get { return Translate.T(itemPreset.nameTK); }
        }

        /// <summary>
        /// A reforged item goes by its reforge's name, icon and details.
        /// </summary>
        public string name
        {
            get { return reforge > 0 ? Translate.T(reforgeSetting.nameTK) : baseName; }
        }

        public string spriteName
        {
            get { return reforge > 0 ? reforgeSetting.iconTextureSpriteName : itemPreset.iconTextureSpriteName; }
        }

        public bool isReforge
        {
            get { return reforge > 0; }
        }

        /// <summary>
        /// The model that a racer holds while the item is ready: the reforge's own, or the item's.
        /// </summary>
        public UnityEngine.GameObject holdingItemPrefab
        {
            get { return reforge > 0 ? reforgeSetting.characterHoldingPrefab : itemPreset.characterHoldingPrefab; }
        }

        public string detailsText
        {
            get { return Translate.T(reforge > 0 ? reforgeSetting.detailTK : itemPreset.detailTK); }
        }

        public string descriptionText
        {
            get { return Translate.T(itemPreset.descriptionTK); }
        }

        public string reforgeTag
        {
            get { return GetReforgeTag(reforge); }
        }

        /// <summary>
        /// What the levels have added so far: the current level's value1, a percentage.
        /// </summary>
        public string upgradeText
        {
            get { return Translate.T(itemPreset.upgradeTK, "@value", Common.Round(currentLevelSetting.value1, 1)); }
        }

        public string upgradeTypeName
        {
            get { return Translate.T("item.upgradeType." + itemPreset.upgradeType); }
        }

        /// <summary>
        /// What the next level adds to value1; only below the max level.
        /// </summary>
        public float upgradeDifferent
        {
            get { return itemPreset.levelSettings[level].value1 - currentLevelSetting.value1; }
        }

        public bool IsReforgeUnlocked(int reforgeId)
        {
            return unlockedReforges.Contains(reforgeId);
        }

        /// <summary>
        /// "Original" for no reforge, else "Reforge" and the reforge's symbol.
        /// </summary>
        public static string GetReforgeTag(int reforgeId)
        {
            return reforgeId > 0 ? Translate.T("ui.item.reforge.tag", "@symbol", GetReforgeSymbol(reforgeId)) : Translate.T("ui.item.reforge.tag.none");
        }

        /// <summary>
        /// "-" for no reforge, then A, B, C... by reforge id.
        /// </summary>
        public static string GetReforgeSymbol(int reforgeId)
        {
            return reforgeId > 0 ? ((char)('A' + reforgeId - 1)).ToString() : "-";
        }
    }
}
