using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// The player's items in a list along the bottom, and the picked one in the item panel, where it
/// is powered up and reforged through the server. A back button returns to HOME.
/// </summary>
public class Item_View : View
{
    public Item_InfoPanel infoPanel;
    private ListArea listArea;
    private GrowButton backButton;
    private int selectedItemId;

    protected override ViewIndex _GetViewIndex()
    {
        return ViewIndex.ITEM;
    }

    public override void OnPreLoading(Action onComplete)
    {
        BackgroundController.LoadBackbround(BackgroundId.MAIN_THEME_BRIGHT);

        // The panel lays itself out from the canvas' top left corner.
        infoPanel.transform.localPosition = new Vector3(-canvasWidth / 2f, canvasHeight / 2f, 0);
        NestPanelJoints();
        infoPanel.Setup(OnPowerUp, OnReforge, OnSwitchReforge);

        listArea = ListArea.Create(new ListArea.Setting()
        {
            direction = Direction.HORIZONTAL,
            canvasSize = new Vector2(canvasWidth - 60, 180),
            itemPrefabId = PrefabID.Item_ListObject_Prefab,
            onListItemTapped = (index, data, listObject) =>
            {
                selectedItemId = ((Item_ListData)data).itemData.itemId;
                Refresh();
            },
        }, transform);
        listArea.transform.localPosition = new Vector3(-canvasWidth / 2f + 30, -canvasHeight / 2f + 200, 0);

        backButton = GrowButton.Create(transform);
        backButton.SetText("@ui.item.back", Color.white, 8).SetBackgroundSprite("GrowButton_Yellow", "GrowButton_YellowHover").SetSize(160, 60).Commit();
        backButton.localX = canvasWidth / 2f - 110;
        backButton.localY = -canvasHeight / 2f + 60;

        selectedItemId = Game.runtimeData.user.itemDataDict.Keys.First();
        Refresh();

        base.OnPreLoading(onComplete);
    }

    /// <summary>
    /// The nesting that the panel's prefab gives its joints, so that hiding a joint hides what it
    /// holds.
    /// </summary>
    void NestPanelJoints()
    {
        Item_InfoPanel_Main main = infoPanel.mainPanel;
        main.upgradePanel.transform.parent = main.upgrade_availableJoint_T;
        main.upgrade_maxedLabelJoint_T.parent = main.upgrade_maxJoint_T;
        main.upgraded_LevelLabelJoint_T.parent = main.upgraded_ContentJoint_T;
        main.upgraded_upgradeLabelJoint_T.parent = main.upgraded_ContentJoint_T;

        Item_InfoPanel_Reforge_Unlock unlock = infoPanel.reforgePanel.unlockPanel;
        unlock.unlockAvailableJoint_T.parent = unlock.mainJoint_T;
        unlock.reforgeDescription_Joint_T.parent = unlock.mainJoint_T;
        unlock.panelSprite.transform.parent = unlock.mainJoint_T;
        unlock.reforgeButtonJoint_T.parent = unlock.unlockAvailableJoint_T;
        unlock.price_Joint_T.parent = unlock.unlockAvailableJoint_T;
    }

    /// <summary>
    /// Shows the items as the runtime data has them now.
    /// </summary>
    void Refresh()
    {
        listArea.Build(Game.runtimeData.user.itemDataDict.Values.Select(itemData => new Item_ListData() { itemData = itemData }).ToArray());
        infoPanel.Refresh(Game.runtimeData.user.itemDataDict[selectedItemId]);
    }

    void OnPowerUp(Data.ItemData itemData)
    {
        new API.User.ItemPowerUp(itemData.itemId, Refresh, ShowInsufficient).Request();
    }

    void OnReforge(Data.ItemData itemData, int reforgeId)
    {
        new API.User.ItemReforge(itemData.itemId, reforgeId, Refresh, ShowInsufficient).Request();
    }

    /// <summary>
    /// Every reforge button reports here; only an unlocked reforge, or none, becomes the item's.
    /// </summary>
    void OnSwitchReforge(Data.ItemData itemData, int reforgeId)
    {
        if (reforgeId != itemData.reforge && (reforgeId == 0 || itemData.IsReforgeUnlocked(reforgeId)))
        {
            new API.User.ItemSwitchReforge(itemData.itemId, reforgeId, Refresh).Request();
        }
    }

    void ShowInsufficient()
    {
        DialogSetting dialogSetting = new DialogSetting();
        dialogSetting.SetTitle("@dialog.item.insufficient.title");
        dialogSetting.SetSubTitle("@dialog.item.insufficient.description");
        dialogSetting.AddButton("@button.ok");
        DialogController.Show(dialogSetting);
    }

    public override void OnWalkInOut(float offset)
    {
        infoPanel.OnWalkInOut(offset);
    }

    public override void OnButtonEvent(Button button, ButtonEventId buttonEventId, TouchEvent touchEvent)
    {
        listArea.OnButtonEvent(button, buttonEventId, touchEvent);
        base.OnButtonEvent(button, buttonEventId, touchEvent);
    }

    public override void OnButtonTap(Button button)
    {
        if (button == backButton)
        {
            ViewController.SwitchView(ViewIndex.HOME);
        }
        else
        {
            infoPanel.OnButtonTap(button);
        }
    }
}
