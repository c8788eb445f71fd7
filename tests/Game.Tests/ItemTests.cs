/*
 * Exercises the item screen for the shield, item 10, by driving the game through GameRun and
 * reading both the screen dump and the user's Items in server state. OpenShield starts at HOME,
 * with optional settings, and opens the shield. Shield looks the item up again on every read, so
 * checks made after a tap see the server's current level and reforge. The last test calls
 * Data.ItemData directly to pin the reforge symbol, tag and level rules the screen shows.
 */
using System.Collections.Generic;
using GameServerStandIn;
using Xunit;

/// <summary>The item screen, from HOME, against the server stand-in; the shield is item 10.</summary>
public class ItemTests
{
    static Item Shield
    {
        // Find returns null when the user has no item 10, so the Level and Reforge asserts would
        // then throw rather than fail.
        get { return GameRun.State.Users[1].Items.Find(i => i.ItemId == 10); }
    }

    static string OpenShield(params string[] settings)
    {
        GameRun.StartAtHome(settings);
        return GameRun.Do("tap Items", "wait 1", "tap Shield", "wait 0.5", "screen");
    }

    [Fact]
    public void PickingAnItemShowsItsNameLevelTagStoryDetailsAndPrice()
    {
        string screen = OpenShield();
        Assert.Contains("view: ITEM", screen);
        foreach (string text in new[] { "Shield", "Lv.1", "Original", "An old shield that has seen many races.", "Blocks the next item that hits you while it lasts.", "Duration+", "Price of Lv.2", "500", "[Upgrade]" })
        {
            // Each text must fill a whole indented line of the dump, so a partial match inside a
            // longer line does not count.
            Assert.Contains("  " + text + "\n", screen);
        }
        // At level 1 the bonus label carries no value yet.
        Assert.DoesNotContain("Duration +", screen);
        Assert.Contains("view: HOME", GameRun.Do("tap Back", "wait 1", "screen"));
    }

    [Fact]
    public void PowerUpTakesThePriceAndRaisesTheLevel()
    {
        OpenShield();
        string screen = GameRun.Do("tap Upgrade", "wait 0.5", "screen");
        // The 500 price of Lv.2 is taken, leaving 4500, so the default start holds 5000 coins.
        Assert.Equal(4500, GameRun.State.Users[1].Coins);
        Assert.Equal(2, Shield.Level);
        Assert.Contains("  Duration +5%\n", screen);
        Assert.Contains("  Price of Lv.3\n", screen);
        Assert.Contains("  [Lv.2]\n", screen);
    }

    [Fact]
    public void PowerUpWithoutEnoughCoinsShowsTheNotEnoughDialog()
    {
        OpenShield();
        // Coins are lowered on the server after the screen has opened; after the refused upgrade,
        // both level and coins stay as they were.
        GameRun.State.Users[1].Coins = 100;
        string screen = GameRun.Do("tap Upgrade", "wait 0.5", "screen");
        Assert.Contains("Not enough coins", screen);
        Assert.Equal(1, Shield.Level);
        Assert.Equal(100, GameRun.State.Users[1].Coins);
    }

    [Fact]
    public void ReforgeNeedsTheTopLevelThenUnlocksAndSwitches()
    {
        // 20000 coins cover four upgrades and one unlock.
        string screen = OpenShield("coins=20000");
        Assert.Contains("[-]", screen);
        Assert.Contains("[A]", screen);
        Assert.Contains("[B]", screen);

        // Below the top level a locked reforge shows only the level note.
        screen = GameRun.Do("tap A", "wait 0.5", "screen");
        Assert.Contains("Type A", screen);
        Assert.Contains("Sends the blocked item back.", screen);
        Assert.Contains("Needs a higher item level.", screen);
        Assert.DoesNotContain("[Unlock]", screen);

        // At the top level it shows the price and the unlock button.
        screen = GameRun.Do("tap Upgrade", "wait 0.5", "tap Upgrade", "wait 0.5", "tap Upgrade", "wait 0.5", "tap Upgrade", "wait 0.5", "screen");
        Assert.Contains("Shield is at its top level.", screen);
        Assert.DoesNotContain("[Upgrade]", screen);
        screen = GameRun.Do("tap A", "wait 0.5", "screen");
        Assert.Contains("Unlock the Type A reforge.", screen);
        Assert.Contains("3,000", screen);
        Assert.Contains("[Unlock]", screen);
        Assert.Equal(0, Shield.Reforge);

        // Unlocking makes it the item's reforge, and the unlock box goes.
        screen = GameRun.Do("tap Unlock", "wait 0.5", "screen");
        // 7500 is the four upgrade prices together, and 3000 is the Type A unlock price shown
        // above.
        Assert.Equal(20000 - 7500 - 3000, GameRun.State.Users[1].Coins);
        Assert.Equal(1, Shield.Reforge);
        // Reforges lists the unlocked ids, while Reforge is the one in use, with 0 meaning none.
        Assert.Equal(new List<int> { 1 }, Shield.Reforges);
        Assert.Contains("[Mirror Shield]", screen);
        Assert.DoesNotContain("[Unlock]", screen);

        // Switching: back to none, and a locked reforge is only shown.
        Assert.Contains("Shield has no reforge.", GameRun.Do("tap -", "wait 0.5", "screen"));
        Assert.Equal(0, Shield.Reforge);
        // B is still locked, so tapping it only shows its unlock box and leaves Reforge at 0;
        // tapping the unlocked A switches to it again.
        Assert.Contains("[Unlock]", GameRun.Do("tap B", "wait 0.5", "screen"));
        Assert.Equal(0, Shield.Reforge);
        Assert.Contains("[Mirror Shield]", GameRun.Do("tap A", "wait 0.5", "screen"));
        Assert.Equal(1, Shield.Reforge);
    }

    [Fact]
    public void ReforgeTagsAndSymbolsFollowTheReforgeId()
    {
        GameRun.Start();
        Assert.Equal("-", Data.ItemData.GetReforgeSymbol(0));
        Assert.Equal("B", Data.ItemData.GetReforgeSymbol(2));
        Assert.Equal("Original", Data.ItemData.GetReforgeTag(0));
        Assert.Equal("Type A", Data.ItemData.GetReforgeTag(1));

        // Level 4 is below the top level of 5, and only reforge 2 is in the unlocked list, so 1
        // reads as locked.
        Data.ItemData item = new Data.ItemData(10, 4, 0, new List<int> { 2 });
        Assert.False(item.isMaxLevel);
        Assert.Equal(5f, item.upgradeDifferent);
        Assert.False(item.IsReforgeUnlocked(1));
        Assert.True(item.IsReforgeUnlocked(2));
        // With reforge 2, baseName stays the plain item name while name takes the reforge's name.
        Assert.Equal("Shield", new Data.ItemData(10, 5, 2, null).baseName);
        Assert.Equal("Golden Shield", new Data.ItemData(10, 5, 2, null).name);
    }
}
