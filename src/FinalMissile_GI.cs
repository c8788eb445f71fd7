/// <summary>
/// Flies at the leader that it locked on when fired (param1), as the rocket does.
/// </summary>
public class FinalMissile_GI : Rocket_GI
{
}
