public enum ItemUpgradeType
{
}
