// Stand-in for the 2D Toolkit (tk2d) plug-in, which can't be had here. Sprites keep color, scale, sorting
// order, sprite name, dimensions and anchor; a text mesh keeps its text and color. Nothing is drawn.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

    [SerializeField] Color _color = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;
    [SerializeField] string _spriteName = string.Empty;

    public Color color { get { return _color; } set { _color = value; } }
    public Vector3 scale { get { return _scale; } set { _scale = value; } }
    public int SortingOrder { get { return GetComponent<Renderer>().sortingOrder; } set { GetComponent<Renderer>().sortingOrder = value; } }
    public string spriteName { get { return _spriteName; } }

    public bool SetSprite(string spriteName)
    {
        // Any name is accepted and true returned; the toolkit returns false and logs an error for
        // a name missing from the sprite collection.
        _spriteName = spriteName;
        return true;
    }
}

public class tk2dSprite : tk2dBaseSprite { }
public class tk2dTiledSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField] Vector2 _dimensions = new Vector2(50, 50);
    [SerializeField] Anchor _anchor = Anchor.LowerLeft;
    public Vector2 dimensions { get { return _dimensions; } set { _dimensions = value; } }
    public Anchor anchor { get { return _anchor; } set { _anchor = value; } }
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string _text = string.Empty;
    [SerializeField] Color _color = Color.white;
    [SerializeField] TextAnchor _anchor = TextAnchor.UpperLeft;
    [SerializeField] Vector3 _scale = Vector3.one;
    [SerializeField] float _wordWrapWidth = 0f;

    public string text { get { return _text; } set { _text = value; } }
    public Color color { get { return _color; } set { _color = value; } }
    public TextAnchor anchor { get { return _anchor; } set { _anchor = value; } }
    public Vector3 scale { get { return _scale; } set { _scale = value; } }
    public float wordWrapWidth { get { return _wordWrapWidth; } set { _wordWrapWidth = value; } }
    public int SortingOrder { get { return GetComponent<Renderer>().sortingOrder; } set { GetComponent<Renderer>().sortingOrder = value; } }
}
