using UnityEngine;

/// <summary>
/// A button of a background, an optional icon at its left and a text. The setters only record;
/// Commit lays them out. The background shows its hover sprite while the button is held.
/// </summary>
public class GrowButton : Button
{
    public tk2dSlicedSprite backgroundSprite;
    public tk2dSprite iconSprite;
    Label label;

    string text = string.Empty;
    Color textColor = Color.white;
    float textSize = 8f;
    string backgroundSpriteName = string.Empty;
    string hoverSpriteName = string.Empty;
    string iconSpriteName = string.Empty;
    float iconSize;
    float iconScale = 1f;
    float width = 200f;
    float height = 80f;
    AnchorIds anchor = AnchorIds.MIDDLE_CENTER;
    bool centerIgnoreIcon;
    TextAlignment textAlignment = TextAlignment.Center;
    int drawOrder;
    DrawLayerIds drawLayer = DrawLayerIds.DEFAULT;
    float _alpha = 1f;

    public static GrowButton Create(Transform parent)
    {
        return PrefabLoader.Load<GrowButton>(PrefabID.GrowButton_Prefab, parent);
    }

    public float alpha
    {
        set
        {
            _alpha = value;
            Commit();
        }
    }

    public GrowButton SetText(string text)
    {
        this.text = text;
        return this;
    }

    public GrowButton SetText(string text, Color color, float size)
    {
        this.text = text;
        textColor = color;
        textSize = size;
        return this;
    }

    /// <summary>
    /// Where the text sits in the room beside the icon.
    /// </summary>
    public GrowButton SetTextAlignment(TextAlignment alignment)
    {
        textAlignment = alignment;
        return this;
    }

    /// <summary>
    /// The background draws at the order, the icon and the text above it.
    /// </summary>
    public GrowButton SetDrawOrder(int order, DrawLayerIds layer)
    {
        drawOrder = order;
        drawLayer = layer;
        return this;
    }

    public GrowButton SetBackgroundSprite(string spriteName, string hoverSpriteName)
    {
        backgroundSpriteName = spriteName;
        this.hoverSpriteName = hoverSpriteName;
        return this;
    }

    /// <summary>
    /// The icon takes a square of the given size at the left edge, drawn at the given scale.
    /// </summary>
    public GrowButton SetIcon(string spriteName, float size, float scale)
    {
        iconSpriteName = spriteName;
        iconSize = size;
        iconScale = scale;
        return this;
    }

    public GrowButton SetSize(float width, float height)
    {
        this.width = width;
        this.height = height;
        return this;
    }

    public GrowButton SetAnchor(AnchorIds anchor)
    {
        this.anchor = anchor;
        return this;
    }

    /// <summary>
    /// When set, the text is centred on the whole button instead of on the room beside the icon.
    /// </summary>
    public GrowButton SetCenterIgnoreIcon(bool ignore)
    {
        centerIgnoreIcon = ignore;
        return this;
    }

    public void Commit()
    {
        if (label == null)
        {
            label = Label.Create(transform);
        }

        // The centre of the button, seen from its anchor.
        string anchorName = anchor.ToString();
        float centerX = anchorName.EndsWith("LEFT") ? width / 2f : anchorName.EndsWith("RIGHT") ? -width / 2f : 0f;
        float centerY = anchorName.StartsWith("TOP") ? -height / 2f : anchorName.StartsWith("BOTTOM") ? height / 2f : 0f;
        bool hasIcon = !string.IsNullOrEmpty(iconSpriteName);

        backgroundSprite.SetSprite(backgroundSpriteName);
        backgroundSprite.anchor = tk2dBaseSprite.Anchor.MiddleCenter;
        backgroundSprite.dimensions = new Vector2(width, height);
        backgroundSprite.transform.localPosition = new Vector3(centerX, centerY, 0f);
        backgroundSprite.color = new Color(1f, 1f, 1f, _alpha);
        backgroundSprite.SortingOrder = drawOrder;
        backgroundSprite.GetComponent<Renderer>().sortingLayerName = drawLayer.ToString();

        iconSprite.gameObject.SetActive(hasIcon);
        iconSprite.SetSprite(iconSpriteName);
        iconSprite.scale = Vector3.one * iconScale;
        iconSprite.transform.localPosition = new Vector3(centerX - width / 2f + iconSize / 2f, centerY, -1f);
        iconSprite.color = new Color(1f, 1f, 1f, _alpha);
        iconSprite.SortingOrder = drawOrder + 1;
        iconSprite.GetComponent<Renderer>().sortingLayerName = drawLayer.ToString();

        // The room for the text: the whole button, or the part beside the icon.
        float left = centerX - width / 2f + ((hasIcon && !centerIgnoreIcon) ? iconSize : 0f);
        float right = centerX + width / 2f;
        TextAnchor textAnchor = textAlignment == TextAlignment.Left ? TextAnchor.MiddleLeft : textAlignment == TextAlignment.Right ? TextAnchor.MiddleRight : TextAnchor.MiddleCenter;
        label.SetText(text).SetColor(new Color(textColor.r, textColor.g, textColor.b, textColor.a * _alpha)).SetSize(textSize).SetTextAnchor(textAnchor).SetDrawOrder(drawOrder + 2, drawLayer).Commit();
        label.localX = textAlignment == TextAlignment.Left ? left : textAlignment == TextAlignment.Right ? right : (left + right) / 2f;
        label.localY = centerY;
    }

    protected override void OnMouseDown()
    {
        backgroundSprite.SetSprite(hoverSpriteName);
        base.OnMouseDown();
    }

    protected override void OnMouseUp()
    {
        backgroundSprite.SetSprite(backgroundSpriteName);
        base.OnMouseUp();
    }
}
