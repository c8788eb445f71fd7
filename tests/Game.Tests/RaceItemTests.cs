/*
 * Plays races through GameRun and checks item pickup, firing, hits, shields, skills and the
 * rank-weighted item draw. The first test runs at the host's real-time pace. The others mostly
 * stay frozen in the countdown, where Countdown and Place set the four racers at fixed gaps that
 * nobody moves from. Items and skills are then fired through the controller. Each item's targets
 * follow from the gaps, and Effects counts the spawned effect objects on each racer to tell who
 * was reached.
 */
using System.Linq;
using Data;
using UnityEngine;
using Xunit;

/// <summary>
/// Race items and character skills: picked up and fired from the HUD in a race at the clock's pace,
/// and their rules called directly during a race's countdown, while no racer moves.
/// </summary>
public class RaceItemTests
{
    static GameplayItemController Controller
    {
        // Read on every use, so it always gives the item controller of the race that was started
        // most recently.
        get { return Game.GetActivity().playgroundControl.gameplayItemController; }
    }

    /// <summary>
    /// A race from HOME, still counting down; picked items are ready at once.
    /// </summary>
    static Player[] Countdown(params string[] settings)
    {
        GameRun.StartAtHome(settings);
        // Waiting only 0.4 s after the tap leaves the race in its countdown, so the gaps set by
        // Place hold through the assertions that follow.
        GameRun.Do("tap Race", "wait 0.4");
        // Set after the race has started, so it governs every item picked from here on; the direct
        // fire calls in these tests rely on a picked item being usable at once.
        Game.Config.playerItemReadyTime = 0;
        // The targets in the item table and in the shield and skill tests are chosen for these
        // four gaps.
        return Place(0, 5, 20, -4);
    }

    /// <summary>
    /// The user (Kapu), Desmond, Liz and Pago, placed at these distances from where the user is.
    /// </summary>
    static Player[] Place(params float[] offsets)
    {
        Player[] players = Match.GetCurrentMatch().players.ToArray();
        // The user's position is read once before the loop, so offset 0 keeps the user in place
        // and every other offset is measured from that same point; fewer than four offsets or
        // players throws.
        float x = players[0].playerControl.physicsControl.localX;
        for (int i = 0; i < 4; i++)
        {
            players[i].playerControl.physicsControl.localX = x + offsets[i];
        }
        return players;
    }

    static int Effects(Player player, string name)
    {
        // Unity names an instantiated copy with the suffix "(Clone)", so only spawned copies of
        // that prefab match; only direct children of the container are counted.
        return player.playerControl.visableObjectControl.effectContainer.Cast<Transform>().Count(t => t.name == name + "(Clone)");
    }

    static void FullMp(Player player)
    {
        // Ten gems fill MP: each gem adds 10 and MP stops at 100, as the MP test in RaceTests
        // shows.
        for (int i = 0; i < 10; i++)
        {
            player.characterData.AddMp(MpResourceType.GEM);
        }
    }

