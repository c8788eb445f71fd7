/// <summary>
/// Two tutorial checkpoints; NONE is 0, so it is the default value.
/// </summary>
public enum TutorialCheckPoint
{
    NONE,
    START
}
