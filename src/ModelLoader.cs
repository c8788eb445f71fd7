using UnityEngine;

/// <summary>
/// Makes a model from its prefab in Resources.
/// </summary>
public static class ModelLoader
{
    public static GameObject Load(string path)
    {
        return (GameObject)Object.Instantiate(Resources.Load(path));
    }
}
