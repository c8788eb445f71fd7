// Stand-in for the Facebook SDK for Unity (Facebook.Unity), a sign-in service that can't be had here.
// Init succeeds; sign-in logs in one stand-in user with a token; AppRequest reports success; the Graph API
// answers that user's friend list, kept in the stand-in.
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }
    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IAppRequestResult : IResult { }

    class Result : ILoginResult, IGraphResult, IAppRequestResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; internal set; }
        public string UserId { get; internal set; }
    }

    public sealed class FB
    {
        /// <summary>The stand-in's user: not part of Facebook's API.</summary>
        public static class StandIn
        {
            public static string userId = "100001";
            public static string token = "standin-token-100001";
            /// <summary>The user's friends, as id and name.</summary>
            public static readonly List<KeyValuePair<string, string>> friends = new List<KeyValuePair<string, string>>();
            /// <summary>When set, the sign-in is cancelled.</summary>
            public static bool signInFails;
        }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            // Calls onInitComplete at once and does nothing else, whereas the real FB.Init sets up
            // the SDK and reports completion later.
            if (onInitComplete != null) onInitComplete();
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        /// <summary>
        /// Ignores the permissions and shows no dialog. The login succeeds, or is cancelled when
        /// signInFails is set, before the method returns.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Result result = new Result { ResultDictionary = new Dictionary<string, object>() };
            if (StandIn.signInFails) result.ResultDictionary["cancelled"] = true;
            else AccessToken.CurrentAccessToken = new AccessToken { TokenString = StandIn.token, UserId = StandIn.userId };
            if (callback != null) callback(result);
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            // Sends nothing and ignores every argument; the callback always gets an empty success
            // result.
            if (callback != null) callback(new Result { ResultDictionary = new Dictionary<string, object>() });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Result result = new Result();
            string token;
            // Only /me/friends is answered, and only when formData carries the token set at
            // sign-in. Unlike the real Graph API, every other path gives an error.
            if (query != "/me/friends") result.Error = "Unknown path " + query;
            else if (formData == null || !formData.TryGetValue("access_token", out token) || token != StandIn.token) result.Error = "Invalid OAuth access token.";
            else result.ResultDictionary = new Dictionary<string, object>
            {
                { "data", StandIn.friends.Select(f => (object)new Dictionary<string, object> { { "id", f.Key }, { "name", f.Value } }).ToList() }
            };
            if (callback != null) callback(result);
        }
    }
}
