/*
 * Starts the game from scene Main, checks the landing view's text and background, and tests that a
 * tap counts only on the button where the touch went down.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start: scene "Main" carries Game, which opens the landing view.</summary>
public class StartTests
{
    [Fact]
    public void StartReachesTheLandingViewWithItsVersionAndFirstStep()
    {
        GameRun.Start();
        // One second after start, the landing view shows its version and first loading step over a
        // fully opaque background.
        string screen = GameRun.Do("wait 1", "screen");
        Assert.Contains("view: LANDING", screen);
        Assert.Contains("  v1.0.0", screen);
        Assert.Contains("  Loading game data...", screen);
        LandingThemeBackground background = UnityHost.Objects.Select(o => o.GetComponent<LandingThemeBackground>()).Single(b => b != null);
        Assert.Equal(1f, background.backgroundSprite.color.a, 3);
        Assert.Empty(UnityHost.exceptions);
    }

    [Fact]
    public void ATapCountsOnlyOnTheButtonThatTheTouchWentDownOn()
    {
        GameRun.StartToButtons();
        Landing_View view = (Landing_View)ViewController.current;
        // A touch down on one button followed by a tap on another opens nothing; a touch down and
        // tap on the same guest button opens the guest prompt.
        TouchManager.OnButtonEvent(view.facebookButton, ButtonEventId.DOWN);
        TouchManager.OnButtonEvent(view.guestButton, ButtonEventId.TAP);
        GameRun.Do("wait 1");
        Assert.False(DialogController.isShowing);
        TouchManager.OnButtonEvent(view.guestButton, ButtonEventId.DOWN);
        TouchManager.OnButtonEvent(view.guestButton, ButtonEventId.TAP);
        Assert.Contains("Play as a Guest?", GameRun.Do("wait 1", "screen"));
    }
}
