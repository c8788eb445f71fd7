using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads interface pieces as PrefabLoader does, keeping each prefab after its first load, since
/// the race's interface makes many pieces of the same few prefabs.
/// </summary>
public static class UIComponentPool
{
    static readonly Dictionary<PrefabID, GameObject> prefabs = new Dictionary<PrefabID, GameObject>();

    public static T Load<T>(PrefabID prefabId, Transform parent) where T : UIComponent
    {
        GameObject prefab;
        if (!prefabs.TryGetValue(prefabId, out prefab) || prefab == null)
        {
            prefabs[prefabId] = prefab = (GameObject)Resources.Load("Prefabs/" + prefabId);
        }
        return Common.InstantiateAt<T>(prefab, parent);
    }
}
