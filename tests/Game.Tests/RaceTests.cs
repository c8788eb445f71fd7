/*
 * Plays whole races from HOME against the wall clock and checks the HUD, jumps, MP from gems,
 * emotes, the result screen and the kick-out when the game clock runs ahead. StartRace runs
 * optional HOME steps first, then switches to real time and waits the given total number of
 * seconds after the Race tap. The countdown takes three seconds, so a wait of 1 lands inside it
 * and a wait of 4 lands past it. The last three tests instead build a lone racer outside any match
 * and test CharacterData's speed, MP, item and package rules directly.
 */
using System.Linq;
using Data;
using UnityEngine;
using Xunit;

/// <summary>
/// The race from HOME, at the wall clock's pace as a device runs it (its countdown takes three
/// seconds), and the racers' rules.
/// </summary>
public class RaceTests
{
    static Match StartRace(float wait, params string[] atHome)
    {
        GameRun.StartAtHome();
        GameRun.Do(atHome);
        // Real time is switched on only after the HOME steps, so those steps run at the host's
        // default pace.
        UnityHost.realTime = true;
        GameRun.Do("tap Race", "wait 0.4");
        // The other racers only run here: their items and skills would change the ranks checked.
        Match.GetCurrentMatch().players.ForEach(player => player.isAI = false);
        // The total wait is split into 0.4 s, in which the match is created and AI is turned off,
        // plus the rest: StartRace(4.5f) waits 0.4 then 4.1. FormattableString.Invariant writes
        // the number with a dot under any culture.
        GameRun.Do(FormattableString.Invariant($"wait {wait - 0.4f}"));
        return Match.GetCurrentMatch();
    }

    static T[] Objects<T>()
    {
        // Gathers every component of type T on all of the host's objects, including several on one
        // object.
        return UnityHost.Objects.SelectMany(o => o.GetComponents<T>()).ToArray();
    }

    static int Count(Transform parent, string name)
    {
        // Only direct children are enumerated, and the name must match exactly, including any
        // "(Clone)" suffix.
        return parent.Cast<Transform>().Count(t => t.name == name);
    }

    [Fact]
    public void ARaceCountsDownThenTheRacersRunAndTheHudFollowsTheirRanks()
    {
        // One second in, still counting down, the user stands at 0 and the position objects are
        // shown. At 4.3 s all racers have moved and the user leads; at 9 s the user is last and
        // the position objects are gone.
        Match match = StartRace(1);
        Assert.NotEmpty(Objects<Gameplay_Interface_PositionObject>());
        Assert.Equal(0f, match.me.playerControl.physicsControl.localX);

        Assert.Contains("Rank 1/4", GameRun.Do("wait 3.3", "screen"));
        Assert.All(match.players, player => Assert.True(player.playerControl.physicsControl.localX > 0));

        Assert.Contains("Rank 4/4", GameRun.Do("wait 4.7", "screen"));
        Assert.Empty(Objects<Gameplay_Interface_PositionObject>());
        Gameplay_Interface_MiniMapPlayerLocator[] locators = Objects<Gameplay_Interface_MiniMapPlayerLocator>();
        // Each locator gets its own sorting order, 5 apart, so no two avatars share a layer.
        Assert.Equal(new[] { 20, 25, 30, 35 }, locators.Select(l => l.avatar_R.sortingOrder).OrderBy(o => o));
        Assert.Equal((Color)new Color32(252, 225, 0, 255), match.gameplayInterface.itemSkillPanel.mpBar_R.material.color);
        Assert.Empty(UnityHost.exceptions);
    }

