/*
 * Each axis property rebuilds transform.localPosition with one component replaced. This is needed
 * because localPosition returns a Vector3 struct copy, whose fields C# will not let you set in
 * place. SetActive passes through to gameObject, and InstantiateAt forwards to
 * Common.InstantiateAt.
 */
using UnityEngine;

/// <summary>
/// Root of the game's MonoBehaviours: shortcuts to the local position and to the active state.
/// </summary>
public class iMono : MonoBehaviour
{
    public float localX
    {
        get { return transform.localPosition.x; }
        set { transform.localPosition = new Vector3(value, transform.localPosition.y, transform.localPosition.z); }
    }

    public float localY
    {
        get { return transform.localPosition.y; }
        set { transform.localPosition = new Vector3(transform.localPosition.x, value, transform.localPosition.z); }
    }

    public float localZ
    {
        get { return transform.localPosition.z; }
        set { transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, value); }
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public T InstantiateAt<T>(GameObject prefab, Transform parent) where T : Component
    {
        return Common.InstantiateAt<T>(prefab, parent);
    }
}