    /// <summary>
    /// At real-time pace, 4.6 s after the tap the user already holds a box's item that is still
    /// rolling, and 1.4 s more makes it ready.
    /// </summary>
    [Fact]
    public void AnItemBoxFillsASlotThatRollsUntilReadyAndTheHudsButtonsFireItemsAndTheSkill()
    {
        GameRun.StartAtHome();
        UnityHost.realTime = true;
        GameRun.Do("tap Race", "wait 4.6");
        Player[] players = Match.GetCurrentMatch().players.ToArray();
        Player me = players[0];
        Gameplay_Interface_ItemSkillPanel panel = Match.GetCurrentMatch().gameplayInterface.itemSkillPanel;
        Transform holder = me.playerControl.visableObjectControl.itemContainer.mainJoint_T;
        Assert.False(me.characterData.currentItem.isItemReady);
        Assert.True(panel.itemRolling_AS.loop);
        Assert.Equal(0, holder.childCount);
        // From here no racer picks up or holds another item, and the others' MP starts again.
        Game.Config.itemBoxPositions = new float[0];
        players.Skip(1).ToList().ForEach(player => { player.characterData.RemoveItem(true); player.characterData.ReleaseMp(); });

        // Readiness, the stopped rolling loop, the sparks, the pickup effect and the held prefab
        // named by item id all appear in this same interval.
        GameRun.Do("wait 1.4");
        UserItemData item = me.characterData.currentItem;
        Assert.True(item.isItemReady);
        Assert.Equal(item.spriteName, panel.mainItemSprite.spriteName);
        Assert.False(panel.itemRolling_AS.loop);
        Assert.Equal(20, panel.mainItemRollingSparkPS.particleCount);
        Assert.Equal(1, Effects(me, "player_ItemGet"));
        Assert.Equal("Item_" + item.itemId + "_Holding(Clone)", holder.GetChild(0).name);

        Game.Config.playerItemReadyTime = 0;
        // Removing the rolled item first leaves both slots free, so the arrow goes to the main
        // slot and the axe to the spare.
        me.characterData.RemoveItem(true);
        me.characterData.GetItem((int)ItemType.MagicArrow);
        Assert.NotNull(me.characterData.currentItem);
        me.characterData.GetItem((int)ItemType.BattleAxe);
        // Desmond, 3 ahead, is the only racer in front, so the arrow fired by the tap can only
        // reach him.
        Place(0, 3, -5, -8);
        GameRun.Do("wait 0.04", "tap itemButton", "wait 0.1");
        Assert.Equal(ActionManager.Type.KNOCK_DOWN, players[1].playerControl.currentActionManagerType);
        Assert.Equal(1, Effects(players[1], "magicArrow_Hit"));
        Assert.Equal("Announcer_Item_2", UnityHost.Objects.SelectMany(o => o.GetComponents<Gameplay_Interface_AnnouncerObject>()).Single().eventSprite.spriteName);
        // The mini-map's locator of the racer hit starts its event's tween.
        Assert.Single(UnityHost.Objects.SelectMany(o => o.GetComponents<Gameplay_Interface_MiniMapPlayerLocator>()), l => l.eventHandler.GetComponent<iTween>() != null);
        // After the arrow is fired the spare item moves up into the main slot, and the spare
        // sprite becomes fully transparent.
        Assert.Equal("UI_Item_3", panel.mainItemSprite.spriteName);
        Assert.Equal(0f, panel.spareItemSprite.color.a);

        // An AI racer fires its item and uses its skill as soon as it can.
        players[2].characterData.GetItem((int)ItemType.SpeedUpBoots);
        FullMp(players[2]);
        // The user's full MP is what lights the skill sprite white, while the AI, Liz, spends hers
        // on her shield within the same short wait.
        FullMp(me);
        GameRun.Do("wait 0.04");
        Assert.False(players[2].characterData.haveItem);
        Assert.True(players[2].characterData.itemBoots.isActivated);
        Assert.True(players[2].characterData.lizShield.isActivated);
        Assert.InRange(players[2].characterData.currentMp, 0f, 10f);
        Assert.Equal(Color.white, panel.skillItemSprite.color);

        // The skill button spends the user's MP on Kapu's skill, which speeds the user up and
        // slows Pago.
        GameRun.Do("tap skillButton", "wait 0.04");
        Assert.InRange(me.characterData.currentMp, 0f, 10f);
        Assert.True(me.characterData.kapuSpeedUp.isActivated);
        Assert.True(players[3].characterData.kapuSpeedDown.isActivated);
        Assert.Empty(UnityHost.exceptions);
    }

