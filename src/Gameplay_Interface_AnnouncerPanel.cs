using System.Collections.Generic;
using UnityEngine;
using Data;

/// <summary>
/// The hit feed: a row for each fired item, found by its guid, with the racers that it reached.
/// The newest row is on top and three show; older rows, and rows not updated for three seconds,
/// fade out.
/// </summary>
public class Gameplay_Interface_AnnouncerPanel : UIComponent
{
    const float SHOW_SECONDS = 3f;

    readonly List<Gameplay_Interface_AnnouncerObject> rows = new List<Gameplay_Interface_AnnouncerObject>();
    int eventCounter;

    public static Gameplay_Interface_AnnouncerPanel Create(Gameplay_Interface gameplayInterface)
    {
        var panel = UIComponentPool.Load<Gameplay_Interface_AnnouncerPanel>(PrefabID.Gameplay_Interface_AnnouncerPanel_Prefab, gameplayInterface.mainJoint_T);
        panel.localX = 40;
        panel.localY = -160;
        return panel;
    }

    public void AddEvent(PlayerItemData playerItemData, Player defenser)
    {
        eventCounter++;
        var row = rows.Find(r => r.guid == playerItemData.guid);
        if (row == null)
        {
            row = UIComponentPool.Load<Gameplay_Interface_AnnouncerObject>(PrefabID.Gameplay_Interface_AnnouncerObject_Prefab, transform);
            row.Setup(playerItemData, eventCounter);
            rows.Add(row);
        }
        row.AddTarget(defenser, eventCounter);
        Arrange();
    }

    void Arrange()
    {
        rows.Sort((a, b) => b.eventCounter.CompareTo(a.eventCounter));
        for (int i = rows.Count - 1; i >= 0; i--)
        {
            rows[i].SetToPosition(i);
            if (i >= 3)
            {
                FadeOut(rows[i]);
            }
        }
    }

    /// <summary>
    /// The fourth position has no alpha: the row fades there, then goes.
    /// </summary>
    void FadeOut(Gameplay_Interface_AnnouncerObject row)
    {
        row.SetToPosition(3);
        rows.Remove(row);
        Common.RunDelayAction(() => DestroyObject(row.gameObject), 0.3f);
    }

    void FixedUpdate()
    {
        List<Gameplay_Interface_AnnouncerObject> expired = rows.FindAll(r => r.lastUpdateTime.GetSecondFromNow() > SHOW_SECONDS);
        if (expired.Count > 0)
        {
            expired.ForEach(FadeOut);
            Arrange();
        }
    }
}
