using UnityEngine;
using Data;

/// <summary>
/// A shield's particles around a racer, from its activation until it is taken down or explodes.
/// A reforged shield's explosion reaches the racers within its range ahead.
/// </summary>
public class ShieldPS : iMono
{
    public ParticleSystem shieldPS;
    public ParticleSystem explodePS;
    public float explodeRange = 10f;
    PlayerItemData playerItemData;

    /// <summary>
    /// The shield item that raised it, for a reforged shield.
    /// </summary>
    public void OnFire(PlayerItemData playerItemData)
    {
        this.playerItemData = playerItemData;
    }

    public void Activate()
    {
        shieldPS.Emit(20);
    }

    public void Deactive()
    {
        Destroy(gameObject);
    }

    public void Explode()
    {
        explodePS.Emit(30);
        if (playerItemData != null)
        {
            foreach (Player player in playerItemData.owner.playerControl.physicsControl.PlayersWithin(0f, explodeRange))
            {
                Game.GetActivity().playgroundControl.gameplayItemController.OnPlayerHitByItem(player, playerItemData);
            }
        }
    }
}
