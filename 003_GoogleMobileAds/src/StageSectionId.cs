public enum StageSectionId
{
}
