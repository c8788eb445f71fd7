/*
 * Opens the fairy screen from HOME and checks it against the server's records. It covers switching
 * modes, buying egg packs, drawing with eggs, viewing a fairy in the fairy box and powering it up,
 * both through the game's own checks and through the server's refusals. A test that needs other
 * data changes user 1 on the server and restarts the game, so the game loads that data before the
 * screen opens. Results are read from the printed screen text, from the server state and from the
 * view's components.
 */
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>The fairy screen, from HOME: its modes, buying eggs, drawing, the fairy box and upgrades.</summary>
public class FairyTests
{
    /// <summary>
    /// The server's record of the guest. Changes made here reach the game only after a restart or
    /// on the next request.
    /// </summary>
    static GameServerStandIn.User User
    {
        get { return GameRun.State.Users[1]; }
    }

    static Fairy_View View
    {
        // Valid only while the fairy screen is the current view. After going back HOME, the cast
        // fails.
        get { return (Fairy_View)ViewController.current; }
    }

    /// <summary>HOME, then the fairy screen; setUp first changes user 1 on the server and the game restarts.</summary>
    static void StartAtFairies(System.Action<GameServerStandIn.User> setUp = null)
    {
        GameRun.StartAtHome();
        if (setUp != null)
        {
            setUp(User);
            // Restarting lets the game load the edited user. The 6-second wait covers the restart
            // and the return to HOME.
            GameRun.Do("tap Restart Game", "wait 6");
        }
        GameRun.Do("tap Fairies", "wait 1");
    }

    static void Hold(int fairyId, int level, int copies)
    {
        // Edits only the server list, so the fairy appears in the game only after the restart that
        // StartAtFairies does after setUp.
        User.Fairies.Add(new GameServerStandIn.Fairy { FairyId = fairyId, Level = level, Copies = copies });
    }

    [Fact]
    public void TheFairyScreenSwitchesBetweenItsThreeModesAndGoesBackHome()
    {
        StartAtFairies();
        string draw = GameRun.Do("screen");
        Assert.Contains("view: FAIRY", draw);
        Assert.Contains("[Draw with an Egg]", draw);
        string buy = GameRun.Do("tap Buy Eggs", "wait 1", "screen");
        Assert.Contains("[Quality Egg x11]", buy);
        // The modes replace each other: each one hides the buttons of the one before it.
        Assert.DoesNotContain("[Draw with an Egg]", buy);
        string box = GameRun.Do("tap Fairy Box", "wait 1", "screen");
        Assert.Contains("Dive Fairy", box);
        Assert.DoesNotContain("[Quality Egg x11]", box);
        Assert.Contains("[Draw with an Egg]", GameRun.Do("tap Draw Fairy", "wait 1", "screen"));
        Assert.Contains("view: HOME", GameRun.Do("tap backButton", "wait 1", "screen"));
        Assert.Empty(UnityHost.exceptions);
    }

    [Fact]
    public void APackAsksOnlyWhenItsPriceIsCoveredAndABuyAddsTheEggs()
    {
        // The coins are set to 10000, which pays for Egg x1 at 10,000 but not Egg x11 at 100,000.
        // The starting diamonds pay for Quality Egg x1 at 10 but not x11 at 100.
        StartAtFairies(u => u.Coins = 10000);
        GameRun.Do("tap Buy Eggs", "wait 1");
        Assert.Contains("Not Enough Coins", GameRun.Do("tap Egg x11", "wait 1", "screen"));
        Assert.Contains("Not Enough Diamonds", GameRun.Do("tap OK", "tap Quality Egg x11", "wait 1", "screen"));
        Assert.Contains("Buy Quality Egg x1 for 10 diamonds?", GameRun.Do("tap OK", "tap Quality Egg x1", "wait 1", "screen"));
        string done = GameRun.Do("tap Buy", "wait 1", "screen");
        Assert.Contains("You bought Quality Egg x1.", done);
        Assert.Contains("  x1", done);
        Assert.Contains("Buy Egg x1 for 10,000 coins?", GameRun.Do("tap OK", "tap Egg x1", "wait 1", "screen"));
        GameRun.Do("tap Buy", "wait 1", "tap OK");
        // Coins go from 10000 to 0, and diamonds drop by 10 to 40. Each kind of egg now has one.
        Assert.Equal(new[] { 0, 40, 1, 1 }, new[] { User.Coins, User.Diamonds, User.FairyEggs, User.QualityEggs });
        string counters = GameRun.Do("tap Draw Fairy", "wait 1", "screen");
        // Each kind of egg shows its own counter, so two lines read "  x1".
        Assert.Equal(2, counters.Split('\n').Count(line => line == "  x1"));
    }

