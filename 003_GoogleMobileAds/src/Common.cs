using UnityEngine;
using System;
using System.Globalization;

public static class Common
{
    /// <summary>
    /// Now, in unix seconds.
    /// </summary>
    public static long timestamp
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    /// <summary>
    /// With thousands separators and at most two decimals: 1234567 gives "1,234,567", 2.5 gives
    /// "2.5".
    /// </summary>
    public static string NumberText(float number)
    {
        return number.ToString("#,0.##", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Makes an object from the prefab under the parent, at its origin, and answers its component.
    /// </summary>
    public static T InstantiateAt<T>(GameObject prefab, Transform parent) where T : Component
    {
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
        obj.transform.parent = parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        return obj.GetComponent<T>();
    }

    public static void RunDelayAction(Action action, float delay)
    {
        Game.GetActivity().RunDelayAction(action, delay);
    }

    /// <summary>
    /// Runs onUpdate with an offset from 0 to 1, evenly over the time, on the target's tweens.
    /// </summary>
    public static void iTweenChange(GameObject target, float time, Action<float> onUpdate, Action onComplete = null)
    {
        iTween.ValueTo(target, iTween.Hash(
            "from", 0f,
            "to", 1f,
            "time", time,
            "easetype", iTween.EaseType.linear,
            "onupdate", (Action<object>)(value => onUpdate((float)value)),
            "oncomplete", onComplete));
    }
}
