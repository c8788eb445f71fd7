public enum StagePatternId
{
}
