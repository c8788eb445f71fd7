/// <summary>
/// What happened to a racer, as its locator on the mini-map shows it.
/// </summary>
public enum MiniMapEvent
{
    HIT_BY_ITEM,
    TRAP,
    DEAD,
    END_GAME
}
