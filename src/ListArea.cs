using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A list of rows inside a canvas, laid out one after another in the setting's direction from its
/// top left, inside the padding. Rows are made from the setting's prefab and kept for the next
/// Build. A tap on a row reports it; a second tap on the same row soon after reports a double tap.
/// </summary>
public class ListArea : UIComponent
{
    public class Setting
    {
        public Direction direction;
        public Vector2 canvasSize;
        /// <summary>None when null.</summary>
        public UIComponent scrollBar;
        public RectOffset padding = new RectOffset(0, 0, 0, 0);
        public PrefabID itemPrefabId;
        /// <summary>(index, data, row)</summary>
        public Action<int, ListAreaItemData, ListAreaItemObject> onListItemTapped;
        public Action<int, ListAreaItemData, ListAreaItemObject> onListItemDoubleTapped;
    }

    const float DOUBLE_TAP_TIME = 0.4f;

    // Cover what runs past the canvas at its start and its end.
    public tk2dSlicedSprite topMask;
    public tk2dSlicedSprite bottomMask;

    Setting setting;
    List<ListAreaItemObject> listObjects = new List<ListAreaItemObject>();
    ListAreaItemObject lastTapped;
    float lastTapTime;

    public static ListArea Create(Setting setting, Transform parent)
    {
        ListArea listArea = PrefabLoader.Load<ListArea>(PrefabID.ListArea_Prefab, parent);
        listArea.setting = setting;

        bool vertical = setting.direction == Direction.VERTICAL;
        listArea.topMask.dimensions = vertical ? new Vector2(setting.canvasSize.x, 0) : new Vector2(0, setting.canvasSize.y);
        listArea.bottomMask.dimensions = listArea.topMask.dimensions;
        listArea.bottomMask.transform.localPosition = vertical ? new Vector3(0, -setting.canvasSize.y, 0) : new Vector3(setting.canvasSize.x, 0, 0);
        return listArea;
    }

    public void Build(ListAreaItemData[] datas)
    {
        while (listObjects.Count > datas.Length)
        {
            Destroy(listObjects[listObjects.Count - 1].gameObject);
            listObjects.RemoveAt(listObjects.Count - 1);
        }

        float offset = 0;
        for (int i = 0; i < datas.Length; i++)
        {
            if (i == listObjects.Count)
            {
                listObjects.Add(PrefabLoader.Load<ListAreaItemObject>(setting.itemPrefabId, transform));
            }
            ListAreaItemObject listObject = listObjects[i];
            listObject.listData = datas[i];
            if (setting.direction == Direction.VERTICAL)
            {
                listObject.transform.localPosition = new Vector3(setting.padding.left, -setting.padding.top - offset, 0);
                offset += datas[i].GetHeight();
            }
            else
            {
                listObject.transform.localPosition = new Vector3(setting.padding.left + offset, -setting.padding.top, 0);
                offset += datas[i].GetWidth();
            }
            listObject.Reset();
        }
        lastTapped = null;
    }

    public List<ListAreaItemObject> GetCurrentListObjects()
    {
        return new List<ListAreaItemObject>(listObjects);
    }

    /// <summary>
    /// Every event goes to the rows, for the buttons inside them; a tap on a row itself is reported.
    /// </summary>
    public override void OnButtonEvent(Button button, ButtonEventId buttonEventId, TouchEvent touchEvent)
    {
        foreach (ListAreaItemObject listObject in GetCurrentListObjects())
        {
            listObject.OnButtonEvent(button, buttonEventId, touchEvent);
        }

        int index = listObjects.IndexOf(button as ListAreaItemObject);
        if (buttonEventId != ButtonEventId.TAP || index < 0)
        {
            return;
        }

        ListAreaItemObject tapped = listObjects[index];
        if (tapped == lastTapped && Time.time - lastTapTime <= DOUBLE_TAP_TIME)
        {
            lastTapped = null;
            if (setting.onListItemDoubleTapped != null) setting.onListItemDoubleTapped(index, tapped.listData, tapped);
        }
        else
        {
            lastTapped = tapped;
            lastTapTime = Time.time;
            if (setting.onListItemTapped != null) setting.onListItemTapped(index, tapped.listData, tapped);
        }
    }
}
