/// <summary>
/// The three modes of the fairy view: drawing a fairy, buying eggs, and the fairy box.
/// </summary>
public enum FairyViewMode
{
    DRAW,
    BUY,
    VIEW
}
