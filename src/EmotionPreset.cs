/*
 * Links an emotion id to its HUD icon sprite and gameplay prefab.
 */
using UnityEngine;

[System.Serializable]
public class EmotionPreset
{
    public int id;
    public string hudIconSpriteName;
    public GameObject gameplayPrefab;
}