    [Fact]
    public void EachItemReachesItsTargetsWithItsHitEffectAndKnock()
    {
        // Desmond just ahead of the user, Liz far ahead, Pago just behind.
        Player[] players = Countdown();
        ActionManager.Type down = ActionManager.Type.KNOCK_DOWN, back = ActionManager.Type.KNOCK_BACK, none = ActionManager.Type.RUNNING;
        // Each row holds the item, the effect prefab its hit spawns, the action a reached racer is
        // put in, and the indexes of the racers reached; 0 is the user, for items that act on
        // their owner.
        var hits = new (ItemType item, string effect, ActionManager.Type action, int[] targets)[]
        {
            (ItemType.Rocket, "hit_Burn", down, new[] { 1 }),
            (ItemType.MagicArrow, "magicArrow_Hit", down, new[] { 1 }),
            (ItemType.BattleAxe, "axe_Hit", down, new[] { 1 }),
            (ItemType.FinalMissile, "finalMissile_Hit", down, new[] { 2 }),
            (ItemType.Lightning, "Lightning_Hit", down, new[] { 1, 2 }),
            (ItemType.FireSpitter, "hit_Burn", down, new[] { 1 }),
            (ItemType.SpeedUpBoots, "speedUpBoots_Fire", none, new[] { 0 }),
            (ItemType.Octopus, "octopus_Down", none, new[] { 1, 2 }),
            (ItemType.Bomb, "hit_Burn", back, new[] { 3 }),
            (ItemType.Shield, "shield_Active", none, new[] { 0 }),
            (ItemType.ManEatingFlower, "manEatingFlower_Hit", back, new[] { 3 })
        };
        foreach (var hit in hits)
        {
            // Counts are taken before each firing because effects from earlier rows may still be
            // on a racer; the check compares against this snapshot.
            int[] before = players.Select(player => Effects(player, hit.effect)).ToArray();
            players[0].characterData.GetItem((int)hit.item);
            Controller.RpcPlayerFireItem(players[0]);
            GameRun.Do("wait 0.04");
            for (int i = 0; i < 4; i++)
            {
                bool reached = hit.targets.Contains(i);
                // A reached racer gains exactly one effect and takes the row's action; every other
                // racer gains none and stays RUNNING.
                Assert.True((reached ? 1 : 0) == Effects(players[i], hit.effect) - before[i], hit.item + " on " + players[i].name);
                Assert.Equal(reached ? hit.action : none, players[i].playerControl.currentActionManagerType);
                // Returning every racer to RUNNING after each row keeps one item's knock from
                // showing up in the next row's action check.
                players[i].playerControl.SetActionManage(none, 0);
            }
        }
        // This is the state the loop leaves behind: the boots and shield are still active, and
        // Pago's knock back comes from the last row, the man-eating flower.
        Assert.False(players[0].characterData.haveItem);
        Assert.Equal("FireItem", players[0].playerControl.visableObjectControl.characterObject.animator.state);
        Assert.True(players[0].characterData.itemBoots.isActivated);
        Assert.Equal(5f, players[0].characterData.itemShield.timeLeft, 1);
        Assert.Equal(1.5f, players[3].characterData.knockBack.timeLeft, 1);

        // An item fired by its id goes off with none held.
        Controller.RpcPlayerFireItem(players[0], (int)ItemType.Bomb);
        GameRun.Do("wait 0.04");
        // Pago now has two hit_Burn effects: one from the Bomb row in the table and one from this
        // bomb fired by id.
        Assert.Equal(2, Effects(players[3], "hit_Burn"));
    }

