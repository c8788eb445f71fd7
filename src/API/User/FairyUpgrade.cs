namespace API.User
{
    using System;
    using System.Collections.Generic;
    using MiniJSON;
    using ApiJson;

    /// <summary>
    /// Raises a fairy one level: the server takes the copies and the coins and sends the new level
    /// to onSuccess. It refuses a fairy that can't go up (not held, or at the top level), too few
    /// copies or coins, and a player level that is too low.
    /// </summary>
    public class FairyUpgrade : APIBase
    {
        Action<int> onSuccess;
        Action onInvalidLvUp;
        Action onInsufficient;
        Action onUserLvInsufficient;

        public FairyUpgrade(int fairyId, Action<int> onSuccess, Action onInvalidLvUp, Action onInsufficient, Action onUserLvInsufficient)
        {
            this.onSuccess = onSuccess;
            this.onInvalidLvUp = onInvalidLvUp;
            this.onInsufficient = onInsufficient;
            this.onUserLvInsufficient = onUserLvInsufficient;
            AddParam("fairyId", fairyId);
        }

        protected override string GetApiPath()
        {
            return "/user/fairy/upgrade";
        }

        protected override void OnAPICallback(string apiResult)
        {
            Dictionary<string, object> dataJson = Json.Deserialize(apiResult) as Dictionary<string, object>;
            Game.runtimeData.UpdateUser(new GameApi.User(dataJson["user"] as Dictionary<string, object>));
            onSuccess(JsonObject.GetInt(dataJson, "level"));
        }

        protected override void OnAPICallbackException(int errorCode, string message, object errorObject)
        {
            switch (errorCode)
            {
                case INVALID:
                    onInvalidLvUp();
                    break;
                case INSUFFICIENT:
                    onInsufficient();
                    break;
                case USER_LV_INSUFFICIENT:
                    onUserLvInsufficient();
                    break;
                default:
                    base.OnAPICallbackException(errorCode, message, errorObject);
                    break;
            }
        }
    }
}
