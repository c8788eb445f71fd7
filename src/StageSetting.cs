/// <summary>
/// A class whose only member is the empty nested enum GameModeIds.
/// </summary>
public class StageSetting
{
    public enum GameModeIds
    {
    }
}
