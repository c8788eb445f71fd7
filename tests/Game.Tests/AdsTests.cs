/*
 * Drives the game through GameRun and checks the ad layer from both ends: the controller's service
 * list and how it falls back from one network to the next, its cool-downs and listeners, each
 * service's load and close reports, and the free-reward flow on HOME that ends in coins on the
 * server. Each test calls AdsReady before it starts the game, so every service starts with the
 * StandIn settings already in place. The guest starts with 5000 coins, and a claim adds 200.
 */
using GoogleMobileAds.Android;
using Supersonic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The ad services, the ads controller and the free-reward button on HOME.</summary>
public class AdsTests
{
    /// <summary>
    /// The order matches AdsController.instance.serviceList (Admob, Unity Ads, Supersonic), because
    /// the theory below uses one index for both arrays.
    /// </summary>
    static readonly AdStandIn[] standIns = { AndroidInterstitialClient.StandIn, Advertisement.StandIn, Agent.StandIn };

    /// <summary>Every network has an ad, and the user closes an ad after the given seconds.</summary>
    static void AdsReady(float watchSeconds = 0)
    {
        // These StandIn objects are static, so a setting left by an earlier test would still apply
        // here unless each flag is reset.
        foreach (AdStandIn standIn in standIns)
        {
            standIn.noAd = false;
            standIn.loadFails = false;
        }
        // With 0, the ad closes at once. That counts as too soon for a claim unless
        // adsMinWatchSecond allows it.
        AdStandIn.watchSeconds = watchSeconds;
    }

    static int Coins
    {
        // Reads the server's record for user 1, the guest that StartAtHome logs in, rather than
        // the game's own copy.
        get { return GameRun.State.Users[1].Coins; }
    }

    [Fact]
    public void TheStartRequestsAnAdAndShowingOneMutesTheMusicUntilItCloses()
    {
        AdsReady();
        GameRun.StartAtHome();
        // Expects one service for each network in standIns. Admob comes first and is the current
        // service after the start.
        Assert.Equal(3, AdsController.instance.serviceList.Count);
        Assert.True(AdsController.currentService is AdmobService && AdsController.isAvailible());
        Assert.True(SupersonicService.isVideoAvailable);

        GameRun.Do("tap button", "wait 1", "tap OK");
        // Music is muted only while the ad is open. The ad closes within the next second, and the
        // music comes back.
        Assert.True(AudioManager.bgm.isMuted);
        GameRun.Do("wait 1");
        Assert.False(AudioManager.bgm.isMuted);
    }

    [Fact]
    public void AFreeRewardWithNoAdIsClaimedFromTheRewardDialog()
    {
        AdsReady();
        // With admobAds=false, the button opens a plain reward dialog instead of offering a video.
        GameRun.StartAtHome("admobAds=false");
        string screen = GameRun.Do("tap button", "wait 1", "screen");
        Assert.Contains("Free Reward", screen);
        Assert.Contains("200 Coins", screen);
        Assert.Contains("You received 200 Coins.", GameRun.Do("tap OK", "wait 1", "screen"));
        // 5000 + 200 = 5200. It is checked on the server and again in the game's runtime data, so
        // both must agree after the claim.
        Assert.Equal(5200, Coins);
        Assert.Equal(5200, Game.runtimeData.user.coins);
    }

    [Fact]
    public void AVideoWatchedLongEnoughIsClaimedOnceWhenItCloses()
    {
        AdsReady(1);
        GameRun.StartAtHome();
        // A watch of 1 second meets a minimum of 1 second, so the close counts as watched long
        // enough.
        Game.Config.adsMinWatchSecond = 1;
        Assert.Contains("Watch a Video for a Reward", GameRun.Do("tap button", "wait 1", "screen"));
        Assert.Contains("You received 200 Coins.", GameRun.Do("tap OK", "wait 1", "screen"));
        Assert.Equal(5200, Game.runtimeData.user.coins);

        // The close listener is gone, so a later ad claims nothing.
        AdsController.ShowAds();
        GameRun.Do("wait 1");
        Assert.Equal(5200, Coins);
    }

    [Fact]
    public void AVideoClosedTooSoonClaimsNothing()
    {
        AdsReady(0);
        GameRun.StartAtHome();
        // Watches 0 seconds, so no result dialog follows and the coins stay at 5000.
        string screen = GameRun.Do("tap button", "wait 1", "tap OK", "wait 1", "screen");
        Assert.DoesNotContain("dialog:", screen);
        Assert.Equal(5000, Coins);
    }

