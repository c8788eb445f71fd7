/*
 * On Start, adds a MeshRenderer and a MeshFilter to its own GameObject.
 */
using UnityEngine;

public class PolygonTester : MonoBehaviour
{
    void Start()
    {
        gameObject.AddComponent(typeof(MeshRenderer));
        var filter = (MeshFilter)gameObject.AddComponent(typeof(MeshFilter));
    }
}