    [Fact]
    public void TheJumpButtonJumpsOnTouchDownThenOnceMoreInTheAirWithTheirEffects()
    {
        // At 4.5 s, past the countdown, the user is running and already shows footstep dust.
        PlayerControl me = StartRace(4.5f).me.playerControl;
        Transform effects = me.visableObjectControl.effectContainer;
        Assert.True(effects.GetComponentsInChildren<FootStep>().Single().dustPS.particleCount > 0);

        // A touch going down on the jump button is enough to jump, without waiting for a tap.
        TouchManager.OnButtonEvent(Match.GetCurrentMatch().gameplayInterface.jumpButton, ButtonEventId.DOWN);
        GameRun.Do("wait 0.1");
        Assert.Equal(ActionManager.Type.JUMP, me.currentActionManagerType);
        Assert.Equal(SfxIds.FX_JUMP_01, AudioManager.sfx.last);

        // Two taps in the air give only one second jump, JUMP2 with a single Jump2 effect; the
        // extra tap starts nothing.
        GameRun.Do("tap jumpButton", "tap jumpButton", "wait 0.1");
        Assert.Equal(ActionManager.Type.JUMP2, me.currentActionManagerType);
        Assert.Equal(1, Count(effects, "player_Jump1(Clone)"));
        Assert.Equal(1, Count(effects, "player_Jump2(Clone)"));
        Assert.True(me.physicsControl.localY > 0);

        // After 1.5 s the user has landed back at height 0 with one landing effect.
        GameRun.Do("wait 1.5");
        Assert.Equal(ActionManager.Type.RUNNING, me.currentActionManagerType);
        Assert.Equal(0f, me.physicsControl.localY);
        Assert.Equal(SfxIds.FX_LAND_01, AudioManager.sfx.last);
        Assert.Equal(1, Count(effects, "player_Landing(Clone)"));
    }

