/// <summary>
/// Reaches the racers within its range ahead of its owner.
/// </summary>
public class BattleAxe_GI : GameplayItemBase
{
    public float range = 10f;

    public override void _OnFire()
    {
        HitAndDestroy(PlayersWithin(0f, range));
    }
}
