/// <summary>
/// Holds translation keys for loading-screen tips and picks one at random, translated.
/// </summary>
[System.Serializable]
public class GameTips
{
    public string[] gameloadingTips;



    /// <summary>
    /// A new System.Random is made on each call; the index falls in 0 to Length minus 1, so the
    /// tips array must not be empty.
    /// </summary>
    public static string GetRandomTips(GameTipsType gameTipsType)
    {
        string translationKey =  string.Empty;
        System.Random rnd = new System.Random();
        switch (gameTipsType)
        {
            case GameTipsType.GAMELOADING:
                translationKey = RSProductionData.Get().gameTips.gameloadingTips[rnd.Next(RSProductionData.Get().gameTips.gameloadingTips.Length)];
                break;
        }
        return Translate.T(translationKey);
    }
}
