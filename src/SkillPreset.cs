/*
 * Inspector-serialized character skill, stored by characterId, so each character has exactly one
 * entry.
 */
using UnityEngine;

[System.Serializable]
public class SkillPreset
{
    public CharacterId characterId;

    public string nameTK = string.Empty;
    public string descriptionTK = string.Empty;
    public string iconSpriteName = string.Empty;

    public float value1;
    public float value2;
    public float value3;

    public GameObject firePrefab;
}
