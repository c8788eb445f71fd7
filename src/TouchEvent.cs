using UnityEngine;

/// <summary>
/// One touch on a button, passed along with its button event.
/// </summary>
public class TouchEvent
{
    public readonly float time = Time.time;
}
