public enum StageObstructId
{
}
