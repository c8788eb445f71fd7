using UnityEngine;

/// <summary>
/// Hands every button event to the activity. A tap counts only on the button that the touch went
/// down on.
/// </summary>
public class TouchManager : iMono
{
    static TouchManager _instance;
    Button downButton;

    public void Setup()
    {
        _instance = this;
    }

    public static void OnButtonEvent(Button button, ButtonEventId buttonEventId)
    {
        if (_instance == null)
        {
            return;
        }

        if (buttonEventId == ButtonEventId.DOWN)
        {
            _instance.downButton = button;
        }
        else if (buttonEventId == ButtonEventId.TAP && _instance.downButton != button)
        {
            return;
        }

        Game.GetActivity().OnButtonEventListener(buttonEventId, new TouchEvent(), button);
    }
}
