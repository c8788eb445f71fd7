namespace Data
{
    /// <summary>
    /// Whether a player signed in with Facebook, and as whom.
    /// </summary>
    public class FacebookInfo
    {
        public bool isFacebookConnected;
        public string facebookUid = string.Empty;
    }
}
