public static class AudioManager
{
    static readonly BgmPlayer _bgm = new BgmPlayer();
    static readonly SfxPlayer _sfx = new SfxPlayer();

    public static BgmPlayer bgm
    {
        get { return _bgm; }
    }

    public static SfxPlayer sfx
    {
        get { return _sfx; }
    }

    /// <summary>
    /// Mutes or unmutes the music by the player's audio setting.
    /// </summary>
    public static void UpdateBGMStats()
    {
        bgm.Mute(!PPs.baseData.playerSetting_IsAudioOn);
    }
}
