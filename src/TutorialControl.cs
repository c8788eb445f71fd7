using UnityEngine;

/// <summary>
/// Remembers how far the player has gone through the tutorial.
/// </summary>
public static class TutorialControl
{
    public static void SaveTutorialCheckPoint(TutorialCheckPoint checkPoint)
    {
        PlayerPrefs.SetInt("Tutorial.checkPoint", (int)checkPoint);
    }
}
