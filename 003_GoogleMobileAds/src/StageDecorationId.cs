public enum StageDecorationId
{
}
