namespace API
{
    using UnityEngine;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using MiniJSON;
    using ApiJson;

    /// <summary>
    /// A request to the game's server: its params are posted to apiServerAddress + its path, with
    /// the build version and the signed-in uid and session. The reply is
    /// {"code", "message", "data"}: code 0 hands the data's JSON to OnAPICallback, any other code
    /// goes to OnAPICallbackException with the data.
    /// </summary>
    public abstract class APIBase
    {
        public const int NETWORK_ERROR = -1;
        public const int MAINTENANCE = 100;
        public const int VERSION_EXPIRED = 101;
        public const int RETRY = 102;
        public const int FAIL = 103;
        public const int UID_SECRET_FAIL = 200;
        public const int BANNED = 201;
        public const int ACCOUNT_FAIL = 202;
        public const int WRONG_PASSWORD = 203;
        public const int ACCOUNT_NOT_FOUND = 204;
        public const int INVALID = 205;
        public const int INSUFFICIENT = 300;
        public const int USER_LV_INSUFFICIENT = 301;

        readonly Dictionary<string, string> parameters = new Dictionary<string, string>();

        protected void AddParam(string key, object value)
        {
            parameters[key] = value is bool ? ((bool)value ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        protected abstract string GetApiPath();

        protected abstract void OnAPICallback(string apiResult);

        /// <summary>
        /// The account of a reply that gives its uid and secret.
        /// </summary>
        protected static Data.AccountData GetAccountData(string apiResult)
        {
            Dictionary<string, object> dataJson = Json.Deserialize(apiResult) as Dictionary<string, object>;
            return new Data.AccountData(JsonObject.GetInt(dataJson, "uid"), JsonObject.GetString(dataJson, "secret"));
        }

        protected virtual void OnAPICallbackException(int errorCode, string message, object errorObject)
        {
            Debug.LogWarning(GetApiPath() + " failed: " + errorCode + " " + message);
        }

        /// <summary>
        /// With showLoading, the loading dialog stays up until the reply comes.
        /// </summary>
        public void Request(bool showLoading = true)
        {
            if (showLoading)
            {
                DialogController.ShowLoading();
            }
            Game.GetActivity().StartCoroutine(Send(showLoading));
        }

        IEnumerator Send(bool showLoading)
        {
            WWWForm form = new WWWForm();
            form.AddField("buildVersion", RSProductionData.Get().buildVersion);
            if (!parameters.ContainsKey("uid"))
            {
                form.AddField("uid", PPs.userData.currentUid);
                form.AddField("session", PPs.userData.currentSession);
            }
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                form.AddField(parameter.Key, parameter.Value);
            }

            WWW www = new WWW(RSProductionData.Get().apiServerAddress + GetApiPath(), form);
            yield return www;

            if (showLoading)
            {
                DialogController.DismissCurrent();
            }

            Dictionary<string, object> reply = string.IsNullOrEmpty(www.error) ? Json.Deserialize(www.text) as Dictionary<string, object> : null;
            if (reply == null)
            {
                OnAPICallbackException(NETWORK_ERROR, www.error, null);
            }
            else if (JsonObject.GetInt(reply, "code") == 0)
            {
                OnAPICallback(JsonObject.GetValueByKey(www.text, "data"));
            }
            else
            {
                OnAPICallbackException(JsonObject.GetInt(reply, "code"), JsonObject.GetString(reply, "message"), reply["data"]);
            }
        }
    }
}
