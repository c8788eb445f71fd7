using System.Collections.Generic;
using Data;

/// <summary>
/// Reaches the racer just ahead of its owner, if there is one.
/// </summary>
public class MagicArrow_GI : GameplayItemBase
{
    public override void _OnFire()
    {
        Player playerFasterOne = owner.playerControl.physicsControl.playerFasterOne;
        HitAndDestroy(playerFasterOne == null ? new List<Player>() : new List<Player> { playerFasterOne });
    }
}
