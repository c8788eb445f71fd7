/// <summary>
/// Playable characters with explicit ids; the server's characterId ints are cast to it.
/// </summary>
public enum CharacterId
{
    NONE = 0,
    DESMOND = 1,
    LIZ = 2,
    KAPU = 3,
    PAGO = 4
}
