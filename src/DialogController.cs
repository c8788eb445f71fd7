using UnityEngine;

/// <summary>
/// Shows one dialog at a time: showing a dialog replaces the one on screen. Taps go to the dialog
/// on screen.
/// </summary>
public static class DialogController
{
    static Dialog currentDialog;

    public static bool isShowing
    {
        get { return currentDialog != null; }
    }

    public static Dialog current
    {
        get { return currentDialog; }
    }

    public static void Show(DialogSetting dialog)
    {
        DismissCurrent();
        currentDialog = Dialog.Create(dialog);
        BackgroundController.SetBrightness(true);
    }

    /// <summary>
    /// A player's profile: the name, the level and search key, and the avatar.
    /// </summary>
    public static void Show(Data.BaseUser user)
    {
        DialogSetting dialogSetting = new DialogSetting();
        dialogSetting.SetTitle(user.name);
        dialogSetting.SetSubTitle(Translate.T("keyword.level") + user.gameLevel.level + "   " + user.searchKeyObject.name);
        UserAvatar avatar = UserAvatar.Create(null, 1.5f);
        avatar.SetAvatar(user);
        dialogSetting.SetObject(avatar);
        dialogSetting.AddButton("@button.ok");
        Show(dialogSetting);
    }

    /// <summary>
    /// A dialog with no buttons, dismissed with DismissCurrent.
    /// </summary>
    public static void ShowLoading()
    {
        DialogSetting dialogSetting = new DialogSetting();
        dialogSetting.SetTitle("@dialog.loading.title");
        Show(dialogSetting);
    }

    public static void DismissCurrent()
    {
        if (currentDialog != null)
        {
            Object.Destroy(currentDialog.gameObject);
            currentDialog = null;
            BackgroundController.SetBrightness(false);
        }
    }

    public static void OnButtonEventListener(ButtonEventId buttonEventId, TouchEvent touchEvent, Button button)
    {
        if (currentDialog != null)
        {
            currentDialog.OnButtonEvent(button, buttonEventId, touchEvent);
        }
    }
}