    [Fact]
    public void ADrawTakesAnEggAndShowsTheFairyWhoseCopiesGrowAndNoEggIsRefused()
    {
        StartAtFairies(u => { u.FairyEggs = 1; u.QualityEggs = 1; });
        GameRun.Do("tap Draw with an Egg", "wait 2");
        // The egg is open 2 seconds into the draw. About 5 seconds later it has dropped and the
        // result is shown, so a full draw takes about 7 seconds.
        Assert.Equal("Open", View.platform.eggAnimatior.state);
        string result = GameRun.Do("wait 5", "screen");
        GameServerStandIn.Fairy fairy = User.Fairies.Single();
        Assert.Contains("[Rank B Fairy]", result);
        Assert.Contains("You got " + new Data.Fairy(fairy.FairyId).name + "! You now have 1.", result);
        Assert.Equal("Drop", View.platform.eggAnimatior.state);
        Assert.Equal(0, User.FairyEggs);
        // Tapping the result closes it and goes back to the draw mode.
        Assert.DoesNotContain("Rank B Fairy", GameRun.Do("tap Rank B Fairy", "wait 1", "screen"));

        GameRun.Do("tap Draw with a Quality Egg", "wait 7");
        Assert.Equal(0, User.QualityEggs);
        // Both draws gave fairies, so the copies across all fairies add up to 2, whether or not
        // they are the same fairy.
        Assert.Equal(2, User.Fairies.Sum(f => f.Copies));
        Assert.Contains("No egg of this kind is left.", GameRun.Do("tap Rank B Fairy", "wait 1", "tap Draw with an Egg", "wait 1", "screen"));

        // A draw started while another runs takes the other's fairy model away with it.
        View.platform.PlayDrawAnimation(21, () => { }, () => { });
        GameRun.Do("wait 1");
        View.platform.PlayDrawAnimation(21, () => { }, () => { });
        GameRun.Do("wait 6");
        // Two draws overlap by 1 second and are then given time to finish. The container must be
        // empty at the end, with no model left behind.
        Assert.Equal(0, View.platform.fairyContainer_T.childCount);
    }

    [Fact]
    public void TheFairyBoxShowsThePickedFairyAndUpgradesOnlyOneInStock()
    {
        StartAtFairies(u => Hold(22, 1, 1));
        GameRun.Do("tap Fairy Box", "wait 1");
        string held = GameRun.Do("tap FairyIcon_22", "wait 1", "screen");
        // The panel shows the name, rank, copies, text, the Power Up button and the progress
        // toward the copies needed. A level 1 fairy with 1 copy shows 1/2.
        foreach (string text in new[] { "Jelly Fish", "Rank B", "Copies: 1", "lightning does no harm", "A jellyfish", "[Power Up]", "1/2" })
        {
            Assert.Contains(text, held);
        }
        string notHeld = GameRun.Do("tap FairyIcon_23", "wait 1", "screen");
        Assert.Contains("Rachel Doll", notHeld);
        // A fairy the user does not have is still shown, but it has no Power Up button.
        Assert.DoesNotContain("Power Up", notHeld);
    }