    [Fact]
    public void TheItemShieldThenLizsThenTheGoldShieldBlockAHitAndAReforgedShieldExplodesAhead()
    {
        Player[] players = Countdown();
        CharacterData me = players[0].characterData;
        // Pago owns the axe, so every hit comes from behind the user; the same data object is
        // passed for all four separate hits.
        PlayerItemData axe = new PlayerItemData(Match.GetCurrentMatch(), players[3], (int)ItemType.BattleAxe);
        // A reforge level of 2 on the user's shield item makes the first blocked hit explode
        // ahead, knocking down Desmond (5 ahead) but not Liz (20 ahead).
        players[0].itemDataDict[(int)ItemType.Shield].reforge = 2;
        me.itemShield.ExtendTime(5, true);
        me.lizShield.ExtendTime(5, true);
        me.isGoldShield = true;
        GameRun.Do("wait 0.04");

        Controller.OnPlayerHitByItem(players[0], axe);
        // The item shield takes the first hit on its own, so Liz's shield and the gold shield both
        // stay up.
        Assert.True(me.itemShield.isActivated && me.lizShield.isActivated && me.isGoldShield);
        Assert.Equal(ActionManager.Type.KNOCK_DOWN, players[1].playerControl.currentActionManagerType);
        Assert.Equal(1, Effects(players[1], "axe_Hit"));
        Assert.Equal(ActionManager.Type.RUNNING, players[2].playerControl.currentActionManagerType);

        // With the item shield gone, Liz's shield takes the next hit and the gold shield the one
        // after. The user keeps running through both, and only the fourth hit lands.
        me.itemShield.Expire();
        Controller.OnPlayerHitByItem(players[0], axe);
        Assert.False(me.lizShield.isActivated);
        Assert.True(me.isGoldShield);
        Controller.OnPlayerHitByItem(players[0], axe);
        Assert.False(me.isGoldShield);
        Assert.Equal(ActionManager.Type.RUNNING, players[0].playerControl.currentActionManagerType);
        Assert.Equal(2, Effects(players[0], "shield_Blocked"));
        Controller.OnPlayerHitByItem(players[0], axe);
        Assert.Equal(ActionManager.Type.KNOCK_DOWN, players[0].playerControl.currentActionManagerType);

        // With Desmond's jelly fish in the race, Pago's lightning harms nobody and buffs Desmond.
        players[1].currentFairyId = (int)FairyId.JELLY_FISH;
        // Desmond is put back to RUNNING because the exploding shield knocked him down above.
        players[1].playerControl.SetActionManage(ActionManager.Type.RUNNING, 0);
        PlayerItemData lightning = new PlayerItemData(Match.GetCurrentMatch(), players[3], (int)ItemType.Lightning);
        Controller.OnPlayerHitByItem(players[1], lightning);
        Controller.OnPlayerHitByItem(players[2], lightning);
        Assert.Equal(ActionManager.Type.RUNNING, players[1].playerControl.currentActionManagerType);
        Assert.Equal(ActionManager.Type.RUNNING, players[2].playerControl.currentActionManagerType);
        Assert.Equal(3f, players[1].characterData.fairyBoost.timeLeft, 1);
        // Only the jelly fish's owner is buffed; Liz, also spared, shows a lightingShield effect
        // instead.
        Assert.False(players[2].characterData.fairyBoost.isActivated);
        Assert.Equal(1, Effects(players[2], "lightingShield"));
    }

    [Fact]
    public void EachCharactersSkillAtFullMpTakesItsEffectAndReleasesTheMp()
    {
        // All four skills are used within one countdown frame, each from ten gems, and MP drops to
        // zero at the call itself, before any wait.
        Player[] players = Countdown();
        Player me = players[0], desmond = players[1], liz = players[2], pago = players[3];
        // Liz is given an axe before the skills so the checks below can see it gone and Desmond
        // hit by an axe.
        liz.characterData.GetItem((int)ItemType.BattleAxe);
        foreach (Player player in new[] { desmond, liz, me, pago })
        {
            FullMp(player);
            Controller.RpcPlayerUseSkill(player);
            Assert.Equal(0f, player.characterData.currentMp);
        }
        GameRun.Do("wait 0.04");

        Assert.False(liz.characterData.haveItem);
        Assert.Equal(3, desmond.characterData.currentItem.itemId);
        Assert.True(desmond.characterData.currentItem.isDesmondSkill);
        Assert.True(liz.characterData.lizShield.isActivated);
        Assert.True(me.characterData.kapuSpeedUp.isActivated);
        Assert.All(new[] { desmond, liz, pago }, player => Assert.True(player.characterData.kapuSpeedDown.isActivated));
        Assert.True(pago.characterData.pagoSpeedUp.isActivated);
        Assert.Equal(new[] { me, desmond }, players.Where(player => player.playerControl.currentActionManagerType == ActionManager.Type.KNOCK_DOWN));
        Assert.Equal(2f, me.characterData.knockDown.timeLeft, 1);
        Assert.Equal(1, Effects(desmond, "axe_Hit"));

        // Fairy 24 holds MP up to twice maxMp, however many gems come past it: two skills.
        me.currentFairyId = 24;
        // The user is set running again because the skills above left the user knocked down, and a
        // knocked-down racer cannot use a skill, as the MP test in RaceTests shows.
        me.playerControl.SetActionManage(ActionManager.Type.RUNNING, 0);
        // Thirty gems are offered, far more than two skills take, so two skills leaving exactly
        // zero shows where the MP stopped.
        for (int i = 0; i < 3; i++)
        {
            FullMp(me);
        }
        Controller.RpcPlayerUseSkill(me);
        Controller.RpcPlayerUseSkill(me);
        Assert.Equal(0f, me.characterData.currentMp);
    }

