/// <summary>
/// What one row of a list area shows, and the room that it takes.
/// </summary>
public abstract class ListAreaItemData
{
    public abstract float GetWidth();

    public abstract float GetHeight();
}
