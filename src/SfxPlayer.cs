/// <summary>
/// Plays the sound effects; the last one played is kept.
/// </summary>
public class SfxPlayer
{
    public SfxIds last { get; private set; }

    public void Play(SfxIds sfxId)
    {
        last = sfxId;
    }
}
