public enum StageSpecialId
{
}
