using UnityEngine;

/// <summary>
/// Turns the touches on its object into button events, which go through the touch manager.
/// </summary>
public class Button : UIComponent
{
    /// <summary>
    /// Whether a touch goes on to what lies beneath, and the button's place among overlapping
    /// touches; the host touches one object at a time, so they are only kept.
    /// </summary>
    public bool isPenetrable;
    public int order;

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
