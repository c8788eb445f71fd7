/*
 * Parallel arrays: entry i of each value array translates translationKeys[i].
 */
using UnityEngine;

[System.Serializable]
public class TranslationData
{
    public string[] translationKeys;
    public string[] translationValues_ZHTW;
    public string[] translationValues_EN;
}
