/*
 * Serializable record of one fairy's id, text keys, icon name, prefab, animation override and idle
 * speed, two values, level factor and rank.
 */
using UnityEngine;
using System;

/// <summary>
/// Lets Unity serialize the public fields when this class is embedded in a serialized object, so
/// they can be edited in the Inspector.
/// </summary>
[Serializable]
public class FairyPreset
 {
    public int fairyId;
    public string nameTK = string.Empty;
    public string descriptionTK = string.Empty;
    public string detailTK = string.Empty;
    public string iconTextureSpriteName;
    public GameObject fairyPrefab;
    public AnimatorOverrideController animationController;
    public float animationIdleSpeed = 1;
    public float value1;
    public float value2;
    public float levelFactor = 0f;
    public string levelupDescription;
    public FairyRank fairyRank = FairyRank.B;
}
