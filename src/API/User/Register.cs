namespace API.User
{
    using System;
    using System.Collections.Generic;
    using MiniJSON;
    using ApiJson;

    /// <summary>
    /// Records what a new account picked; the player that the server sends back is kept in the
    /// runtime data.
    /// </summary>
    public class Register : APIBase
    {
        Action onSuccess;

        public Register(Data.RegisterData registerData, Action onSuccess)
        {
            this.onSuccess = onSuccess;
            AddParam("characterId", (int)registerData.characterId);
        }

        protected override string GetApiPath()
        {
            return "/user/character";
        }

        protected override void OnAPICallback(string apiResult)
        {
            Dictionary<string, object> dataJson = Json.Deserialize(apiResult) as Dictionary<string, object>;
            Game.runtimeData.UpdateUser(new GameApi.User(dataJson["user"] as Dictionary<string, object>));
            onSuccess();
        }
    }
}
