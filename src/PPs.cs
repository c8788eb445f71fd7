/*
 * Every property of BaseData and UserData reads or writes PlayerPrefs directly under a
 * "PPs."-prefixed key. The nested classes therefore hold no state, and the single shared instance
 * of each is only a typed view of the stored keys. The setters never call PlayerPrefs.Save;
 * CleanAll is the only place that does.
 */
using UnityEngine;

/// <summary>
/// The player's stored settings and account, kept in PlayerPrefs.
/// </summary>
public static class PPs
{
    public class BaseData
    {
        public bool playerSetting_IsAudioOn
        {
            // A missing key reads as 1, so audio starts on. Any stored value other than 1 reads as
            // off.
            get { return PlayerPrefs.GetInt("PPs.playerSetting_IsAudioOn", 1) == 1; }
            set { PlayerPrefs.SetInt("PPs.playerSetting_IsAudioOn", value ? 1 : 0); }
        }

        public LanguageId playerSetting_Language
        {
            // The stored int is cast without a check, so a number that is not a LanguageId member
            // comes back as that number.
            get { return (LanguageId)PlayerPrefs.GetInt("PPs.playerSetting_Language", (int)LanguageId.EN); }
            set { PlayerPrefs.SetInt("PPs.playerSetting_Language", (int)value); }
        }

        /// <summary>
        /// The language as the web pages name it.
        /// </summary>
        public string playerSetting_LanguageKey
        {
            // Only ZHTW gives "zh"; EN and every other language give "en".
            get { return playerSetting_Language == LanguageId.ZHTW ? "zh" : "en"; }
        }
    }

    /// <summary>
    /// The saved account (uid, secret, account name and password) and the signed-in session.
    /// </summary>
    public class UserData
    {
        public int uid
        {
            get { return PlayerPrefs.GetInt("PPs.uid"); }
            set { PlayerPrefs.SetInt("PPs.uid", value); }
        }

        public string secret
        {
            get { return PlayerPrefs.GetString("PPs.secret"); }
            set { PlayerPrefs.SetString("PPs.secret", value); }
        }

        public string accName
        {
            get { return PlayerPrefs.GetString("PPs.accName"); }
            set { PlayerPrefs.SetString("PPs.accName", value); }
        }

        public string accPwd
        {
            get { return PlayerPrefs.GetString("PPs.accPwd"); }
            set { PlayerPrefs.SetString("PPs.accPwd", value); }
        }

        public int currentUid
        {
            get { return PlayerPrefs.GetInt("PPs.currentUid"); }
            set { PlayerPrefs.SetInt("PPs.currentUid", value); }
        }

        public string currentSession
        {
            get { return PlayerPrefs.GetString("PPs.currentSession"); }
            set { PlayerPrefs.SetString("PPs.currentSession", value); }
        }
    }

    static readonly BaseData _baseData = new BaseData();
    static readonly UserData _userData = new UserData();

    public static BaseData baseData
    {
        get { return _baseData; }
    }

    public static UserData userData
    {
        get { return _userData; }
    }

    public static void CleanAll()
    {
        // DeleteAll clears every key the game has stored, not only the "PPs." ones. Save then
        // writes the wipe to disk at once.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }
}
