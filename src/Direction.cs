/// <summary>
/// The way a list runs.
/// </summary>
public enum Direction
{
    VERTICAL,
    HORIZONTAL
}
