public enum GameTipsType
{
    GAMELOADING
}