    [Fact]
    public void TheUsersTalentsAndFairyFromTheServerTakeTheirEffectsInTheRace()
    {
        // The talents and the fairy arrive as settings for the start at HOME; the values asserted
        // below are their combined effect on the user.
        Player[] players = Countdown("talent=1:7:1", "talent=1:24:1", "talent=1:11:1", "talent=1:12:1", "talent=1:13:1", "currentFairy=1:23");
        CharacterData me = players[0].characterData;
        me.GetItem((int)ItemType.Lightning);
        Assert.Equal(11f, me.currentPower);
        Assert.Equal(10f, me.currentMp);

        // The lightning reaches Desmond and Liz: a stun in the ratio of power to endurance, and
        // POWER_RUSH and RACHEL_DOLL's boost for the owner, the rush once for the item.
        Controller.RpcPlayerFireItem(players[0]);
        GameRun.Do("wait 0.04");
        Assert.Equal(1.1f, players[1].characterData.knockDown.timeLeft, 1);
        Assert.Equal(0.3f, me.extraStat.maxSpeed, 3);
        Assert.Equal(8.5f, me.maxSpeed, 3);
        Assert.Equal(2f, me.fairyBoost.timeLeft, 1);

        // SOFTEN_THE_BLOW: as long unhittable as stunned; NEVER_GIVE_UP: endurance.
        Controller.OnPlayerHitByItem(players[0], new PlayerItemData(Match.GetCurrentMatch(), players[3], (int)ItemType.BattleAxe));
        Assert.Equal(1.5f, me.invincible.timeLeft, 1);
        Assert.Equal(12f, me.currentEndurance);

        // DISGUISE: the others see a box over the racer.
        players[2].userTalentManager.talentDataDict[(int)TalentId.DISGUISE].level = 1;
        players[2].characterData.GetItem((int)ItemType.Bomb);
        // SIRENA lengthens the shield.
        players[3].currentFairyId = (int)FairyEffectManager.Fairy.SIRENA;
        players[3].characterData.GetItem((int)ItemType.Shield);
        Controller.RpcPlayerFireItem(players[3]);
        GameRun.Do("wait 0.04");
        Assert.Equal("theBoxPrefab(Clone)", players[2].playerControl.visableObjectControl.itemContainer.mainJoint_T.GetChild(0).name);
        // Without SIRENA the same shield lasts 5 s, as in the hits test; with SIRENA it lasts 7 s.
        Assert.Equal(7f, players[3].characterData.itemShield.timeLeft, 1);

        // diveDuration is read after the fairy id is set, so it follows whichever fairy is
        // current.
        players[0].currentFairyId = 21;
        Assert.Equal(3f, me.diveDuration);
    }

    /// <summary>
    /// For each rank from 1 to 4 and each shield state, this draws 3000 items with no race running
    /// and compares the distinct ids with the items whose weight for that rank is above zero.
    /// </summary>
    [Fact]
    public void ARankDrawsOnlyTheItemsWeightedForItAndNoShieldWhileShielded()
    {
        for (int rank = 1; rank <= 4; rank++)
        {
            foreach (bool haveShield in new[] { false, true })
            {
                var drawn = Enumerable.Range(0, 3000).Select(i => RaceItem.pickRaceItem(rank, haveShield)).Distinct().OrderBy(id => id).ToList();
                // The weight array is indexed by rank - 1. The ids are compared in the list's
                // stored order against the sorted draw, so both lists must be kept in ascending id
                // order.
                var weighted = (haveShield ? RaceItem.itemListNoShield : RaceItem.itemList).Where(pair => pair.Value[rank - 1] > 0).Select(pair => pair.Key);
                Assert.Equal(weighted, drawn);
                // A shield is drawn only when none is held and the rank is 1 to 3; at rank 4 it
                // carries no weight.
                Assert.Equal(!haveShield && rank < 4, drawn.Contains((int)ItemType.Shield));
            }
        }
    }
}
