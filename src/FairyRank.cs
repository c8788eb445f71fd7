/// <summary>
/// Fairy ranks; B is its only member, with value 0.
/// </summary>
public enum FairyRank
{
    B
}