    [Fact]
    public void EachUpgradeGateShowsItsDialogAndAnUpgradeRaisesTheLevel()
    {
        // Each fairy is made to fail a different gate: 22 needs a user level above 10, 23 has too
        // few copies, and 24 at level 3 needs 3000 coins, more than 2000. 25 at level 1 with 2
        // copies passes every gate.
        StartAtFairies(u => { u.Level = 10; u.Coins = 2000; Hold(22, 6, 7); Hold(23, 1, 1); Hold(24, 3, 4); Hold(25, 1, 2); });
        GameRun.Do("tap Fairy Box", "wait 1");
        Assert.Contains("Your level is too low to power up.", GameRun.Do("tap FairyIcon_22", "wait 1", "tap Needs Lv.11", "wait 1", "screen"));
        Assert.Contains("Not enough copies to power up.", GameRun.Do("tap OK", "tap FairyIcon_23", "wait 1", "tap Power Up", "wait 1", "screen"));
        Assert.Contains("Not Enough Coins", GameRun.Do("tap OK", "tap FairyIcon_24", "wait 1", "tap Power Up", "wait 1", "screen"));
        string confirm = GameRun.Do("tap OK", "tap FairyIcon_25", "wait 1", "tap Power Up", "wait 1", "screen");
        Assert.Contains("Power up Sirena for 1000 coins? Its effect grows with each level.", confirm);

        // The upgrade takes 1000 coins and the 2 copies. The server shows the new level at once,
        // but the view stays busy while the effect plays.
        GameRun.Do("tap Power Up", "wait 0.5");
        GameServerStandIn.Fairy sirena = User.Fairies.Single(f => f.FairyId == 25);
        Assert.Equal(new[] { 2, 0, 1000 }, new[] { sirena.Level, sirena.Copies, User.Coins });
        Assert.True(View.isBusy);
        Assert.Contains(View.fairyPlatformController.levelUpRoot_T.GetComponentsInChildren<Transform>(), t => t.name == "fairy_LevelUp(Clone)");
        // The completion message and the new copy count appear only after the effect ends, about 3
        // seconds later.
        string complete = GameRun.Do("wait 3", "screen");
        Assert.Contains("Sirena is now Lv.2.", complete);
        Assert.Contains("Copies: 0", complete);
        Assert.False(View.isBusy);
    }

    [Fact]
    public void TheServersOwnUpgradeRefusalsShowTheirErrorDialogs()
    {
        StartAtFairies(u => Hold(21, 1, 2));
        GameRun.Do("tap Fairy Box", "wait 1", "tap FairyIcon_21", "wait 1");
        GameServerStandIn.Fairy fairy = User.Fairies.Single();
        // The game still holds the old count of 2 copies, so its own check passes, and the second
        // tap confirms. Only the server sees 0 and refuses.
        fairy.Copies = 0;
        Assert.Contains("Not enough coins or copies.", GameRun.Do("tap Power Up", "wait 1", "tap Power Up", "wait 1", "screen"));
        fairy.Copies = 2;
        User.Level = 0;
        Assert.Contains("Your level is too low.", GameRun.Do("tap OK", "tap Power Up", "wait 1", "tap Power Up", "wait 1", "screen"));
        // Without the fairy on the server, the same request gets the third refusal.
        User.Fairies.Clear();
        Assert.Contains("This fairy can't be powered up.", GameRun.Do("tap OK", "tap Power Up", "wait 1", "tap Power Up", "wait 1", "screen"));
    }

    [Fact]
    public void HomeShowsTheCurrentFairyOnThePlatform()
    {
        GameRun.StartAtHome();
        CharacterPlatform platform = Game.GetActivity().characterPlatformControl.characterPlatform;
        Assert.Empty(platform.GetComponentsInChildren<FairyModelController>());
        // The current fairy is read when the game starts, so the platform shows it only after a
        // restart.
        User.CurrentFairyId = 23;
        GameRun.Do("tap Restart Game", "wait 6");
        platform = Game.GetActivity().characterPlatformControl.characterPlatform;
        Assert.Equal(23, platform.GetComponentsInChildren<FairyModelController>().Single().fairyId);
    }

