/// <summary>
/// The fairy that follows a racer.
/// </summary>
public class PlayerFaiyControl : iMono
{
    public void Hide(bool toHide)
    {
        SetActive(!toHide);
    }
}
