/// <summary>
/// Sorting layers, drawn in this order; the name is used as the renderer's sorting layer.
/// </summary>
public enum DrawLayerIds
{
    DEFAULT,
    HUD
}
