namespace API.User
{
    using System;
    using System.Collections.Generic;
    using MiniJSON;
    using ApiJson;

    /// <summary>
    /// Buys a pack of eggs: one egg, or the pack of several. The server takes the price and adds
    /// the eggs; the player that it sends back is kept in the runtime data.
    /// </summary>
    public class FairyPurchase : APIBase
    {
        Action onSuccess;

        public FairyPurchase(int eggTypeId, bool isMultiple, Action onSuccess)
        {
            this.onSuccess = onSuccess;
            AddParam("eggTypeId", eggTypeId);
            AddParam("isMultiple", isMultiple);
        }

        protected override string GetApiPath()
        {
            return "/user/fairy/purchase";
        }

        protected override void OnAPICallback(string apiResult)
        {
            Dictionary<string, object> dataJson = Json.Deserialize(apiResult) as Dictionary<string, object>;
            Game.runtimeData.UpdateUser(new GameApi.User(dataJson["user"] as Dictionary<string, object>));
            onSuccess();
        }
    }
}
