public enum FairyRank
{
    B
}
