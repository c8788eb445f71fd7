/// <summary>
/// One row of a list area, made from the setting's prefab. The whole row is a button: a tap on it
/// picks its data.
/// </summary>
public abstract class ListAreaItemObject : Button
{
    public ListAreaItemData listData;

    /// <summary>
    /// Shows listData again; the list calls it whenever the row gets its data.
    /// </summary>
    public virtual void Reset()
    {
    }
}
