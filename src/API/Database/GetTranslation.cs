namespace API.Database
{
    using System;
    using System.Collections.Generic;
    using MiniJSON;
    using ApiJson;

    /// <summary>
    /// The server's translations, which take the place of the built-in ones of the same keys. The
    /// game goes on with the built-in ones when the request fails.
    /// </summary>
    public class GetTranslation : APIBase
    {
        Action onComplete;

        public GetTranslation(Action onComplete)
        {
            this.onComplete = onComplete;
        }

        protected override string GetApiPath()
        {
            return "/database/translation";
        }

        protected override void OnAPICallback(string apiResult)
        {
            Dictionary<string, object> dataJson = Json.Deserialize(apiResult) as Dictionary<string, object>;
            foreach (Dictionary<string, object> row in JsonObject.GetList(dataJson, "translations"))
            {
                RSProductionData.Get().UpdateTranslationData(new DatabaseApi.TranslationData(row));
            }
            onComplete();
        }

        protected override void OnAPICallbackException(int errorCode, string message, object errorObject)
        {
            base.OnAPICallbackException(errorCode, message, errorObject);
            onComplete();
        }
    }
}
