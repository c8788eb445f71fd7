namespace API.Friend
{
    using System;
    using System.Collections.Generic;
    using MiniJSON;
    using ApiJson;

    /// <summary>
    /// Accepts the user's friend request: the server adds the user to the player's friends. The requests
    /// that it answers are left are kept in the runtime data.
    /// </summary>
    public class RequestAccept : APIBase
    {
        Action onSuccess;

        public RequestAccept(Data.BaseUser user, Action onSuccess)
        {
            this.onSuccess = onSuccess;
            AddParam("friendUid", user.searchKey);
        }

        protected override string GetApiPath()
        {
            return "/friend/accept";
        }

        protected override void OnAPICallback(string apiResult)
        {
            Game.runtimeData.UpdateFriendRequests(JsonObject.GetList(Json.Deserialize(apiResult) as Dictionary<string, object>, "friendRequests"));
            if (onSuccess != null) onSuccess();
        }
    }
}
