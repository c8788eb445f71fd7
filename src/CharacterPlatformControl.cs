using Data;

/// <summary>
/// Holds the platform that shows the player's character, with the player's fairy, outside of
/// races. It is hidden until it is given a character.
/// </summary>
public class CharacterPlatformControl : iMono
{
    public CharacterPlatform characterPlatform { get; private set; }

    public void Setup()
    {
        characterPlatform = CharacterPlatform.Create(transform);
        characterPlatform.SetActive(false);
    }

    public void Setup(OutlookSet outlookSet)
    {
        characterPlatform.Setup(outlookSet);
        characterPlatform.SetupFairy(Game.runtimeData.user.currentFairyId);
        characterPlatform.SetActive(true);
    }
}
