/*
 * Shows the user's race position as a label at the HUD's top left. Each Refresh reads the user's
 * rank from physics control and rebuilds the text only when the rank changes.
 */
using UnityEngine;

/// <summary>
/// The user's place in the race, at the HUD's top left.
/// </summary>
public class Gameplay_Interface_PositionPanel : UIComponent
{
    [HideInInspector]
    public Gameplay_Interface gameplayInterface;
    Label rankLabel;
    /// <summary>
    /// Starts at 0, so the first Refresh with any nonzero rank writes the text.
    /// </summary>
    int shownRank;

    public static Gameplay_Interface_PositionPanel Create(Gameplay_Interface gameplayInterface)
    {
        var panel = UIComponentPool.Load<Gameplay_Interface_PositionPanel>(PrefabID.Gameplay_Interface_PositionPanel_Prefab, gameplayInterface.mainJoint_T);
        panel.gameplayInterface = gameplayInterface;
        panel.rankLabel = panel.AddLabel(panel.transform);
        panel.localX = 100;
        panel.localY = -60;
        return panel;
    }

    public void Refresh()
    {
        int rank = gameplayInterface.myPlayerControl.physicsControl.rank;
        if (rank != shownRank)
        {
            shownRank = rank;
            // For rank 2 of 4 players this builds "@ui.gameplay.rank#@rank#2#@total#4#".
            rankLabel.SetText("@ui.gameplay.rank#@rank#" + rank + "#@total#" + gameplayInterface.match.players.Count + "#").SetSize(12).Commit();
        }
    }
}
