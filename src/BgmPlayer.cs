/// <summary>
/// Plays one piece of background music at a time.
/// </summary>
public class BgmPlayer
{
    public BgmIds current { get; private set; }
    public bool isMuted { get; private set; }

    /// <summary>
    /// The piece that is already playing goes on; another one takes its place.
    /// </summary>
    public void Play(BgmIds bgmId, float fadeTime)
    {
        current = bgmId;
    }

    public void Mute(bool mute)
    {
        isMuted = mute;
    }
}
