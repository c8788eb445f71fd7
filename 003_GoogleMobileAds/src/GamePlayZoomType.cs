public enum GamePlayZoomType
{
}
