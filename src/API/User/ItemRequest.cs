namespace API.User
{
    using System;
    using System.Collections.Generic;
    using MiniJSON;
    using ApiJson;

    /// <summary>
    /// A change to one of the player's items. The player that the server sends back, with the item
    /// changed, is kept in the runtime data; a FAIL answer means too few coins.
    /// </summary>
    public abstract class ItemRequest : APIBase
    {
        Action onSuccess;
        Action onInsufficient;

        protected ItemRequest(int itemId, Action onSuccess, Action onInsufficient)
        {
            this.onSuccess = onSuccess;
            this.onInsufficient = onInsufficient;
            AddParam("itemId", itemId);
        }

        protected override void OnAPICallback(string apiResult)
        {
            Dictionary<string, object> dataJson = Json.Deserialize(apiResult) as Dictionary<string, object>;
            Game.runtimeData.UpdateUser(new GameApi.User(dataJson["user"] as Dictionary<string, object>));
            onSuccess();
        }

        protected override void OnAPICallbackException(int errorCode, string message, object errorObject)
        {
            if (errorCode == FAIL && onInsufficient != null)
            {
                onInsufficient();
            }
            else
            {
                base.OnAPICallbackException(errorCode, message, errorObject);
            }
        }
    }
}
