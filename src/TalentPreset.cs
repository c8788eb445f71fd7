/*
 * Inspector-serialized talent-tree node with its type, level values, grid position, unlock
 * requirements and display data.
 */
using UnityEngine;

[System.Serializable]
public class TalentPreset
{
    [System.Serializable]
    public class LevelSetting
    {
        public float value1;
        public float value2;
    }

    public int id;

    public Data.Talent.Type type;

    public string nameTK;
    public string descriptionTK;

    /// <summary>
    /// A talent id, like talentRequireId; type, point and level requirements sit beside it.
    /// </summary>
    public int childernTalentId;
    public int maxLevel;

    public int typeRequirePoint;
    public int talentRequireId;
    public int talentRequireLevel;

    public int row;
    public int col;
    public Color typeColor;

    public string iconTextureSpriteName;
    /// <summary>
    /// Starts empty; it holds the values for each level.
    /// </summary>
    public LevelSetting[] levelSettings = new LevelSetting[0];
}