    [Fact]
    public void ARefusedRewardOrClaimShowsTheErrorDialog()
    {
        AdsReady(1);
        GameRun.StartAtHome("admobRefuseClaims=true");
        Game.Config.adsMinWatchSecond = 1;
        // Maintenance makes the server refuse the first step, the reward request, before any ad is
        // shown.
        GameRun.State.Maintenance = true;
        Assert.Contains("The Server Refused the Request", GameRun.Do("tap button", "wait 1", "screen"));
        GameRun.State.Maintenance = false;
        // With maintenance off, the ad plays in full, but admobRefuseClaims makes the server
        // refuse the claim that follows it.
        Assert.Contains("The Server Refused the Request", GameRun.Do("tap OK", "tap button", "wait 1", "tap OK", "wait 1", "screen"));
        Assert.Equal(5000, Coins);
    }

    [Fact]
    public void AServiceWithNoAdHandsOnToTheNextUntilTheListIsUsedUp()
    {
        AdsReady();
        AndroidInterstitialClient.StandIn.noAd = true;
        GameRun.StartAtHome();
        // When the current service has no ad, isAvailible answers false and moves on to the next
        // service. Here that is Unity Ads, which has one, so the next call answers true.
        Assert.False(AdsController.isAvailible());
        Assert.True(AdsController.currentService is UnityAdsService);
        Assert.True(AdsController.isAvailible());

        Advertisement.StandIn.noAd = true;
        Agent.StandIn.noAd = true;
        // Each call moves one step: the first goes from Unity Ads to Supersonic, and the second
        // goes past the end of the list, which leaves no current service. Every call after that
        // stays false.
        Assert.False(AdsController.isAvailible());
        Assert.False(AdsController.isAvailible());
        Assert.True(AdsController.currentService == null);
        Assert.False(AdsController.isAvailible());
    }

    [Fact]
    public void TheCoolDownsAndTheListenersFollowTheControllersRules()
    {
        AdsReady();
        GameRun.Start();
        int now = (int)Common.timestamp;
        // With an argument of 3, the cut lies between 170 and 180 seconds since the last ad shown.
        AdsController.lastShowAds = now - 180;
        Assert.True(AdsController.ShouldShowAds(3));
        AdsController.lastShowAds = now - 170;
        Assert.False(AdsController.ShouldShowAds(3));
        // With an argument of 4, a watch 4 seconds ago counts as valid and one 2 seconds ago does
        // not.
        AdsController.lastWatchAds = now - 4;
        Assert.True(AdsController.isWatchAdsValid(4));
        AdsController.lastWatchAds = now - 2;
        Assert.False(AdsController.isWatchAdsValid(4));

        int opened = 0, rewarded = 0, closed = 0;
        AdsController.Setup(() => opened++, () => closed++);
        AdsController.onAdClosed = () => rewarded++;
        // Clearing removes the close listener, so even a rewarded close leaves rewarded at 0. The
        // closed callback given to Setup still fires.
        AdsController.ClearOnCloseListener();
        AdsController.ShowAds();
        AdsController.currentService.CloseAds(true);
        Assert.Equal(new[] { 1, 0, 1 }, new[] { opened, rewarded, closed });

        AdsController.onAdClosed = () => rewarded++;
        // A close marked as not rewarded does not call onAdClosed, but it still counts as a close.
        AdsController.currentService.CloseAds(false);
        Assert.Equal(new[] { 1, 0, 2 }, new[] { opened, rewarded, closed });
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void EachServiceReportsItsLoadAndARewardedClose(int index)
    {
        List<bool> loads = new List<bool>(), closes = new List<bool>();
        AdsService service = null;
        foreach (bool fails in new[] { true, false })
        {
            AdsReady();
            // The first pass fails to load and the second succeeds, so the loads list records
            // false and then true for the same service.
            standIns[index].loadFails = fails;
            GameRun.Start();
            service = AdsController.instance.serviceList[index];
            service.onAdsLoaded = loads.Add;
            // Admob requests at the start and Supersonic loads as it starts; Unity Ads answers a request.
            if (service is UnityAdsService) service.RequestAds();
            GameRun.Do("wait 0.1");
        }
        Assert.Equal(new[] { false, true }, loads);

        service.onAdsClosed = closes.Add;
        service.ShowAds();
        GameRun.Do("wait 0.1");
        // Only one close has been recorded, and the service reports it as true even though
        // AdsReady left the watch time at 0.
        Assert.Equal(new[] { true }, closes);
    }

    [Fact]
    public void ARewardRowShowsTheRewardsNameAndIcon()
    {
        GameRun.Start();
        RewardCollection_Row row = new GameObject("row").AddComponent<RewardCollection_Row>();
        // The row builds its label as amount plus name, and picks its icon from the reward type.
        row.Setup(new Data.Reward((int)AchievementRewardType.DIAMONDS, 5));
        Assert.Equal("5 Diamonds", row.GetComponentInChildren<tk2dTextMesh>().text);
        Assert.Equal("UI_DiamondSmall", row.GetComponentInChildren<RewardIcon>().iconSprite.spriteName);
    }
}
