/// <summary>
/// Takes the button events of the panel that buys coins and diamonds. That panel belongs to a part
/// of the game that is not here, so no event finds it open.
/// </summary>
public static class BuyAssetController
{
    public static void OnButtonEventListener(ButtonEventId buttonEventId, TouchEvent touchEvent, Button button)
    {
    }
}
