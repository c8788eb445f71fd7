namespace Data
{
    /// <summary>
    /// Carries the events of a match between its players.
    /// </summary>
    public class GamePlayHandler
    {
    }
}
