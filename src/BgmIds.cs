/// <summary>
/// Background music ids; NONE is 0 and SHOPPING is 1.
/// </summary>
public enum BgmIds
{
    NONE,
    SHOPPING
}
