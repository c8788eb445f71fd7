/// <summary>
/// What an item's levels raise.
/// </summary>
public enum ItemUpgradeType
{
    StunTime,
    Duration
}
