/// <summary>
/// An enum declaring no members, so only its default zero exists.
/// </summary>
public enum GamePlayZoomType
{
}
