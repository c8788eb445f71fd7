/// <summary>
/// Which prefab holds the view of an index.
/// </summary>
[System.Serializable]
public class ViewSetting
{
    public ViewIndex viewIndex;
    public PrefabID prefabId;
}
