using UnityEngine;

/// <summary>
/// The account name and password fields of the account dialog. A tap on a field opens the
/// on-screen keyboard, and what is typed there fills the field; the password shows as stars.
/// </summary>
public class Register_Account_Panel : UIComponent
{
    public Button accNameButton;
    public Button accPwdButton;
    Label accNameLabel;
    Label accPwdLabel;

    TouchScreenKeyboard keyboard;
    Button editingButton;

    public string accName { get; private set; }
    public string accPwd { get; private set; }

    public void Setup()
    {
        accName = string.Empty;
        accPwd = string.Empty;
        accNameButton.localY = 40;
        accPwdButton.localY = -40;
        accNameLabel = AddLabel(accNameButton.transform);
        accPwdLabel = AddLabel(accPwdButton.transform);
        Refresh();
    }

    public override void OnButtonTap(Button button)
    {
        if (button == accNameButton || button == accPwdButton)
        {
            editingButton = button;
            keyboard = TouchScreenKeyboard.Open(button == accNameButton ? accName : accPwd, TouchScreenKeyboardType.Default, false, false, button == accPwdButton);
        }
    }

    void Update()
    {
        if (keyboard == null || !keyboard.done)
        {
            return;
        }

        if (editingButton == accNameButton) accName = keyboard.text;
        else accPwd = keyboard.text;
        keyboard = null;
        Refresh();
    }

    void Refresh()
    {
        accNameLabel.SetText(accName.Length > 0 ? accName : "@ui.account.name").SetSize(7).SetColor(new Color(0.2f, 0.2f, 0.2f)).Commit();
        accPwdLabel.SetText(accPwd.Length > 0 ? new string('*', accPwd.Length) : "@ui.account.password").SetSize(7).SetColor(new Color(0.2f, 0.2f, 0.2f)).Commit();
    }
}
