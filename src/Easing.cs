using UnityEngine;

/// <summary>
/// Easing curves from a value to another as t runs from 0 to 1.
/// </summary>
public static class Easing
{
    public static float Linear(float from, float to, float t)
    {
        return from + (to - from) * t;
    }

    public static float EaseInCubic(float from, float to, float t)
    {
        return from + (to - from) * t * t * t;
    }

    public static float EaseOutCubic(float from, float to, float t)
    {
        t -= 1f;
        return from + (to - from) * (t * t * t + 1f);
    }

    public static float EaseOutQuint(float from, float to, float t)
    {
        t -= 1f;
        return from + (to - from) * (t * t * t * t * t + 1f);
    }

    /// <summary>
    /// Pulls back a little before setting off.
    /// </summary>
    public static float EaseInBack(float from, float to, float t)
    {
        const float s = 1.70158f;
        return from + (to - from) * t * t * ((s + 1f) * t - s);
    }

    /// <summary>
    /// Overshoots a little before settling.
    /// </summary>
    public static float EaseOutBack(float from, float to, float t)
    {
        const float s = 1.70158f;
        t -= 1f;
        return from + (to - from) * (t * t * ((s + 1f) * t + s) + 1f);
    }
}
