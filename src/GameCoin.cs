/// <summary>
/// An amount of coins, as the game shows it.
/// </summary>
public class GameCoin
{
    readonly int coin;

    public GameCoin(int coin)
    {
        this.coin = coin;
    }

    public string coinString
    {
        get { return Common.NumberText(coin); }
    }
}
