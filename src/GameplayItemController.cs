/*
 * Turns player item and skill use into gameplay. Fire requests queue in two lists, and each
 * physics tick spawns the prefab of every record whose fire time has passed, parents it here,
 * calls OnFire and drops fired records. Hits run in two stages: OnPlayerHitByItem/Skill let an
 * active shield absorb the hit, or, for the local or AI player, send an ONHIT event through the
 * match's gamePlayHandler. OnPlayerAfterHitByItem/Skill then apply knockdown, talent bonuses and
 * announcer or minimap events. RpcPlayerFireItem and RpcPlayerUseSkill build the record, pick a
 * target search key where needed and send their event the same way.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Data;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Spawned item and skill objects become children of this component's transform, with local scale
/// and rotation reset to identity.
/// </summary>
public class GameplayItemController : iMono
{
    public PlaygroundControl playgroundControl;
    /// <summary>
    /// Pending item records, added by PlayerFireItem and kept until a FixedUpdate finds
    /// isAfterFireTime true and spawns them.
    /// </summary>
    public List<PlayerItemData> playerItemDatas = new List<PlayerItemData>();
    /// <summary>
    /// Pending skill records, handled exactly like the item list but spawning firePrefab and
    /// driving GameplaySkillBase.
    /// </summary>
    public List<PlayerSkillData> playerSkillDatas = new List<PlayerSkillData>();

    /// <summary>
    /// Only queues the record; nothing is spawned until a later FixedUpdate sees its fire time has
    /// passed, so a record may wait several ticks.
    /// </summary>
    public void PlayerFireItem(PlayerItemData playerItemData)
    {
        playerItemDatas.Add(playerItemData);
    }

    public void PlayerUseSkill(PlayerSkillData playerSkillData)
    {
        playerSkillDatas.Add(playerSkillData);
    }

    /// <summary>
    /// Items are processed before skills each tick, and both lists are pruned only after both loops
    /// finish.
    /// </summary>
    private void FixedUpdate()
    {
        //Async Item Fire Time
        foreach (PlayerItemData playerItemData in playerItemDatas)
        {
            // Records not yet due are left untouched and checked again next tick.
            if (playerItemData.isAfterFireTime)
            {
                // Flagged before spawning, so the record is removed this tick even when its object
                // is destroyed below; a record is never spawned twice.
                playerItemData.isFired = true;
                GameObject itemObject = Instantiate(playerItemData.fireItemPrefab);
                GameplayItemBase gameplayItem = null;
                if (null != itemObject)
                {
                    itemObject.transform.parent = transform;
                    // Setting parent keeps the world transform by adjusting local values, so scale
                    // and rotation are reset afterwards to match this controller's frame; position
                    // is left as adjusted.
                    itemObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    itemObject.transform.localEulerAngles = Vector3.zero;
                    gameplayItem = itemObject.GetComponent<GameplayItemBase>();
                    if (null == gameplayItem)
                    {
                        // A prefab without GameplayItemBase has nothing to drive it, so the
                        // instance is discarded at once and the record is still dropped.
                        DestroyObject(itemObject.gameObject);
                    }
                    else
                    {
                        gameplayItem.OnFire(playerItemData);
                    }
                }
            }
        }

        // Async Skill Fire Time
        foreach (PlayerSkillData playerSkillData in playerSkillDatas)
        {
            if (playerSkillData.isAfterFireTime)
            {
                // Same flagging as for items, so a skill record fires at most once.
                playerSkillData.isFired = true;
                GameObject skillObject = Instantiate(playerSkillData.firePrefab);
                GameplaySkillBase gameplaySkill = null;
                if (null != skillObject)
                {
                    skillObject.transform.parent = transform;
                    skillObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    skillObject.transform.localEulerAngles = Vector3.zero;
                    gameplaySkill = skillObject.GetComponent<GameplaySkillBase>();
                    if (null == gameplaySkill)
                    {
                        DestroyObject(skillObject.gameObject);
                    }
                    else
                    {
                        gameplaySkill.OnFire(playerSkillData);
                    }
                }
            }
        }

        //Clear processed records.
        playerItemDatas.RemoveAll(s => s.isFired);
        // Both removals run after the loops because a List cannot change while foreach enumerates
        // it.
        playerSkillDatas.RemoveAll(s => s.isFired);
    }

    /// <summary>
    /// If the player cannot be hit, at most one shield absorbs the skill, checked as item shield,
    /// Liz shield, gold shield; the item shield stays active while the Liz shield is expired and
    /// the gold flag cleared, so those two block one hit each. With no shield active the hit is
    /// ignored. If hittable, only the local player or an AI raises ONHIT_SKILL; hits on other
    /// players do nothing here.
    /// </summary>
    public void OnPlayerHitBySkill(Player player, PlayerSkillData playerSkillData)
    {
        //If uninvincible state...
        if (!player.characterData.canPlayerHitByItem)
        {
            if (player.characterData.itemShield.isActivated)
            {
                player.playerControl.visableObjectControl.PlayEffect_ShieldBlocked();
            }
            else if (player.characterData.lizShield.isActivated)
            {
                player.playerControl.visableObjectControl.PlayEffect_ShieldBlocked();
                player.characterData.lizShield.Expire();
            }
            else if (player.characterData.isGoldShield)
            {
                player.playerControl.visableObjectControl.PlayEffect_ShieldBlocked();
                player.characterData.isGoldShield = false;
            }
        }
        else if (player.isMe || player.isAI)
        {
            EventPackage eventPackage = new EventPackage(player, EventPackageType.ONHIT_SKILL);
            eventPackage.playerSkillData = playerSkillData;
            Match.GetCurrentMatch().gamePlayHandler.RpcFullPlayerEvent(eventPackage);
        }
    }

    /// <summary>
    /// Same shield order as OnPlayerHitBySkill, except an item-shield block also calls
    /// ExplodeShield when the Shield item is on offensive reforge, and the gold shield clears with
    /// no blocked effect. Lightning has an extra rule: if any player in the match has the
    /// JELLY_FISH fairy, lightning raises no ONHIT_ITEM event for the local or AI player, and a
    /// victim who holds that fairy gets fairy boost time instead.
    /// </summary>
    public void OnPlayerHitByItem(Player player, PlayerItemData playerItemData)
    {
        //Lightning rod (jelly fish)
        bool hasLightningRod = false;
        if (playerItemData.type == ItemType.Lightning)
        {
            //check if any player has fairy == lighting rod
            foreach (Player _player in Match.GetCurrentMatch().players)
            {
                // One holder anywhere in the match is enough, so the loop stops at the first one.
                if (_player.currentFairyId == (int)FairyId.JELLY_FISH && !hasLightningRod)
                {
                    hasLightningRod = true;
                    break;
                }
            }

            if (hasLightningRod)
            {
                // Played on the hit player whenever a holder exists, before and independent of the
                // shield checks below.
                player.playerControl.visableObjectControl.PlayEffect_LightingShield();
            }
        }
        //end: lightning rod (jelly fish)

        if (!player.characterData.canPlayerHitByItem)
        {
            //if uninvincible state...
            if (player.characterData.itemShield.isActivated)
            {
                player.playerControl.visableObjectControl.PlayEffect_ShieldBlocked();
                // Reads the reforge of the player's own Shield entry in itemDataDict, not of the
                // incoming item.
                if (player.itemDataDict[(int)ItemType.Shield].reforge == (int)ItemReforgeIndex.OFFENSIVE_REFORGE)
                {
                    //explode all items in front
                    player.playerControl.visableObjectControl.ExplodeShield();
                }
            }
            else if (player.characterData.lizShield.isActivated)
            {
                player.playerControl.visableObjectControl.PlayEffect_ShieldBlocked();
                player.characterData.lizShield.Expire();
            }
            else if (player.characterData.isGoldShield)
            {
                player.characterData.isGoldShield = false;
            }
        }
        else if (player.isMe || player.isAI)
        {

            if (playerItemData.type == ItemType.Lightning)
            {
                bool hitLightningRod = false;
                if (player.currentFairyId == (int)FairyId.JELLY_FISH)
                {
                    hitLightningRod = true;
                }

                // With a rod in play the lightning is swallowed: the return skips the ONHIT_ITEM
                // event, so no stun follows.
                if (hasLightningRod)
                {
                    //apply buff without harm
                    if (hitLightningRod)
                    {
                        player.characterData.fairyBoost.ExtendTime(FairyEffectManager.GetFairyEffect(player), true);
                    }
                    return;
                }
            }

            EventPackage eventPackage = new EventPackage(player, EventPackageType.ONHIT_ITEM);
            eventPackage.playerItemData = playerItemData;
            Match.GetCurrentMatch().gamePlayHandler.RpcFullPlayerEvent(eventPackage);
        }
    }

    /// <summary>
    /// Applies a skill hit by the caster's character; only PAGO has a case. It plays the axe
    /// effect, knocks the player down for GetStunDuration(player) and adds a minimap event; with
    /// SOFTEN_THE_BLOW learnt, invincibility is extended by that same duration. Skills of other
    /// characters fall through both switches with no effect here.
    /// </summary>
    public void OnPlayerAfterHitBySkill(Player player, PlayerSkillData playerSkillData)
    {
        switch (playerSkillData.currentSkillPreset.characterId)
        {
            case CharacterId.PAGO:
                //Should NOT triggered in host.
                player.playerControl.visableObjectControl.PlayEffect_HitByAxe();
                player.playerControl.SetActionManage(ActionManager.Type.KNOCK_DOWN, playerSkillData.GetStunDuration(player));
                playgroundControl.match.gameplayInterface.AddMiniMapEvent(player, MiniMapEvent.HIT_BY_ITEM);
                break;
        }

        //Ability & Effect (Bonus Talent)
        switch (playerSkillData.currentSkillPreset.characterId)
        {
            case CharacterId.PAGO:
                if (player.userTalentManager.talentDataDict[(int)TalentId.SOFTEN_THE_BLOW].isLearnt)
                {
                    player.characterData.invincible.ExtendTime(playerSkillData.GetStunDuration(player), true);
                }
                break;
        }
        //End
    }

    /// <summary>
    /// Applies an item hit. The first switch picks effect and action: KNOCK_BACK for Bomb and
    /// ManEatingFlower, KNOCK_DOWN for the other stunning types, Octopus delegated to
    /// AffectedByOctopus. Talents follow: SOFTEN_THE_BLOW and NEVER_GIVE_UP on the victim,
    /// POWER_RUSH on the item's owner. Last come announcer and minimap events and the RACHEL_DOLL
    /// fairy boost for the local owner.
    /// </summary>
    public void OnPlayerAfterHitByItem(Player player, PlayerItemData playerItemData)
    {
        //Host, AI and guests will need to go though this section.
        switch (playerItemData.type)
        {
            case ItemType.MagicArrow:
                player.playerControl.visableObjectControl.PlayEffect_HitByArrow();
                player.playerControl.SetActionManage(ActionManager.Type.KNOCK_DOWN, playerItemData.GetStunDuration(player));
                break;
            case ItemType.BattleAxe:
                player.playerControl.visableObjectControl.PlayEffect_HitByAxe();
                player.playerControl.SetActionManage(ActionManager.Type.KNOCK_DOWN, playerItemData.GetStunDuration(player));
                break;
            case ItemType.Bomb:
                player.playerControl.visableObjectControl.PlayEffect_HitByBomb();
                player.playerControl.SetActionManage(ActionManager.Type.KNOCK_BACK, playerItemData.GetStunDuration(player));
                break;
            case ItemType.FireSpitter:
                // Reforge 1 changes only the visual; the stun is the same either way.
                if (playerItemData.isReforge &&
                    playerItemData.reforge == 1)
                {
                    player.playerControl.visableObjectControl.PlayEffect_HitByFireSpitterReforge01();
                }
                else
                {
                    player.playerControl.visableObjectControl.PlayEffect_HitByFireSpitter();
                }
                player.playerControl.SetActionManage(ActionManager.Type.KNOCK_DOWN, playerItemData.GetStunDuration(player));
                break;
            case ItemType.Lightning:
                player.playerControl.visableObjectControl.PlayEffect_HitByLighten(playerItemData);
                player.playerControl.SetActionManage(ActionManager.Type.KNOCK_DOWN, playerItemData.GetStunDuration(player));
                //For reforge
                if (playerItemData.isReforge &&
                    playerItemData.reforge == 2)
                {
                    // Reforge 2 extends obstructSlow by 3.5 on top of the knockdown.
                    player.characterData.obstructSlow.ExtendTime(3.5f, true);
                }
                break;
            case ItemType.ManEatingFlower:
                player.playerControl.visableObjectControl.PlayEffect_HitByManEatingFlower();
                player.playerControl.SetActionManage(ActionManager.Type.KNOCK_BACK, playerItemData.GetStunDuration(player));
                break;
            case ItemType.Rocket:
                player.playerControl.visableObjectControl.PlayEffect_HitByRocket();
                player.playerControl.SetActionManage(ActionManager.Type.KNOCK_DOWN, playerItemData.GetStunDuration(player));
                break;
            case ItemType.FinalMissile:
                player.playerControl.visableObjectControl.PlayEffect_HitByFinalMissile();
                player.playerControl.SetActionManage(ActionManager.Type.KNOCK_DOWN, playerItemData.GetStunDuration(player));
                break;
            case ItemType.Octopus:
                player.playerControl.AffectedByOctopus(playerItemData);
                break;
            case ItemType.Shield:
                player.playerControl.visableObjectControl.PlayEffect_HitByAxe();
                player.playerControl.SetActionManage(ActionManager.Type.KNOCK_DOWN, playerItemData.GetStunDuration(player));
                break;
        }

        // Octopus and Shield are left out, so SOFTEN_THE_BLOW grants no invincibility for them.
        switch (playerItemData.type)
        {
            case ItemType.FinalMissile:
            case ItemType.MagicArrow:
            case ItemType.Rocket:
            case ItemType.FireSpitter:
            case ItemType.Lightning:
            case ItemType.BattleAxe:
            case ItemType.Bomb:
            case ItemType.ManEatingFlower:
                if (player.userTalentManager.talentDataDict[(int)TalentId.SOFTEN_THE_BLOW].isLearnt) //Ability & Effect (Bonus Talent)
                {
                    player.characterData.invincible.ExtendTime(playerItemData.GetStunDuration(player), true);
                }
                break;
        }

        //T5
        if (player.userTalentManager.talentDataDict[(int)TalentId.NEVER_GIVE_UP].isLearnt)
        {
            // Endurance is added on every item hit whatever its type, by value1 of the talent's
            // current level.
            player.characterData.extraStat.AddEndurance(player.userTalentManager.talentDataDict[(int)TalentId.NEVER_GIVE_UP].currentLevelSetting.value1);
        }
        //T2
        if (playerItemData.owner.userTalentManager.talentDataDict[(int)TalentId.POWER_RUSH].isLearnt
            && !playerItemData.isHit)
        {
            playerItemData.owner.characterData.extraStat.AddMaxSpeed(playerItemData.owner.userTalentManager.talentDataDict[(int)TalentId.POWER_RUSH].currentLevelSetting.value1);
        }

        // Set after the POWER_RUSH check so that check sees false only for the record's first
        // victim; e.g. one item hitting two players raises the owner's max speed once.
        playerItemData.isHit = true;

        // Announcer and minimap events are skipped when the match has no gameplayInterface.
        if (null != playgroundControl.match.gameplayInterface)
        {
            playgroundControl.match.gameplayInterface.AddAnnouncerEvent(playerItemData, player);
            playgroundControl.match.gameplayInterface.AddMiniMapEvent(player, MiniMapEvent.HIT_BY_ITEM);
        }

        //FOR REFORGE USE (Cooling Fan & High Voltage)
        if (playerItemData.owner.isMe && playerItemData.owner.currentFairyId == (int)FairyId.RACHEL_DOLL)
        {
            // The boost goes to match.me, which is the owner here because owner.isMe was checked.
            Player myPlayer = playgroundControl.match.me;
            myPlayer.characterData.fairyBoost.ExtendTime(FairyEffectManager.GetFairyEffect(myPlayer), true);
        }
    }

    /// <summary>
    /// Fires an item by id, building the record from itemID rather than the held item; the private
    /// overload marks a held item used only if one is held.
    /// </summary>
    public void RpcPlayerFireItem(Player player, int itemID)
    {
        Match match = Match.GetCurrentMatch();
        PlayerItemData itemData = new PlayerItemData
                    (
                        match,
                        player,
                        itemID
                    );
        RpcPlayerFireItem(player, itemData);
    }

    /// <summary>
    /// Fires the held item; does nothing when none is held or it is already used, so a repeated
    /// call cannot fire it twice.
    /// </summary>
    public void RpcPlayerFireItem(Player player)
    {
        //Default: UseItem
        if (player.characterData.haveItem && !player.characterData.currentItem.isUsed)
        {
            Match match = Match.GetCurrentMatch();
            PlayerItemData playerItemData = new PlayerItemData
                    (
                        match,
                        player
                    );

            RpcPlayerFireItem(player, playerItemData);
        }
    }

    /// <summary>
    /// Fills param1 with a target search key for homing items, sends ITEM_FIRE, then marks the held
    /// item used. Rocket targets playerFasterOne unless it is absent or hidden, leaving param1
    /// empty; FinalMissile targets the front-most visible on-track player.
    /// </summary>
    private void RpcPlayerFireItem(Player player, PlayerItemData playerItemData)
    {
        Match match = Match.GetCurrentMatch();
        switch (playerItemData.type)
        {
            case ItemType.Rocket:
                //use searchKey of son and the skill to lock
                if (player.playerControl.physicsControl.playerFasterOne == null)
                {
                    playerItemData.param1 = string.Empty;
                }
                else if (!player.playerControl.physicsControl.playerFasterOne.characterData.hide.isActivated)
                {
                    playerItemData.param1 = player.playerControl.physicsControl.playerFasterOne.searchKey.ToString();
                }
                else
                {
                    playerItemData.param1 = string.Empty;
                }
                break;

            case ItemType.FinalMissile:
                //use searchKey of son and the skill to lock
                List<Player> playersOnTrack = match.players.FindAll(x => x.isOnTrack);
                string finalMissileTargetSearchKey = string.Empty;
                if (playersOnTrack.Count > 0)
                {
                    // Sorted by localX descending, so index 0 is furthest along; e.g. localX 120,
                    // 80, 95 orders as 120, 95, 80, and if the 120 player is hidden the 95 player
                    // is chosen.
                    playersOnTrack.Sort((x, y) => y.playerControl.physicsControl.localX.CompareTo(x.playerControl.physicsControl.localX));
                    for (int i = 0; i < playersOnTrack.Count; i++)
                    {
                        if (!playersOnTrack[i].characterData.hide.isActivated)
                        {
                            finalMissileTargetSearchKey = playersOnTrack[i].searchKey.ToString();
                            break;
                        }
                    }
                }
                // With no visible on-track player the key falls back to match.me, not the firing
                // player, so param1 is never empty for FinalMissile.
                if (string.IsNullOrEmpty(finalMissileTargetSearchKey))
                {
                    playerItemData.param1 = match.me.searchKey.ToString();
                }
                else
                {
                    playerItemData.param1 = finalMissileTargetSearchKey;
                }
                break;
        }

        //Post to Host
        EventPackage eventPackage = new EventPackage(player, EventPackageType.ITEM_FIRE);
        eventPackage.playerItemData = playerItemData;
        match.gamePlayHandler.RpcFullPlayerEvent(eventPackage);

        //Remove item (an item fired by its id may be fired with none held)
        if (player.characterData.haveItem) player.characterData.currentItem.isUsed = true;

        //2F. if myself
        if (player.isMe)
        {
            //Avatar Object Action play
            player.playerControl.visableObjectControl.characterObject.PlayFireItemAnimation(playerItemData);
            // Only for the local player are the fire animation played and the held item removed;
            // for others only isUsed is set above.
            player.characterData.RemoveItem(false);
        }
    }

    /// <summary>
    /// Runs only when canUseSkill is true. For DESMOND, param1 and param2 get the search key and
    /// item id of the first other player holding a non-Receipt item, staying unset when there is
    /// none. The CHARACTER_SKILL event is sent before ReleaseMp.
    /// </summary>
    public void RpcPlayerUseSkill(Player player)
    {
        if (player.characterData.canUseSkill)
        {
            PlayerSkillData playerSkillData = new PlayerSkillData
                    (
                        Match.GetCurrentMatch(),
                        player
                    );

            switch (playerSkillData.currentSkillPreset.characterId)
            {
                case CharacterId.DESMOND:
                    //find default
                    Player anotherPlayer = FindPlayerHaveItem(player);

                    //trick
                    if (anotherPlayer != null)
                    {
                        playerSkillData.param1 = anotherPlayer.searchKey.ToString();
                        playerSkillData.param2 = anotherPlayer.characterData.currentItem.itemId.ToString();
                    }
                    break;
            }

            EventPackage eventPackage = new EventPackage(player, EventPackageType.CHARACTER_SKILL);
            eventPackage.playerSkillData = playerSkillData;
            Match.GetCurrentMatch().gamePlayHandler.RpcFullPlayerEvent(eventPackage);

            player.characterData.ReleaseMp();
        }
    }

    /// <summary>
    /// Returns the first player in orderedPlayers, other than ignorePlayer by searchKey, holding an
    /// item that is not a Receipt, or null if none; the result depends on that list's order.
    /// </summary>
    private Player FindPlayerHaveItem(Player ignorePlayer)
    {
        foreach (Player player in Match.GetCurrentMatch().orderedPlayers)
        {
            if (player.searchKey != ignorePlayer.searchKey
                && player.characterData.haveItem
                && player.characterData.currentItem.type != ItemType.Receipt)
            {
                return player;
            }
        }

        return null;
    }
}
