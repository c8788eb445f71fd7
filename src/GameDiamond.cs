/// <summary>
/// An amount of diamonds, as the game shows it.
/// </summary>
public class GameDiamond
{
    readonly int diamond;

    public GameDiamond(int diamond)
    {
        this.diamond = diamond;
    }

    public string diamondString
    {
        get { return Common.NumberText(diamond); }
    }
}
