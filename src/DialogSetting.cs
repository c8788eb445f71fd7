using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// What a dialog shows: a title, a subtitle, an object, an icon, a cancel button and its buttons.
/// Texts may be translation keys.
/// </summary>
public class DialogSetting
{
    public class ButtonSetting
    {
        public string text;
        public Action action;
        public bool dismissDialog = true;
        public string buttonSprite = "GrowButton_Yellow";
        public string buttonHoverSprite = "GrowButton_YellowHover";
        public Color textColor = Color.white;

        public ButtonSetting(string text, Action action, bool dismissDialog)
        {
            this.text = text;
            this.action = action;
            this.dismissDialog = dismissDialog;
        }

        public ButtonSetting(string text, Action action, string buttonSprite, string buttonHoverSprite)
        {
            this.text = text;
            this.action = action;
            this.buttonSprite = buttonSprite;
            this.buttonHoverSprite = buttonHoverSprite;
        }

        public ButtonSetting(string text, Action action, string buttonSprite, string buttonHoverSprite, Color textColor, bool dismissDialog)
            : this(text, action, buttonSprite, buttonHoverSprite)
        {
            this.textColor = textColor;
            this.dismissDialog = dismissDialog;
        }
    }

    public string title = string.Empty;
    public string subTitle = string.Empty;
    public GameObject dialogObject;
    public string dialogIcon;
    public float dialogIconScale = 1f;
    public bool hasCancelButton;
    public Action onCancel;
    public readonly List<ButtonSetting> buttons = new List<ButtonSetting>();
    public readonly List<Action<Button>> buttonTapDepatchActions = new List<Action<Button>>();

    public void SetTitle(string title)
    {
        this.title = title;
    }

    public void SetSubTitle(string subTitle)
    {
        this.subTitle = subTitle;
    }

    /// <summary>
    /// The replacements are "@name", value pairs put into the translated text.
    /// </summary>
    public void SetSubTitle(string subTitle, string[] replacements)
    {
        this.subTitle = Translate.T(subTitle, replacements);
    }

    public void SetObject(GameObject dialogObject)
    {
        this.dialogObject = dialogObject;
    }

    public void SetObject(UIComponent dialogComponent)
    {
        dialogObject = dialogComponent.gameObject;
    }

    public void SetDialogIcon(string spriteName)
    {
        SetDialogIcon(spriteName, 1f);
    }

    public void SetDialogIcon(string spriteName, float scale)
    {
        dialogIcon = spriteName;
        dialogIconScale = scale;
    }

    public void SetCancelButton(Action onCancel = null)
    {
        hasCancelButton = true;
        this.onCancel = onCancel;
    }

    public void AddButton(string text, Action action = null, bool dismissDialog = true)
    {
        AddButton(new ButtonSetting(text, action, dismissDialog));
    }

    public void AddButton(ButtonSetting buttonSetting)
    {
        buttons.Add(buttonSetting);
    }

    /// <summary>
    /// The action is given every tap on a button inside the dialog that is not one of its own
    /// buttons, such as the buttons of its object.
    /// </summary>
    public void AddButtonTapDepatchAction(Action<Button> onButtonTap)
    {
        buttonTapDepatchActions.Add(onButtonTap);
    }
}
