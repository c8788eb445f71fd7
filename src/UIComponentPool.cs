using UnityEngine;

/// <summary>
/// Loads the pieces of the race's interface; each piece is made from its prefab as PrefabLoader
/// makes it.
/// </summary>
public static class UIComponentPool
{
    public static T Load<T>(PrefabID prefabId, Transform parent) where T : UIComponent
    {
        return PrefabLoader.Load<T>(prefabId, parent);
    }
}
