using System;

/// <summary>
/// The race, over the first theme: a match of the user against three AI racers, set going on the
/// activity's playground. Button events go to the race's HUD.
/// </summary>
public class Gameplay_View : View
{
    protected override ViewIndex _GetViewIndex()
    {
        return ViewIndex.GAMEPLAY;
    }

    public override void OnPreLoading(Action onComplete)
    {
        BackgroundController.LoadBackbround(BackgroundId.THEME01);
        Game.GetActivity().playgroundControl.Setup(new Data.Match(Game.runtimeData.user));
        base.OnPreLoading(onComplete);
    }

    public override void OnButtonEvent(Button button, ButtonEventId buttonEventId, TouchEvent touchEvent)
    {
        Data.Match.GetCurrentMatch().gameplayInterface.OnButtonEvent(button, buttonEventId, touchEvent);
    }
}
