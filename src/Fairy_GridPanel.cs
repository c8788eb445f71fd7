using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every fairy of the data asset, in rows of four; a tap on one selects it. The fairies that the
/// player doesn't hold are grey.
/// </summary>
public class Fairy_GridPanel : UIComponent
{
    const int COLUMNS = 4;
    const float CELL_SIZE = 110;

    readonly List<FairyIcon> icons = new List<FairyIcon>();
    Action<int> onSelected;

    public void Setup(Action<int> onSelected)
    {
        this.onSelected = onSelected;
        foreach (FairyPreset preset in RSProductionData.Get().fairyPresets)
        {
            FairyIcon icon = FairyIcon.Create(transform);
            icon.name = "FairyIcon_" + preset.fairyId;
            icon.localX = (icons.Count % COLUMNS + 0.5f) * CELL_SIZE;
            icon.localY = -(icons.Count / COLUMNS + 0.5f) * CELL_SIZE;
            icons.Add(icon);
            icon.Setup(new Data.Fairy(preset.fairyId));
        }
        Refresh();
    }

    public void Refresh()
    {
        foreach (FairyIcon icon in icons)
        {
            icon.Setup(icon.fairy, CELL_SIZE - 10, !new Data.UserFairy(Game.runtimeData.user, icon.fairy).isInStock);
        }
    }

    public float walkInOut
    {
        set { spritesAlpha = value; }
    }

    public override void OnButtonTap(Button button)
    {
        FairyIcon icon = icons.Find(i => i == button);
        if (icon != null)
        {
            onSelected(icon.fairy.fairyId);
        }
    }
}
