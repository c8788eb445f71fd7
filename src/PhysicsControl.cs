using System.Collections.Generic;
using UnityEngine;
using Data;

/// <summary>
/// Moves a racer along the straight track (x) at its current speed once the race runs, and up and
/// down through its jumps against the config's gravity. It picks up the gems and the item boxes
/// that it passes.
/// </summary>
public class PhysicsControl : iMono
{
    public PlayerControl playerControl;
    float velocityY;
    int nextGem;
    int nextItemBox;

    Player player
    {
        get { return playerControl.player; }
    }

    CharacterData characterData
    {
        get { return player.characterData; }
    }

    /// <summary>
    /// 1 for the racer farthest along.
    /// </summary>
    public int rank
    {
        get { return Match.GetCurrentMatch().orderedPlayers.IndexOf(player) + 1; }
    }

    /// <summary>
    /// The racer just ahead, or null for the first.
    /// </summary>
    public Player playerFasterOne
    {
        get { return rank > 1 ? Match.GetCurrentMatch().orderedPlayers[rank - 2] : null; }
    }

    /// <summary>
    /// The other racers on the track that are more than from and less than to ahead of this one
    /// (behind it when negative).
    /// </summary>
    public List<Player> PlayersWithin(float from, float to)
    {
        return Match.GetCurrentMatch().players.FindAll(other => other != player && other.isOnTrack
            && other.playerControl.physicsControl.localX - localX > from && other.playerControl.physicsControl.localX - localX < to);
    }

    /// <summary>
    /// On the ground the first jump; in the air, once, the second, unless it is restricted.
    /// </summary>
    public void Jump()
    {
        ActionManager.Type type = playerControl.currentActionManagerType;
        if (type == ActionManager.Type.RUNNING)
        {
            characterData.isJump1 = true;
            velocityY = characterData.jumpUpForce1;
            playerControl.SetActionManage(ActionManager.Type.JUMP, 0);
            playerControl.visableObjectControl.PlayEffect_Jump(false);
        }
        else if ((type == ActionManager.Type.JUMP || type == ActionManager.Type.FREEFALL) && !characterData.isJump2 && !characterData.jumpt2Restrict.isActivated)
        {
            characterData.isJump2 = true;
            velocityY = characterData.jumpUpForce2;
            playerControl.SetActionManage(ActionManager.Type.JUMP2, 0);
            playerControl.visableObjectControl.PlayEffect_Jump(true);
        }
    }

    void FixedUpdate()
    {
        if (!Game.GetActivity().playgroundControl.isRunning || !player.isOnTrack)
        {
            return;
        }

        ActionManager.Type type = playerControl.currentActionManagerType;
        if (type == ActionManager.Type.KNOCK_DOWN || type == ActionManager.Type.KNOCK_BACK)
        {
            // A knocked racer stays on the ground until the knock is over, then runs from its start
            // speed again.
            localY = 0;
            if ((type == ActionManager.Type.KNOCK_DOWN ? characterData.knockDown : characterData.knockBack).isExpired)
            {
                Land();
                characterData.ResetAccelearation();
            }
            return;
        }

        localX += characterData.currentSpeed * Time.deltaTime;
        if (type != ActionManager.Type.RUNNING)
        {
            localY += velocityY * Time.deltaTime;
            velocityY -= (type == ActionManager.Type.JUMP ? Game.Config.playerJump1Gravity
                : type == ActionManager.Type.JUMP2 ? Game.Config.playerJump2Gravity : Game.Config.playerConstantGravity) * Time.deltaTime;
            if (localY <= 0)
            {
                Land();
                playerControl.visableObjectControl.PlayEffect_Land();
            }
            else if (velocityY < 0)
            {
                playerControl.SetActionManage(ActionManager.Type.FREEFALL, 0);
            }
        }

        float[] gemPositions = Game.Config.gemPositions;
        while (nextGem < gemPositions.Length && localX >= gemPositions[nextGem])
        {
            characterData.AddMp(MpResourceType.GEM);
            nextGem++;
        }

        // An item box gives an item by the racer's rank, and no shield while its shield is up.
        float[] itemBoxPositions = Game.Config.itemBoxPositions;
        while (nextItemBox < itemBoxPositions.Length && localX >= itemBoxPositions[nextItemBox])
        {
            characterData.GetItem(RaceItem.pickRaceItem(rank, characterData.itemShield.isActivated));
            nextItemBox++;
        }
    }

    void Land()
    {
        localY = 0;
        velocityY = 0;
        characterData.isJump1 = false;
        characterData.isJump2 = false;
        playerControl.SetActionManage(ActionManager.Type.RUNNING, 0);
    }
}
