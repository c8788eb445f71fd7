namespace API.Facebook
{
    using System;

    /// <summary>
    /// The account of a Facebook user, by their access token; the server makes one on first use.
    /// </summary>
    public class Login : APIBase
    {
        Action<Data.AccountData> onSuccess;
        Action onFail;

        public Login(string accessToken, Action<Data.AccountData> onSuccess, Action onFail)
        {
            this.onSuccess = onSuccess;
            this.onFail = onFail;
            AddParam("accessToken", accessToken);
        }

        protected override string GetApiPath()
        {
            return "/facebook/login";
        }

        protected override void OnAPICallback(string apiResult)
        {
            onSuccess(GetAccountData(apiResult));
        }

        protected override void OnAPICallbackException(int errorCode, string message, object errorObject)
        {
            onFail();
        }
    }
}
