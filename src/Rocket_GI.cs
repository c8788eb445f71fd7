/// <summary>
/// Flies at the racer that it locked on when fired (param1); with no lock it reaches nobody.
/// </summary>
public class Rocket_GI : GameplayItemBase
{
    public override void _OnFire()
    {
        HitAndDestroy(match.players.FindAll(player => player.searchKey.ToString() == itemData.param1));
    }
}
