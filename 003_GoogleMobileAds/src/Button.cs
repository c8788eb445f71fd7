using UnityEngine;

/// <summary>
/// Turns the touches on its object into button events, which go through the touch manager.
/// </summary>
public class Button : UIComponent
{
    /// <summary>
    /// Whether a touch passes through this button to what is behind it.
    /// </summary>
    public bool isPenetrable;

    protected virtual void OnMouseDown()
    {
        TouchManager.OnButtonEvent(this, ButtonEventId.DOWN);
    }

    protected virtual void OnMouseUp()
    {
        TouchManager.OnButtonEvent(this, ButtonEventId.UP);
    }

    protected virtual void OnMouseUpAsButton()
    {
        TouchManager.OnButtonEvent(this, ButtonEventId.TAP);
    }
}
