/// <summary>
/// Declares one value, GAMELOADING, which is zero and so the default.
/// </summary>
public enum GameTipsType
{
    GAMELOADING
}