    [Fact]
    public void LevelInfoGivesTheNextStepOfTheServersTableAndTheLastAtTheTop()
    {
        GameRun.StartAtHome();
        Data.User user = Game.runtimeData.user;
        Data.UserFairy fairy = new Data.UserFairy(user, new Data.Fairy(24));
        int maxCount, currency, userLevel;
        // The fairy is not in stock until the user's dictionaries hold a level for it.
        Assert.False(fairy.isInStock);
        user.fairyLvDict[24] = 3;
        user.fairyCopiesDict[24] = 2;
        // At level 3 with 2 copies, the call returns 2, the copies held. The next step needs 4
        // copies, 3000 coins and user level 5.
        Assert.Equal(2, fairy.GetLevelInfo(out maxCount, out currency, out userLevel));
        Assert.Equal(new[] { 4, 3000, 5 }, new[] { maxCount, currency, userLevel });
        user.fairyLvDict[24] = 10;
        fairy.GetLevelInfo(out maxCount, out currency, out userLevel);
        // At level 10, the top of the table, the last step (10 copies, 9000 coins, level 17) is
        // returned rather than one past the end.
        Assert.Equal(new[] { 10, 9000, 17 }, new[] { maxCount, currency, userLevel });
    }

    [Fact]
    public void TheProgressBarGrowsFromItsMinimumAndTurnsGreenWhenFull()
    {
        StartAtFairies(u => Hold(21, 1, 1));
        GameRun.Do("tap Fairy Box", "wait 1", "tap FairyIcon_21", "wait 1");
        Fairy_InfoPanel_Upgrade upgrade = View.infoPanel.upgradePanel;
        upgrade.SetupProgressBar(0, 10);
        // The width is 25 plus 135 times the filled fraction. With 0 of 10 it is 25, and with 5 of
        // 10 it is 25 + 67.5 = 92.5. The green channel stays at 185/255 until the bar is full.
        Assert.Equal(25f, upgrade.progressBarSprite.dimensions.x, 3);
        upgrade.SetupProgressBar(5, 10);
        Assert.Equal(92.5f, upgrade.progressBarSprite.dimensions.x, 3);
        Assert.Equal(185f / 255f, upgrade.progressBarSprite.color.g, 3);
        upgrade.SetupProgressBar(12, 10);
        // Over the maximum, the bar is capped at full: 160 wide with full green. Calling it twice
        // still leaves a single iTween on the sprite.
        upgrade.SetupProgressBar(12, 10);
        GameRun.Do("wait 0.1");
        Assert.Single(upgrade.progressBarSprite.gameObject.GetComponents<iTween>());
        Assert.Equal(160f, upgrade.progressBarSprite.dimensions.x, 3);
        Assert.Equal(1f, upgrade.progressBarSprite.color.g, 3);
    }

    [Fact]
    public void ThePacksAreOneAndElevenOfEachEggAtTheirPrices()
    {
        StartAtFairies();
        var presets = View.buyEggPanel.presetDict;
        Assert.Equal(new[] { "Egg x1 10,000", "Egg x11 100,000", "Quality Egg x1 10", "Quality Egg x11 100" },
            presets.Values.Select(p => p.title + " " + p.priceText));
        // Key 3 is Quality Egg x11. Its dialog text repeats the title and the price shown on the
        // pack.
        Assert.Equal("Buy Quality Egg x11 for 100 diamonds?", presets[3].dialogDescription);
        Assert.Equal(new[] { "UI_EggSmall", "UI_CoinSmall", "UI_QualityEggSmall", "UI_DiamondSmall" },
            new[] { presets[1].titleIconSpriteName, presets[1].priceIconSpriteName, presets[2].titleIconSpriteName, presets[2].priceIconSpriteName });
    }
}
