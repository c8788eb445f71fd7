using UnityEngine;
using System;

/// <summary>
/// A piece of the interface: it walks in and out over a duration, knows the canvas size, and turns
/// button events into taps.
/// </summary>
public class UIComponent : iMono
{
    public float canvasWidth
    {
        get { return Game.GetActivityCamera().canvasResolution.x; }
    }

    public float canvasHeight
    {
        get { return Game.GetActivityCamera().canvasResolution.y; }
    }

    /// <summary>
    /// Sets the alpha of every sprite inside, keeping each one's own tint.
    /// </summary>
    public float spritesAlpha
    {
        set
        {
            foreach (tk2dBaseSprite sprite in GetComponentsInChildren<tk2dBaseSprite>(true))
            {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, value);
            }
        }
    }

    /// <summary>
    /// Sets the draw order of every sprite inside.
    /// </summary>
    public int spritesDrawOrder
    {
        set
        {
            foreach (tk2dBaseSprite sprite in GetComponentsInChildren<tk2dBaseSprite>(true))
            {
                sprite.SortingOrder = value;
            }
        }
    }

    public Label AddLabel(Transform parent)
    {
        return Label.Create(parent);
    }

    #region Walk in and out
    public void WalkIn(Action onComplete, float duration)
    {
        Common.iTweenChange(gameObject, duration, OnWalkIn, onComplete);
    }

    public void WalkOut(Action onComplete, float duration)
    {
        Common.iTweenChange(gameObject, duration, OnWalkOut, onComplete);
    }

    /// <summary>
    /// The offset runs from 0 to 1 over the walk; walking out runs the shared handler backwards.
    /// </summary>
    public virtual void OnWalkIn(float offset)
    {
        OnWalkInOut(offset);
    }

    public virtual void OnWalkOut(float offset)
    {
        OnWalkInOut(1f - offset);
    }

    public virtual void OnWalkInOut(float offset)
    {
    }
    #endregion

    #region Button events
    public virtual void OnButtonEvent(Button button, ButtonEventId buttonEventId, TouchEvent touchEvent)
    {
        if (buttonEventId == ButtonEventId.TAP)
        {
            OnButtonTap(button);
        }
    }

    public virtual void OnButtonTap(Button button)
    {
    }
    #endregion
}
