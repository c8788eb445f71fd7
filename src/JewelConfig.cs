/*
 * Production jewel config that refers to textures by name only; DevJewelConfig.CastToProduction
 * builds it from the editor version.
 */
using UnityEngine;

[System.Serializable]
public class JewelConfig
{
    [System.Serializable]
    public class Jewel
    {
        public string name;
        public string[] itemTextures = new string[5];
    }

    [System.Serializable]
    public class JewelType
    {
        public string name;
        public string borderTexture;
        public string iconTexture;
    }

    public float mineGemPerSecond;
    public int[] mineSlotPrice = new int[4];
    public Jewel[] jewels = new Jewel[4];
    public JewelType[] jewelTypes = new JewelType[5];
    /// <summary>
    /// mineTime and mineCost each have three entries, read together by index.
    /// </summary>
    public int[] mineTime = new int[3] { 43200, 0, 259200 };
    public int[] mineCost = new int[3] { 50000, 50, 1 };
}
