/*
 * Editor-side jewel config that keeps real Texture2D references. CastToProduction turns it into a
 * JewelConfig that holds only texture names, building a new Jewel and JewelType for each entry.
 * mineGemPerSecond, mineTime and mineCost are not set here and keep JewelConfig's own defaults.
 */
using UnityEngine;

public class DevJewelConfig : ScriptableObject
{
    [System.Serializable]
    public class Jewel
    {
        public string name;
        public Texture2D[] itemTextures = new Texture2D[5];
    }

    [System.Serializable]
    public class JewelType
    {
        public string name;
        public Texture2D borderTexture;
        public Texture2D iconTexture;
    }

    public int[] mineSlotPrice = new int[4];
    public Jewel[] jewels = new Jewel[4];
    public JewelType[] jewelTypes = new JewelType[5];

    public JewelConfig CastToProduction() {
        JewelConfig jewelConfig = new JewelConfig();

        // Arrays are reference types, so the production config shares this same price array
        // instead of a copy.
        jewelConfig.mineSlotPrice = this.mineSlotPrice;
        jewelConfig.jewels = new JewelConfig.Jewel[this.jewels.Length];
        for (int i = 0; i < this.jewels.Length; i++)
        {
            DevJewelConfig.Jewel jewel = this.jewels[i];
            JewelConfig.Jewel targetJewel = new JewelConfig.Jewel();
            targetJewel.name = jewel.name;
            targetJewel.itemTextures = new string[jewel.itemTextures.Length];
            for (int j = 0; j < jewel.itemTextures.Length; j++)
            {
                // A missing texture becomes an empty name instead of throwing; every other slot
                // keeps its texture's asset name.
                targetJewel.itemTextures[j] = jewel.itemTextures[j] != null ? jewel.itemTextures[j].name : string.Empty;
            }

            jewelConfig.jewels[i] = targetJewel;
        }

        jewelConfig.jewelTypes = new JewelConfig.JewelType[this.jewelTypes.Length];
        // Each jewel type must be non-null, because its name is read without a check.
        for (int i = 0; i < this.jewelTypes.Length; i++)
        {
            JewelConfig.JewelType targetJewelType = new JewelConfig.JewelType();
            targetJewelType.name = this.jewelTypes[i].name;
            targetJewelType.borderTexture = this.jewelTypes[i].borderTexture != null ? this.jewelTypes[i].borderTexture.name : string.Empty;
            targetJewelType.iconTexture = this.jewelTypes[i].iconTexture != null ? this.jewelTypes[i].iconTexture.name : string.Empty;
            jewelConfig.jewelTypes[i] = targetJewelType;
        }

        return jewelConfig;
    }
}
