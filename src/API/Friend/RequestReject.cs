namespace API.Friend
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MiniJSON;
    using ApiJson;

    /// <summary>
    /// Rejects the users' friend requests. The requests that the server answers are left are kept
    /// in the runtime data.
    /// </summary>
    public class RequestReject : APIBase
    {
        Action onSuccess;

        public RequestReject(List<Data.BaseUser> users, Action onSuccess)
        {
            this.onSuccess = onSuccess;
            AddParam("friendUids", string.Join(",", users.Select(user => user.searchKey)));
        }

        protected override string GetApiPath()
        {
            return "/friend/reject";
        }

        protected override void OnAPICallback(string apiResult)
        {
            Game.runtimeData.UpdateFriendRequests(JsonObject.GetList(Json.Deserialize(apiResult) as Dictionary<string, object>, "friendRequests"));
            if (onSuccess != null) onSuccess();
        }
    }
}
