/*
 * Builds a dialog from a DialogSetting and routes its taps. Create loads the prefab under the
 * dialog camera container and lays out the icon, labels, optional middle object, row of buttons
 * and cancel button around the centre of a fixed 760 by 520 box. OnButtonTap tells the cancel
 * button, a row button and any other child button apart. The setting is kept so that taps can find
 * their actions.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A dialog on screen, built from its setting: the icon above the title, the title and subtitle at
/// the top, the object in the middle, the buttons in a row at the bottom, and the cancel button in
/// the top right corner.
/// </summary>
public class Dialog : UIComponent
{
    const float WIDTH = 760f;
    const float HEIGHT = 520f;

    public tk2dSlicedSprite backgroundSprite;
    public tk2dSprite iconSprite;
    public Transform objectContainer_T;

    DialogSetting setting;
    GrowButton cancelButton;
    /// <summary>
    /// Kept in the same order as setting.buttons, so an index in this list picks the matching
    /// ButtonSetting.
    /// </summary>
    readonly List<GrowButton> buttons = new List<GrowButton>();

    public static Dialog Create(DialogSetting setting)
    {
        Dialog dialog = PrefabLoader.Load<Dialog>(PrefabID.Dialog_Prefab, Game.GetActivity().dialogCameraContainer_T);
        dialog.Setup(setting);
        return dialog;
    }

    void Setup(DialogSetting setting)
    {
        this.setting = setting;
        backgroundSprite.dimensions = new Vector2(WIDTH, HEIGHT);
        backgroundSprite.anchor = tk2dBaseSprite.Anchor.MiddleCenter;
        // A null icon hides the sprite, but the sprite, scale and position below are still set.
        iconSprite.gameObject.SetActive(setting.dialogIcon != null);
        iconSprite.SetSprite(setting.dialogIcon);
        iconSprite.scale = Vector3.one * setting.dialogIconScale;
        // The icon sits centred on the top edge, at y 260.
        iconSprite.transform.localPosition = new Vector3(0f, HEIGHT / 2f, 0f);

        Label titleLabel = AddLabel(transform);
        titleLabel.SetText(setting.title).SetSize(11).SetTextAnchor(TextAnchor.UpperCenter).Commit();
        titleLabel.localY = HEIGHT / 2f - 30f;
        Label subTitleLabel = AddLabel(transform);
        subTitleLabel.SetText(setting.subTitle).SetSize(7).SetColor(new Color(0.3f, 0.3f, 0.3f)).SetTextAnchor(TextAnchor.UpperCenter).Commit();
        subTitleLabel.localY = HEIGHT / 2f - 80f;

        if (setting.dialogObject != null)
        {
            // The middle object is moved into the container and placed at its origin, whatever
            // position it had before.
            setting.dialogObject.transform.parent = objectContainer_T;
            setting.dialogObject.transform.localPosition = Vector3.zero;
        }

        float buttonWidth = 240f;
        for (int i = 0; i < setting.buttons.Count; i++)
        {
            DialogSetting.ButtonSetting buttonSetting = setting.buttons[i];
            GrowButton button = GrowButton.Create(transform);
            button.SetText(buttonSetting.text, buttonSetting.textColor, 8)
                .SetBackgroundSprite(buttonSetting.buttonSprite, buttonSetting.buttonHoverSprite)
                .SetSize(buttonWidth, 80f)
                .SetAnchor(AnchorIds.BOTTOM_CENTER)
                .Commit();
            // Buttons are centred around x 0 with a 20 gap. With 3 buttons, (i - 1) * 260 gives
            // -260, 0 and 260. With 2 buttons the positions are -130 and 130.
            button.localX = (i - (setting.buttons.Count - 1) / 2f) * (buttonWidth + 20f);
            // Bottom-anchored buttons rest 30 above the bottom edge, at y -230.
            button.localY = -HEIGHT / 2f + 30f;
            buttons.Add(button);
        }

        if (setting.hasCancelButton)
        {
            cancelButton = GrowButton.Create(transform);
            cancelButton.name = "cancelButton";
            cancelButton.SetBackgroundSprite("UI_Icon_Close", "UI_Icon_Close").SetSize(80f, 80f).SetAnchor(AnchorIds.TOP_RIGHT).Commit();
            // The top-right anchor at (380, 260) puts the close icon exactly in the box's corner.
            cancelButton.localX = WIDTH / 2f;
            cancelButton.localY = HEIGHT / 2f;
        }
    }

    /// <summary>
    /// A dialog button that dismisses does so before its action runs, so the action may show the
    /// next dialog.
    /// </summary>
    public override void OnButtonTap(Button button)
    {
        if (button == cancelButton)
        {
            // The dialog is dismissed before onCancel runs.
            DialogController.DismissCurrent();
            if (setting.onCancel != null) setting.onCancel();
            return;
        }

        int index = buttons.IndexOf(button as GrowButton);
        if (index >= 0)
        {
            DialogSetting.ButtonSetting buttonSetting = setting.buttons[index];
            if (buttonSetting.dismissDialog) DialogController.DismissCurrent();
            if (buttonSetting.action != null) buttonSetting.action();
            return;
        }

        // Any other button inside the dialog, such as one in the middle object, is handed to every
        // action in buttonTapDepatchActions. A button outside the dialog is ignored.
        if (button.transform.IsChildOf(transform))
        {
            setting.buttonTapDepatchActions.ForEach(action => action(button));
        }
    }
}
