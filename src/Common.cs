using UnityEngine;
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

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
    /// "#rrggbb" or "rrggbb", opaque.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');
        return new Color32(
            byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber),
            byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber),
            byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber),
            255);
    }

    /// <summary>
    /// Rounded to the digits after the point, halves away from zero: Round(2.25f, 1) gives 2.3.
    /// </summary>
    public static float Round(float value, int digits)
    {
        return (float)Math.Round((decimal)value, digits, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// The MD5 of the text's UTF-8 bytes, in lowercase hex.
    /// </summary>
    public static string MD5String(string input)
    {
        using (MD5 md5 = MD5.Create())
        {
            StringBuilder output = new StringBuilder();
            foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(input)))
            {
                output.Append(b.ToString("x2"));
            }
            return output.ToString();
        }
    }

    /// <summary>
    /// Makes an object from the prefab under the parent, at its origin, and answers its component.
    /// </summary>
    public static T InstantiateAt<T>(GameObject prefab, Transform parent) where T : Component
    {
        GameObject obj = UnityEngine.Object.Instantiate(prefab);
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
