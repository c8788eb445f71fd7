/*
 * Pops a position sprite in and out as the UIComponent walk-in and walk-out progress. Setup sets
 * the state at walk-in offset 0 and makes the sprite transparent. OnWalkIn grows it with an
 * EaseOutBack overshoot while fading it in. OnWalkOut shrinks it, fades it out and spins it two
 * full turns.
 */
using UnityEngine;
using Library;
using Data;

public class Gameplay_Interface_PositionObject : UIComponent
{
    public tk2dSprite mainSprite;

    public void Setup()
    {
        float scale = Easing.EaseOutBack(0, 1, 0);
        mainSprite.scale = new Vector3(scale, scale, scale);

        mainSprite.color = new Color(1, 1, 1, 0);
    }

    public override void OnWalkIn(float offset)
    {
        float scale = Easing.EaseOutBack(0, 1, offset);
        mainSprite.scale = new Vector3(scale, scale, scale);

        mainSprite.color = new Color(1, 1, 1, offset);

        base.OnWalkIn(offset);
    }

    public override void OnWalkOut(float offset)
    {
        float scale = Easing.EaseOutQuint(1, 0, offset);
        mainSprite.scale = new Vector3(scale, scale, scale);

        mainSprite.color = new Color(1, 1, 1, 1 - offset);


        mainSprite.transform.localEulerAngles = new Vector3(0, 0, Easing.Linear(0, 720, offset));

        base.OnWalkOut(offset);
    }
}
