/// <summary>
/// What a racer is doing: running, in the first or second jump, falling, or knocked down or back
/// for a while.
/// </summary>
public class ActionManager
{
    public enum Type
    {
        RUNNING,
        JUMP,
        JUMP2,
        FREEFALL,
        KNOCK_DOWN,
        KNOCK_BACK
    }
}
