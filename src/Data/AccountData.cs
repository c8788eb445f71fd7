using System.Text.RegularExpressions;

namespace Data
{
    /// <summary>
    /// The account that this device signs in with, kept in PPs.
    /// </summary>
    public class AccountData
    {
        public int uid;
        public string secret;
        public string accName;
        public string accPwd;

        /// <summary>
        /// The account saved in PPs.
        /// </summary>
        public AccountData()
        {
            uid = PPs.userData.uid;
            secret = PPs.userData.secret;
            accName = PPs.userData.accName;
            accPwd = PPs.userData.accPwd;
        }

        /// <summary>
        /// An account that the server has just given, with no name yet.
        /// </summary>
        public AccountData(int uid, string secret)
        {
            this.uid = uid;
            this.secret = secret;
            accName = string.Empty;
            accPwd = string.Empty;
        }

        public bool haveLoginData
        {
            get { return uid > 0 && !string.IsNullOrEmpty(secret); }
        }

        public void SaveToPPs()
        {
            PPs.userData.uid = uid;
            PPs.userData.secret = secret;
            PPs.userData.accName = accName;
            PPs.userData.accPwd = accPwd;
        }

        public void ClearData()
        {
            uid = 0;
            secret = string.Empty;
            accName = string.Empty;
            accPwd = string.Empty;
        }

        /// <summary>
        /// A name is 4 to 16 letters, digits or underscores; a password is 4 to 16 characters with
        /// no spaces.
        /// </summary>
        public static bool isAccValid(string accName, string accPwd)
        {
            return accName != null && accPwd != null
                && Regex.IsMatch(accName, "^[A-Za-z0-9_]{4,16}$")
                && Regex.IsMatch(accPwd, "^\\S{4,16}$");
        }
    }
}
