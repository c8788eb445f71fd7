using System.Collections.Generic;
using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// The components of a type on the object and all its children.
    /// </summary>
    public static List<T> GetAllChilds<T>(this GameObject gameObject, bool includeInactive) where T : Component
    {
        return new List<T>(gameObject.GetComponentsInChildren<T>(includeInactive));
    }
}
