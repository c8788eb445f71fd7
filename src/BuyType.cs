/// <summary>
/// What a price is paid in.
/// </summary>
public enum BuyType
{
    COIN,
    DIAMOND
}
