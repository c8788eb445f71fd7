/// <summary>
/// Gameplay_Interface_EmotionIcon is a pooled HUD button for one emotion. Setup stores the id and
/// looks it up in RSProductionData's emotion dictionary to pick the HUD icon sprite, then makes the
/// icon fully opaque. The drawOrder setter puts the background one above and the icon two above the
/// given value.
/// </summary>
public class Gameplay_Interface_EmotionIcon : Button
{
    public int emotionId;
    public tk2dSprite backgroundSprite;
    public tk2dSprite iconSprite;

    public static Gameplay_Interface_EmotionIcon Create(UnityEngine.Transform parent)
    {
        var _this = UIComponentPool.Load<Gameplay_Interface_EmotionIcon>(PrefabID.Gameplay_Interface_EmotionIcon_Prefab, parent);

        return _this;
    }

    private EmotionPreset emotionPreset { get { return RSProductionData.Get().emotionPresetDict[emotionId]; } }

    public int drawOrder
    {
        set
        {
            backgroundSprite.SortingOrder = value + 1;
            iconSprite.SortingOrder = value + 2;
        }
    }

    public float alpha
    {
        set
        {
            backgroundSprite.color = new UnityEngine.Color(1, 1, 1, value);
            iconSprite.color = new UnityEngine.Color(1, 1, 1, value);
        }
    }

    public void Setup(int emotionId)
    {
        this.emotionId = emotionId;
        iconSprite.SetSprite(emotionPreset.hudIconSpriteName);

        alpha = 1;
    }
}
