/// <summary>
/// What a touch on a button did: pressed it, lifted off it, or pressed and lifted on it (a tap).
/// </summary>
public enum ButtonEventId
{
    DOWN,
    UP,
    TAP
}
