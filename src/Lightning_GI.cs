/// <summary>
/// Strikes every racer ahead of its owner at once.
/// </summary>
public class Lightning_GI : GameplayItemBase
{
    public override void _OnFire()
    {
        owner.playerControl.visableObjectControl.PlayEffect_FireByLighten();
        HitAndDestroy(PlayersWithin(0f, float.MaxValue));
    }
}
