namespace API.User
{
    using System;
    using System.Collections.Generic;
    using MiniJSON;
    using ApiJson;

    /// <summary>
    /// Opens an egg (0 basic, 1 quality): the server takes the egg and gives a fairy, whose id
    /// goes to onSuccess. With no egg of that type left, onNoEgg runs.
    /// </summary>
    public class FairyDraw : APIBase
    {
        Action<int> onSuccess;
        Action onNoEgg;

        public FairyDraw(int eggTypeId, Action<int> onSuccess, Action onNoEgg)
        {
            this.onSuccess = onSuccess;
            this.onNoEgg = onNoEgg;
            AddParam("eggTypeId", eggTypeId);
        }

        protected override string GetApiPath()
        {
            return "/user/fairy/draw";
        }

        protected override void OnAPICallback(string apiResult)
        {
            Dictionary<string, object> dataJson = Json.Deserialize(apiResult) as Dictionary<string, object>;
            Game.runtimeData.UpdateUser(new GameApi.User(dataJson["user"] as Dictionary<string, object>));
            onSuccess(JsonObject.GetInt(dataJson, "fairyId"));
        }

        protected override void OnAPICallbackException(int errorCode, string message, object errorObject)
        {
            if (errorCode == INSUFFICIENT) onNoEgg();
            else base.OnAPICallbackException(errorCode, message, errorObject);
        }
    }
}
