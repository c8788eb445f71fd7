using UnityEngine;
using Data;

/// <summary>
/// A shield's particles around a racer, from its activation until it is taken down or explodes.
/// </summary>
public class ShieldPS : iMono
{
    public ParticleSystem shieldPS;
    public ParticleSystem explodePS;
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
    }
}
