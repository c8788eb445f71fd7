/*
 * Signs in with a uid and secret, plus an optional account name and password. On a reply it stores
 * the uid and session in PPs.userData. It then rebuilds the runtime user, its friend requests, the
 * ad list and the racing ads URL, and finally calls onSuccess. Each known error code has its own
 * callback, and any other code falls through to APIBase.
 */
namespace API.User
{
    using System;
    using System.Collections.Generic;
    using MiniJSON;
    using ApiJson;

    /// <summary>
    /// Signs the account in. On success the session is kept in PPs, the player, its friend requests
    /// and the ad pictures are kept in the runtime data, and onSuccess is told whether the account
    /// has picked its character yet. An account name and password, when given, must match the
    /// account's, or are taken as its own when it has none.
    /// </summary>
    public class Login : APIBase
    {
        /// <summary>
        /// Kept from the constructor because the session is stored against the uid that was sent,
        /// not one read from the reply.
        /// </summary>
        int uid;
        Action<bool> onSuccess;
        Action onUidSecretFail;
        Action<string> onBanned;
        Action<string> onMaintenance;
        Action<string> onVersionExpired;
        Action<string> onAccountFail;

        public Login(int uid, string secret, string accName, string accPwd, Action<bool> onSuccess, Action onUidSecretFail, Action<string> onBanned, Action<string> onMaintenance, Action<string> onVersionExpired, Action<string> onAccountFail)
        {
            this.uid = uid;
            this.onSuccess = onSuccess;
            this.onUidSecretFail = onUidSecretFail;
            this.onBanned = onBanned;
            this.onMaintenance = onMaintenance;
            this.onVersionExpired = onVersionExpired;
            this.onAccountFail = onAccountFail;

            AddParam("uid", uid);
            AddParam("secret", secret);
            AddParam("accName", accName);
            AddParam("accPwd", accPwd);
        }

        protected override string GetApiPath()
        {
            return "/user/login";
        }

        protected override void OnAPICallback(string apiResult)
        {
            Dictionary<string, object> dataJson = Json.Deserialize(apiResult) as Dictionary<string, object>;

            // The uid and session are written before the runtime data, so both are already set
            // when the runtime user is updated.
            PPs.userData.currentUid = uid;
            PPs.userData.currentSession = JsonObject.GetString(dataJson, "session");

            // "user" is read by direct indexing, unlike the other fields, so the reply must
            // contain that key. Friend requests are read from inside the user object, not from the
            // top level.
            Game.runtimeData.UpdateUser(new GameApi.User(dataJson["user"] as Dictionary<string, object>));
            Game.runtimeData.UpdateFriendRequests(JsonObject.GetList(dataJson["user"] as Dictionary<string, object>, "friendRequests"));
            // A fresh list replaces the old one, so ads from an earlier login never remain.
            Game.runtimeData.adHocs = new List<AdHoc>();
            foreach (Dictionary<string, object> adHoc in JsonObject.GetList(dataJson, "adHocs"))
            {
                Game.runtimeData.adHocs.Add(new AdHoc(JsonObject.GetString(adHoc, "imageUrl"), JsonObject.GetString(adHoc, "linkUrl")));
            }
            Game.runtimeData.racingAdsUrl = JsonObject.GetString(dataJson, "racingAdsUrl");

            // isAccountSetup tells the caller whether the account has picked its character.
            onSuccess(JsonObject.GetBool(dataJson, "isAccountSetup"));
        }

        protected override void OnAPICallbackException(int errorCode, string message, object errorObject)
        {
            // Banned, maintenance, version-expired and account failures pass their error object to
            // the handler as a string. A uid/secret failure passes nothing.
            switch (errorCode)
            {
                case UID_SECRET_FAIL:
                    onUidSecretFail();
                    break;
                case BANNED:
                    onBanned((string)errorObject);
                    break;
                case MAINTENANCE:
                    onMaintenance((string)errorObject);
                    break;
                case VERSION_EXPIRED:
                    onVersionExpired((string)errorObject);
                    break;
                case ACCOUNT_FAIL:
                    onAccountFail((string)errorObject);
                    break;
                default:
                    base.OnAPICallbackException(errorCode, message, errorObject);
                    break;
            }
        }
    }
}
