namespace Data
{
    /// <summary>
    /// The player's level.
    /// </summary>
    public class GameLevel
    {
        public int level;

        public GameLevel(int level)
        {
            this.level = level;
        }
    }
}
