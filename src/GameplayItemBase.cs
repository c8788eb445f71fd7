using Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fired item's object, the item twin of GameplaySkillBase: it takes its effect at once when the
/// item controller fires it.
/// </summary>
public abstract class GameplayItemBase : iMono
{
    protected PlayerItemData itemData = default(PlayerItemData);

    protected Player owner
    {
        get
        {
            return itemData.owner;
        }
    }

    protected Match match
    {
        get
        {
            return Match.GetCurrentMatch();
        }
    }

    public void OnFire(PlayerItemData playerItemData)
    {
        itemData = playerItemData;
        gameObject.GetAllChilds<AudioSource>(true).ForEach(audioSource => audioSource.mute = !PPs.baseData.playerSetting_IsAudioOn);
        _OnFire();
    }

    public abstract void _OnFire();

    /// <summary>
    /// The other racers on the track that are more than from and less than to ahead of the owner
    /// (behind it when negative).
    /// </summary>
    protected List<Player> PlayersWithin(float from, float to)
    {
        return owner.playerControl.physicsControl.PlayersWithin(from, to);
    }

    /// <summary>
    /// The item reaches each target, and its object goes.
    /// </summary>
    protected void HitAndDestroy(List<Player> targets)
    {
        targets.ForEach(target => Game.GetActivity().playgroundControl.gameplayItemController.OnPlayerHitByItem(target, itemData));
        Destroy(gameObject);
    }
}
