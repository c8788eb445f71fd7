/// <summary>
/// Dropped behind its owner, it reaches the racers within its range behind.
/// </summary>
public class Bomb_GI : GameplayItemBase
{
    public float range = 10f;

    public override void _OnFire()
    {
        HitAndDestroy(PlayersWithin(-range, 0f));
    }
}
