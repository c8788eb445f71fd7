/// <summary>
/// Rises over its owner and comes down on every racer ahead.
/// </summary>
public class Octopus_GI : GameplayItemBase
{
    public override void _OnFire()
    {
        owner.playerControl.visableObjectControl.PlayEffect_OctopusFire();
        HitAndDestroy(PlayersWithin(0f, float.MaxValue));
    }
}
