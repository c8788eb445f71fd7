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
        GameObject obj = (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + prefabId));
        obj.name = prefabId.ToString();
        obj.transform.parent = parent;
        obj.transform.localPosition = localPosition;
        obj.transform.localScale = Vector3.one;
        return obj.GetComponent<T>();
    }
}
