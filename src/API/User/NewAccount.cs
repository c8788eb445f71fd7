/*
 * Asks the server for a new account, sending no parameters. The reply is turned into AccountData
 * by GetAccountData and passed to onSuccess. Retry, maintenance and version-expired errors have
 * their own callbacks.
 */
namespace API.User
{
    using System;

    /// <summary>
    /// A new account with no name. When the server is busy, onRetry asks the caller to try again.
    /// </summary>
    public class NewAccount : APIBase
    {
        Action<Data.AccountData> onSuccess;
        Action onFail;
        Action<string> onMaintenance;
        Action<string> onVersionExpired;
        Action onRetry;

        public NewAccount(Action<Data.AccountData> onSuccess, Action onFail, Action<string> onMaintenance, Action<string> onVersionExpired, Action onRetry)
        {
            this.onSuccess = onSuccess;
            this.onFail = onFail;
            this.onMaintenance = onMaintenance;
            this.onVersionExpired = onVersionExpired;
            this.onRetry = onRetry;
        }

        protected override string GetApiPath()
        {
            return "/user/new";
        }

        protected override void OnAPICallback(string apiResult)
        {
            onSuccess(GetAccountData(apiResult));
        }

        protected override void OnAPICallbackException(int errorCode, string message, object errorObject)
        {
            switch (errorCode)
            {
                case RETRY:
                    onRetry();
                    break;
                case MAINTENANCE:
                    onMaintenance((string)errorObject);
                    break;
                case VERSION_EXPIRED:
                    onVersionExpired((string)errorObject);
                    break;
                default:
                    // Every other error code, including ones APIBase would handle, ends in onFail.
                    // The base handler is never called here.
                    onFail();
                    break;
            }
        }
    }
}
