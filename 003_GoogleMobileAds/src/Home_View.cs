using System;

/// <summary>
/// The home screen, over the bright main theme, with the player's character on its platform.
/// </summary>
public class Home_View : View
{
    protected override ViewIndex _GetViewIndex()
    {
        return ViewIndex.HOME;
    }

    public override void OnPreLoading(Action onComplete)
    {
        BackgroundController.LoadBackbround(BackgroundId.MAIN_THEME_BRIGHT);
        base.OnPreLoading(onComplete);
    }
}
