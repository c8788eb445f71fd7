using UnityEngine;

/// <summary>
/// A line of text. The setters only record; Commit shows what they recorded. Text that starts with
/// "@" is a translation key, with any inline values as "@key#@var#value#".
/// </summary>
public class Label : iMono
{
    public tk2dTextMesh textMesh;

    string text = string.Empty;
    Color color = Color.white;
    float size = 8f;
    TextAnchor textAnchor = TextAnchor.MiddleCenter;
    int order;
    DrawLayerIds layer = DrawLayerIds.DEFAULT;
    float wordWrapWidth;
    bool bold;

    public static Label Create(Transform parent)
    {
        return PrefabLoader.Load<Label>(PrefabID.Label_Prefab, parent);
    }

    /// <summary>
    /// Sets the draw order and shows it at once.
    /// </summary>
    public int drawOrder
    {
        set
        {
            order = value;
            Commit();
        }
    }

    public Label SetText(string text)
    {
        this.text = text ?? string.Empty;
        return this;
    }

    public Label SetSize(float size)
    {
        this.size = size;
        return this;
    }

    public Label SetColor(Color color)
    {
        this.color = color;
        return this;
    }

    /// <summary>
    /// Channels from 0 to 255.
    /// </summary>
    public Label SetColor(int r, int g, int b, int a)
    {
        return SetColor(new Color(r / 255f, g / 255f, b / 255f, a / 255f));
    }

    public Label SetTextAnchor(TextAnchor anchor)
    {
        textAnchor = anchor;
        return this;
    }

    public Label SetDrawOrder(int order, DrawLayerIds layer = DrawLayerIds.DEFAULT)
    {
        this.order = order;
        this.layer = layer;
        return this;
    }

    /// <summary>
    /// Lines break at the width; 0 keeps the text on one line.
    /// </summary>
    public Label SetWordWarp(float width)
    {
        wordWrapWidth = width;
        return this;
    }

    /// <summary>
    /// Kept only: the text mesh has no bold face.
    /// </summary>
    public Label SetBold(bool bold)
    {
        this.bold = bold;
        return this;
    }

    public void Commit()
    {
        textMesh.text = text.StartsWith("@") ? Translate.T(text) : text;
        textMesh.color = color;
        textMesh.scale = Vector3.one * size;
        textMesh.anchor = textAnchor;
        textMesh.wordWrapWidth = wordWrapWidth;
        textMesh.SortingOrder = order;
        textMesh.GetComponent<Renderer>().sortingLayerName = layer.ToString();
    }
}
