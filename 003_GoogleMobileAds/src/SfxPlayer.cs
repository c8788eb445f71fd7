/// <summary>
/// Plays the short sound effects; the last one played is kept.
/// </summary>
public class SfxPlayer
{
    public SfxIds lastPlayed { get; private set; }

    public void Play(SfxIds sfxId)
    {
        lastPlayed = sfxId;
    }
}