    [Fact]
    public void GemsRaiseMpThatTheBarFollowsPastFullWithFairy24AndTheSkillLightsUp()
    {
        // A start with the saved account downloads the race-ads picture.
        Player me = StartRace(4, "tap Restart Game", "wait 6").me;
        Gameplay_Interface_ItemSkillPanel panel = Match.GetCurrentMatch().gameplayInterface.itemSkillPanel;
        StageAdsBoard board = Objects<StageAdsBoard>().Single();
        Assert.NotNull(Game.runtimeData.racingAdsTexture);
        Assert.Same(Game.runtimeData.racingAdsTexture, board.renderer.material.mainTexture);
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1), panel.skillItemSprite.color);

        GameRun.Do("wait 4");
        // Gems passed are counted from the configured positions up to the user's x, and each adds
        // 10 MP, so 5 gems give 50.
        int gems = Game.Config.gemPositions.Count(x => x <= me.playerControl.physicsControl.localX);
        Assert.InRange(gems, 1, 9);
        Assert.Equal(10f * gems, me.characterData.currentMp);

        // The preset is stored before the fairy is set. With value1 = 2, MP runs past 100, so 12
        // gems give a ratio of 1.2 and the second bar is shown.
        RSProductionData.Get().fairyPresetDict[24] = new FairyPreset { fairyId = 24, value1 = 2 };
        me.currentFairyId = 24;
        GameRun.Do("wait 2");
        gems = Game.Config.gemPositions.Count(x => x <= me.playerControl.physicsControl.localX);
        Assert.InRange(gems, 11, 14);
        Assert.Equal(gems / 10f, me.characterData.currentMpRatio, 3);
        Assert.Equal(Color.white, panel.skillItemSprite.color);
        Assert.True(panel.mpBar2_R.gameObject.activeSelf);
        Assert.Equal((Color)new Color32(9, 255, 0, 255), panel.mpBar2_R.material.color);
    }

    [Fact]
    public void AnEmoteIconSendsItsEmoteOverTheUserButNotAgainWithinACoolDown()
    {
        Transform effects = StartRace(1).me.playerControl.visableObjectControl.effectContainer;
        // Of two taps at once only one spawns an emote, because the second falls within the cool
        // down. A tap 0.4 s later spawns another, and 2.5 s after that both are gone.
        GameRun.Do("tap Gameplay_Interface_EmotionIcon_Prefab", "tap Gameplay_Interface_EmotionIcon_Prefab");
        Assert.Equal(1, Count(effects, "Emotion_5(Clone)"));
        GameRun.Do("wait 0.4", "tap Gameplay_Interface_EmotionIcon_Prefab");
        Assert.Equal(2, Count(effects, "Emotion_5(Clone)"));
        GameRun.Do("wait 2.5");
        Assert.Equal(0, Count(effects, "Emotion_5(Clone)"));
    }

    [Fact]
    public void CrossingTheLineEndsTheRaceWithTheRanksAndOkGoesHome()
    {
        // By 12 s in the racers have crossed the line: the result lists Guest1 fourth and every
        // locator's border is greyed. OK then returns HOME and removes the racers and the HUD.
        StartRace(12);
        string screen = GameRun.Do("screen");
        Assert.Contains("Race Result", screen);
        Assert.Contains("4. Guest1", screen);
        Assert.All(Objects<Gameplay_Interface_MiniMapPlayerLocator>(), l => Assert.Equal(new Color(0.5f, 0.5f, 0.5f), l.border_Sprite.color));

        Assert.Contains("view: HOME", GameRun.Do("tap OK", "wait 1", "screen"));
        Assert.Empty(Objects<PlayerControl>());
        Assert.Empty(Objects<Gameplay_Interface>());
    }

    [Fact]
    public void AGameClockRunningAheadOfTheWallClockKicksTheUserOutOfTheRace()
    {
        // Without realTime the host's game clock runs ahead of the wall clock, so 8 s in, the race
        // is ended with Race Over and the ads board is hidden.
        GameRun.StartAtHome();
        string screen = GameRun.Do("tap Race", "wait 8", "screen");
        Assert.Contains("Race Over", screen);
        Assert.False(Objects<StageAdsBoard>().Single().renderer.gameObject.activeSelf);
        Assert.Contains("view: HOME", GameRun.Do("tap OK", "wait 1", "screen"));
    }

    [Fact]
    public void AFacebookUsersLocatorShowsThePictureThatItDownloads()
    {
        GameRun.Start();
        // Logs in with Facebook, picks Kapu and races. The user's locator shows the downloaded
        // picture, 2 pixels wide, while the others show their characters' avatar textures.
        GameRun.Do("wait 5", "tap Login with Facebook", "wait 2", "tap Kapu", "wait 2", "tap Race", "wait 1");
        var avatars = Objects<Gameplay_Interface_MiniMapPlayerLocator>().ToLookup(l => l.border_Sprite.spriteName, l => (Texture2D)l.avatar_R.material.mainTexture);
        Assert.Equal(2, avatars["MiniMap_PlayerLocator_BorderMe"].Single().width);
        Assert.Equal(new[] { "Avatar_Desmond", "Avatar_Liz", "Avatar_Pago" }, avatars["MiniMap_PlayerLocator_BorderOther"].Select(t => t.name).OrderBy(n => n));
    }

    static Player Racer()
    {
        // Builds a Kapu racer on a freshly reset host with no match, dropping the cached
        // production data, and gives it level-1 data for every item type so any GetItem finds its
        // entry.
        UnityHost.Reset();
        RSProductionData._pData = null;
        Player player = new Player(1, "racer", new Character(new OutlookSet(CharacterId.KAPU, 0, 0)));
        player.playerControl = new GameObject("racer").AddComponent<PlayerControl>();
        player.playerControl.player = player;
        foreach (int itemId in System.Enum.GetValues(typeof(ItemType)))
        {
            player.itemDataDict[itemId] = new ItemData(itemId, 1, 0, null);
        }
        return player;
    }

    [Fact]
    public void SpeedRampsFromTheStartSpeedToTheMaxWithTalentBonusesAndTimedEffects()
    {
        // Speed starts at 7.5. Moving the package's first field, a time, back 0.5 s ramps it to
        // about 8, and MaxAccelearation gives 8.2. Talents 3 and 4 add 0.5 (8.7), the obstruct
        // slow halves it (4.35), and immunity plus Kapu's boost give 8.7 × 1.3 = 11.31.
        Player player = Racer();
        CharacterData data = player.characterData;
        Assert.Equal(7.5f, data.currentSpeed);
        string[] fields = data.GetPackage().Split(':');
        // The "R" format keeps the double's full precision through the string.
        fields[0] = (PhotonNetwork.time - 0.5).ToString("R");
        data.SetPackage(string.Join(":", fields));
        Assert.InRange(data.currentSpeed, 7.99f, 8.05f);
        data.MaxAccelearation();
        Assert.Equal(8.2f, data.currentSpeed, 3);

        player.userTalentManager.talentDataDict[3].level = 1;
        player.userTalentManager.talentDataDict[4].level = 1;
        Assert.Equal(8.7f, data.currentSpeed, 3);
        Assert.Equal(13.2f, data.jumpUpForce1, 3);
        data.obstructSlow.ExtendTime(5, true);
        Assert.Equal(4.35f, data.currentSpeed, 3);
        data.slowImmunity.ExtendTime(5, true);
        data.kapuSpeedUp.ExtendTime(5, true);
        Assert.Equal(8.7f * 1.3f, data.currentSpeed, 3);
    }

    [Fact]
    public void MpStopsAtMaxUnlessFairy24RaisesItAndSkillsAndItemsWaitForAnAction()
    {
        // Twelve gems stop at 100. With fairy 24's preset at value1 = 2, the same gems read as a
        // ratio of 1.2, and ReleaseMp takes 100, leaving 20.
        Player player = Racer();
        CharacterData data = player.characterData;
        for (int i = 0; i < 12; i++)
        {
            data.AddMp(MpResourceType.GEM);
        }
        Assert.Equal(100f, data.currentMp);
        Assert.True(data.canUseSkill);
        // A skill cannot be used while the racer is knocked down; a held item likewise stays
        // unfired until an action such as JUMP2 is set.
        player.playerControl.SetActionManage(ActionManager.Type.KNOCK_DOWN, 5);
        Assert.False(data.canUseSkill);

        RSProductionData.Get().fairyPresetDict[24] = new FairyPreset { fairyId = 24, value1 = 2 };
        player.currentFairyId = 24;
        Assert.Equal(1.2f, data.currentMpRatio, 3);
        data.ReleaseMp();
        Assert.Equal(20f, data.currentMp, 3);

        Game.Config.playerItemReadyTime = 0;
        data.GetItem(3);
        Assert.Equal(3, data.currentItem.itemId);
        Assert.Null(data.spareItem);
        // The second item goes to the spare slot and moves up into the main slot when the first
        // item is removed.
        data.GetItem(5);
        Assert.False(data.canFireItem);
        player.playerControl.SetActionManage(ActionManager.Type.JUMP2, 0);
        Assert.True(data.canFireItem);
        data.RemoveItem();
        Assert.Equal(5, data.currentItem.itemId);
    }

    [Fact]
    public void APackageCarriesTwentyFieldsToAnotherRacerAndResetCcEndsOnlyItsEffects()
    {
        // A package is a colon-separated string of 20 fields; a second racer loading it gives back
        // the same string, and a package with too few fields is ignored.
        CharacterData a = Racer().characterData;
        a.ResetAccelearation();
        a.AddMp(MpResourceType.GEM);
        a.GetItem(3);
        a.itemShield.ExtendTime(5, true);
        a.lizShield.ExtendTime(5, true);
        a.extraStat.AddPower(2);
        string package = a.GetPackage();
        Assert.Equal(20, package.Split(':').Length);

        CharacterData b = Racer().characterData;
        b.SetPackage(package);
        Assert.Equal(package, b.GetPackage());
        Assert.Equal(10f, b.currentMp);
        b.SetPackage("1:2:3");
        Assert.Equal(package, b.GetPackage());

        b.knockDown.ExtendTime(5, true);
        // ResetCC ends the item shield but leaves Liz's shield and the knock down active.
        b.ResetCC();
        Assert.False(b.itemShield.isActivated);
        Assert.True(b.lizShield.isActivated);
        Assert.True(b.knockDown.isActivated);
    }
}
