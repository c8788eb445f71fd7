using UnityEngine;
using Data;

/// <summary>
/// One racer on the track: its physics, its visible model with effects and held item, and the
/// time check that kicks it. It knows what the racer is doing.
/// </summary>
public class PlayerControl : iMono
{
    public Player player;
    public PhysicsControl physicsControl;
    public PlayerVisableObjectControl visableObjectControl;

    public ActionManager.Type currentActionManagerType { get; private set; }

    public static PlayerControl Create(Player player, Transform parent)
    {
        PlayerControl playerControl = PrefabLoader.Load<PlayerControl>(PrefabID.PlayerControl_Prefab, parent);
        playerControl.Setup(player);
        return playerControl;
    }

    void Setup(Player player)
    {
        this.player = player;
        player.playerControl = this;

        physicsControl = AddPart<PhysicsControl>("physicsControl");
        physicsControl.playerControl = this;

        visableObjectControl = AddPart<PlayerVisableObjectControl>("visableObjectControl");
        visableObjectControl.playerControl = this;
        visableObjectControl.Setup(this);

        gameObject.AddComponent<ASH>().playerControl = this;
    }

    T AddPart<T>(string name) where T : Component
    {
        GameObject part = new GameObject(name);
        part.transform.parent = transform;
        return part.AddComponent<T>();
    }

    /// <summary>
    /// A knock lasts the duration; the other actions last until the next one.
    /// </summary>
    public void SetActionManage(ActionManager.Type type, float duration)
    {
        currentActionManagerType = type;
        if (type == ActionManager.Type.KNOCK_DOWN)
        {
            player.characterData.knockDown.ExtendTime(duration, true);
        }
        else if (type == ActionManager.Type.KNOCK_BACK)
        {
            player.characterData.knockBack.ExtendTime(duration, true);
        }
    }

    /// <summary>
    /// The octopus comes down on the racer.
    /// </summary>
    public void AffectedByOctopus(PlayerItemData playerItemData)
    {
        visableObjectControl.PlayEffect_OctopusRecieve();
    }

    public void PlayAudio(SfxIds sfxId)
    {
        AudioManager.sfx.Play(sfxId);
    }

    /// <summary>
    /// Takes the racer off the track; for the user that ends the race.
    /// </summary>
    public void Kick()
    {
        if (!player.isOnTrack)
        {
            return;
        }
        player.isOnTrack = false;
        if (player.isMe)
        {
            Game.GetActivity().playgroundControl.EndRace("@dialog.gameplay.kick.title", "@dialog.gameplay.kick.description");
        }
    }
}
