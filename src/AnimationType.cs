/// <summary>
/// Animation modes: NORMAL is 0 and IN_GAME is 1.
/// </summary>
public enum AnimationType
{
    NORMAL,
    IN_GAME
}
