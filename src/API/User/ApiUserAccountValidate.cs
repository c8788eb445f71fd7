namespace API.User
{
    using System;

    /// <summary>
    /// The account of an account name and password. FAIL is a wrong password, CAN_OPEN a name that
    /// no account has yet, INVALID a name or password that is not allowed.
    /// </summary>
    public class ApiUserAccountValidate : APIBase
    {
        public enum ErrorType
        {
            FAIL,
            CAN_OPEN,
            INVALID
        }

        Action<Data.AccountData> onSuccess;
        Action<ErrorType> onFail;

        public ApiUserAccountValidate(string accName, string accPwd, Action<Data.AccountData> onSuccess, Action<ErrorType> onFail)
        {
            this.onSuccess = onSuccess;
            this.onFail = onFail;

            AddParam("accName", accName);
            AddParam("accPwd", accPwd);
        }

        protected override string GetApiPath()
        {
            return "/user/validate";
        }

        protected override void OnAPICallback(string apiResult)
        {
            onSuccess(GetAccountData(apiResult));
        }

        protected override void OnAPICallbackException(int errorCode, string message, object errorObject)
        {
            if (errorCode == ACCOUNT_NOT_FOUND) onFail(ErrorType.CAN_OPEN);
            else if (errorCode == INVALID) onFail(ErrorType.INVALID);
            else onFail(ErrorType.FAIL);
        }
    }
}
