/// <summary>
/// Planted behind its owner, it catches the racers within its range behind, as the bomb does.
/// </summary>
public class ManEatingFlower_GI : Bomb_GI
{
}
