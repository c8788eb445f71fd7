using UnityEngine;

/// <summary>
/// A fairy's picture in a square frame. A locked fairy, one that the player doesn't hold, is
/// shown grey.
/// </summary>
public class FairyIcon : Button
{
    const float DEFAULT_SIZE = 100f;

    public tk2dSlicedSprite frameSprite;
    public tk2dSprite iconSprite;

    public Data.Fairy fairy { get; private set; }

    public static FairyIcon Create(Transform parent)
    {
        return PrefabLoader.Load<FairyIcon>(PrefabID.FairyIcon_Prefab, parent);
    }

    public float alpha
    {
        set { spritesAlpha = value; }
    }

    public void Setup(Data.Fairy fairy)
    {
        Setup(fairy, DEFAULT_SIZE, false);
    }

    public void Setup(Data.Fairy fairy, float size, bool isLocked)
    {
        this.fairy = fairy;
        frameSprite.anchor = tk2dBaseSprite.Anchor.MiddleCenter;
        frameSprite.dimensions = new Vector2(size, size);
        iconSprite.SetSprite(RSProductionData.Get().fairyPresetDict[fairy.fairyId].iconTextureSpriteName);
        iconSprite.scale = Vector3.one * (size / DEFAULT_SIZE);
        iconSprite.color = isLocked ? new Color(0.5f, 0.5f, 0.5f) : Color.white;
    }
}
