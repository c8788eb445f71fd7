/// <summary>
/// Its fire reaches the racers within its range ahead of its owner, as the axe does.
/// </summary>
public class FireSpitter_GI : BattleAxe_GI
{
}
