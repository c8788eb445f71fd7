/*
 * Shows a mini map of the race. Create centres a 600-wide panel in the HUD and makes one locator
 * per player in the match. Each Refresh moves every locator along the panel in proportion to its
 * player's distance down the track.
 */
using System.Collections.Generic;
using UnityEngine;
using Data;

/// <summary>
/// The track from start to finish across the HUD's top, with a locator for each racer as far along
/// as that racer is.
/// </summary>
public class Gameplay_Interface_MiniMapPanel : UIComponent
{
    const float WIDTH = 600;

    /// <summary>
    /// Keyed by Player, so only players present when Create ran have a locator.
    /// </summary>
    readonly Dictionary<Player, Gameplay_Interface_MiniMapPlayerLocator> locators = new Dictionary<Player, Gameplay_Interface_MiniMapPlayerLocator>();

    public static Gameplay_Interface_MiniMapPanel Create(Gameplay_Interface gameplayInterface)
    {
        var panel = UIComponentPool.Load<Gameplay_Interface_MiniMapPanel>(PrefabID.Gameplay_Interface_MiniMapPanel_Prefab, gameplayInterface.mainJoint_T);
        // For a 1280-wide canvas, (1280 - 600) / 2 = 340.
        panel.localX = (gameplayInterface.canvasWidth - WIDTH) / 2;
        panel.localY = -40;
        foreach (Player player in gameplayInterface.match.players)
        {
            var locator = UIComponentPool.Load<Gameplay_Interface_MiniMapPlayerLocator>(PrefabID.Gameplay_Interface_MiniMapPlayerLocator_Prefab, panel.transform);
            locator.Setup(player);
            panel.locators.Add(player, locator);
        }
        return panel;
    }

    public void Refresh()
    {
        foreach (KeyValuePair<Player, Gameplay_Interface_MiniMapPlayerLocator> pair in locators)
        {
            // A player at 250 on a 1000-long track gets x 150. Clamping keeps a locator between 0
            // and 600 even past the finish.
            pair.Value.localX = WIDTH * Mathf.Clamp01(pair.Key.playerControl.physicsControl.localX / Game.Config.trackLength);
            pair.Value.UpdatePosition(pair.Key);
        }
    }

    public void AddEvent(Player player, MiniMapEvent miniMapEvent)
    {
        // Throws KeyNotFoundException for a player that had no locator when Create ran.
        locators[player].OnEventUpdate(miniMapEvent);
    }
}
