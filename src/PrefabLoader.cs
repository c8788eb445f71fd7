using UnityEngine;

/// <summary>
/// Makes an object from a prefab in Resources/Prefabs, places it under a parent and answers its
/// component.
/// </summary>
public static class PrefabLoader
{
    public static T Load<T>(PrefabID prefabId, Transform parent = null) where T : Component
    {
        return Load<T>(prefabId, parent, Vector3.zero);
    }

    public static T Load<T>(PrefabID prefabId, Transform parent, Vector3 localPosition) where T : Component
    {
        T component = Common.InstantiateAt<T>((GameObject)Resources.Load("Prefabs/" + prefabId), parent);
        component.name = prefabId.ToString();
        component.transform.localPosition = localPosition;
        return component;
    }
}
