/// <summary>
/// An enum with no members; its values come only from casts or from default, which is 0.
/// </summary>
public enum StageDecorationId
{
}
