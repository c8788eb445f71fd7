/*
 * A two-button login panel with a Facebook button and a normal button. Awake writes fixed labels
 * on both buttons and hides the panel. Show turns both buttons edge-on at -90° about the y axis
 * and makes them transparent. It then runs two tweens that rotate each button to face front while
 * fading it in: 0.5 seconds for Facebook and 0.7 seconds for normal. Dismiss runs the reverse, 0.5
 * seconds for Facebook and 0.3 seconds for normal.
 */
using UnityEngine;
using Facebook.Unity;

public class Landing_LoginPanel : UIComponent
{
    public tk2dSlicedSprite facebookLogin_Sprite;
    public tk2dSlicedSprite normalLogin_Sprite;
    public Button facebookLogin_Btn;
    public Button normalLogin_Btn;
    public Transform facebookTextContainer_T;
    public Transform normalTextContainer_T;

    private void Awake()
    {
        Label facebookText = AddLabel(facebookTextContainer_T);
        facebookText.SetText("Login With Facebook").SetTextAnchor(TextAnchor.MiddleCenter).SetSize(10f).SetColor(255, 255, 255, 255).Commit();
        Label normalText = AddLabel(normalTextContainer_T);
        normalText.SetText("Guest Login. No game data recovery").SetTextAnchor(TextAnchor.MiddleCenter).SetSize(7).SetColor(255, 255, 255, 255).Commit();
        // Stays hidden until Show activates it.
        SetActive(false);
    }

    public void Show(System.Action onComplete)
    {
        facebookLogin_Btn.localZ = 0;
        normalLogin_Btn.localZ = 0;
        // The easing is evaluated at offset 0 to get the starting angle, so both buttons are
        // edge-on before the panel becomes active.
        facebookLogin_Btn.transform.localEulerAngles = new Vector3(0, Easing.EaseOutBack(-90, 0, 0), 0);
        normalLogin_Btn.transform.localEulerAngles = new Vector3(0, Easing.EaseOutBack(-90, 0, 0), 0);
        facebookLogin_Sprite.color = new Color(
            facebookLogin_Sprite.color.r,
            facebookLogin_Sprite.color.g,
            facebookLogin_Sprite.color.b,
            0);
        normalLogin_Sprite.color = new Color(
            normalLogin_Sprite.color.r,
            normalLogin_Sprite.color.g,
            normalLogin_Sprite.color.b,
            0);
        // Activated only after the angles and alphas are reset, so the buttons never appear in
        // their final pose first.
        SetActive(true);

        Common.iTweenChange(this.gameObject, 0.5f,
            (float offset) =>
            {
                facebookLogin_Btn.transform.localScale = Vector3.one;
                facebookLogin_Btn.transform.localEulerAngles = new Vector3(0, Easing.EaseOutBack(-90, 0, offset), 0);
                facebookLogin_Sprite.color = new Color(
                    facebookLogin_Sprite.color.r,
                    facebookLogin_Sprite.color.g,
                    facebookLogin_Sprite.color.b,
                    offset);
            },
            () =>
            {

            }
        );

        Common.iTweenChange(this.gameObject, 0.7f,
            (float offset) =>
            {
                normalLogin_Btn.transform.localScale = Vector3.one;
                normalLogin_Btn.transform.localEulerAngles = new Vector3(0, Easing.EaseOutBack(-90, 0, offset), 0);
                normalLogin_Sprite.color = new Color(
                    normalLogin_Sprite.color.r,
                    normalLogin_Sprite.color.g,
                    normalLogin_Sprite.color.b,
                    offset);
            },
            () =>
            {
                // onComplete is attached to the longer 0.7-second tween, so both buttons have
                // finished when it runs.
                onComplete.Invoke();
            }
        );
    }

    public void Dismiss(System.Action onComplete)
    {
        Common.iTweenChange(this.gameObject, 0.5f,
            (float offset) =>
            {
                facebookLogin_Btn.transform.localEulerAngles = new Vector3(0, Easing.EaseInBack(0, -90, offset), 0);
                facebookLogin_Sprite.color = new Color(
                    facebookLogin_Sprite.color.r,
                    facebookLogin_Sprite.color.g,
                    facebookLogin_Sprite.color.b,
                    1f - offset);
            },
            () =>
            {
                // The 0.5-second Facebook tween outlasts the 0.3-second normal one, so hiding and
                // the callback come after both fades.
                this.SetActive(false);
                onComplete.Invoke();
            }
        );
        Common.iTweenChange(this.gameObject, 0.3f,
            (float offset) =>
            {
                normalLogin_Btn.transform.localEulerAngles = new Vector3(0, Easing.EaseInBack(0, -90, offset), 0);
                normalLogin_Sprite.color = new Color(
                    normalLogin_Sprite.color.r,
                    normalLogin_Sprite.color.g,
                    normalLogin_Sprite.color.b,
                    1f - offset);
            },
            () =>
            {

            }
        );

    }
}
