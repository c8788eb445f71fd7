/// <summary>
/// An item's reforges by their number (1 or 2, 0 is none); the second is the offensive one.
/// </summary>
public enum ItemReforgeIndex
{
    OFFENSIVE_REFORGE = 2
}
