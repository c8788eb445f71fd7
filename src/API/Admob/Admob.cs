/*
 * Wraps two ad-reward server calls as APIBase requests. Each class stores its callbacks, adds
 * request parameters in its constructor and names its endpoint through GetApiPath. When the
 * response arrives, OnAPICallback parses the JSON and reports back. AdmobClaim sends a hash of the
 * reward, applies the returned user to Game.runtimeData and then calls onSuccess. AdmobView
 * reports whether an ad is offered and which reward goes with it. Errors go to
 * OnAPICallbackException, which passes only the error code on.
 */
namespace API.Admob
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;
    using MiniJSON;
    using ApiJson;

    public class AdmobClaim : APIBase
    {
        Action onSuccess;
        Action<int> onException;

        public AdmobClaim(Data.Reward reward, Action onSuccess, Action<int> onException)
        {
            this.onSuccess = onSuccess;
            this.onException = onException;

            // The key joins the three reward fields as text with no separator, for example
            // rewardId 5, type 2 and value 100 give "52100". The joined text is hashed with
            // Common.MD5String, and only that hash is sent as "key".
            string key = string.Empty;
            key += reward.rewardId;
            key += reward.rewardTypeId;
            key += reward.rewardValue1;

            this.AddParam("key", Common.MD5String(key));
        }

        protected override string GetApiPath()
        {
            return "/admob/claim";
        }

        protected override void OnAPICallback(string apiResult)
        {
            var dataJson = Json.Deserialize(apiResult) as Dictionary<string, object>;
            var userJson = new GameApi.User(dataJson["user"] as Dictionary<string, object>);

            // The runtime user is replaced before onSuccess runs, so the success handler already
            // sees the updated state.
            Game.runtimeData.UpdateUser(userJson);

            if (this.onSuccess != null)
            {
                this.onSuccess();
            }
        }

        protected override void OnAPICallbackException(int errorCode, string message, object errorObject)
        {
            // The message and errorObject are dropped; callers get only the code.
            this.onException(errorCode);
        }
    }

    public class AdmobView : APIBase
    {
        public class Result {
            public bool isAds;
            public Data.Reward reward;
        }

        Action<Result> onSuccess;
        Action<int> onException;

        public AdmobView( bool haveAds, Action<Result> onSuccess, Action<int> onException)
        {
            this.onSuccess = onSuccess;
            this.onException = onException;
            this.AddParam("haveAds", haveAds);
        }

        protected override string GetApiPath()
        {
            return "/admob/view";
        }

        protected override void OnAPICallback(string apiResult)
        {
            Result result = new Result();
            bool isAds = false;
            // The "ads" value is read as a string and parsed. If the key is missing or the text is
            // not a bool, TryParse leaves isAds false.
            bool.TryParse(JsonObject.GetValueByKey(apiResult, "ads"), out isAds);
            
            var dataJson = Json.Deserialize(apiResult) as Dictionary<string, object>;
            // The response must hold a "reward" object; it is wrapped first as GameApi.Reward and
            // then turned into a Data.Reward.
            var rewardJson = new GameApi.Reward(dataJson["reward"] as Dictionary<string, object>);

            result.isAds = isAds;
            result.reward = new Data.Reward(rewardJson);

            if (this.onSuccess != null)
            {
                this.onSuccess(result);
            }
        }

        protected override void OnAPICallbackException(int errorCode, string message, object errorObject)
        {
            this.onException(errorCode);
        }
    }
}
