// Stand-in for the game's server (not available here): an HttpListener that answers the game's requests
// from an in-memory ServerState. POST paths take a form body and answer {"code","message","data"} JSON.
using System.Collections.Specialized;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Web;

namespace GameServerStandIn;

public class GameServer
{
    // The reply codes; the name is the reply's message.
    private enum Code
    {
        OK = 0, MAINTENANCE = 100, VERSION_EXPIRED = 101, RETRY = 102, FAIL = 103,
        UID_SECRET_FAIL = 200, BANNED = 201, ACCOUNT_FAIL = 202, WRONG_PASSWORD = 203,
        ACCOUNT_NOT_FOUND = 204, INVALID = 205, FACEBOOK_FAIL = 206,
        INSUFFICIENT = 300, USER_LV_INSUFFICIENT = 301
    }

    private record Reply(Code Code, object Data);

    private static readonly Dictionary<string, GameServer> running = new Dictionary<string, GameServer>();

    private static readonly JsonSerializerOptions json = new JsonSerializerOptions
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        IncludeFields = true
    };

    private static readonly byte[] png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

    private static readonly Regex accNamePattern = new Regex("^[A-Za-z0-9_]{4,16}$");

    private readonly HttpListener listener = new HttpListener();

    public ServerState State { get; private set; }
    public string Address { get; }

    private GameServer(string address)
    {
        Address = address;
        State = new ServerState(address);
    }

    public static GameServer Start(string address)
    {
        lock (running)
        {
            if (running.TryGetValue(address, out var server))
            {
                return server;
            }
            server = new GameServer(address);
            server.listener.Prefixes.Add(address + "/");
            server.listener.Start();
            Task.Run(server.Listen);
            running[address] = server;
            return server;
        }
    }

    public void Reset()
    {
        State = new ServerState(Address);
    }

    public void Configure(string key, string value)
    {
        var s = State;
        lock (s)
        {
            switch (key)
            {
                case "maintenance": s.Maintenance = bool.Parse(value); break;
                case "minBuildVersion": s.MinBuildVersion = int.Parse(value); break;
                case "apiServerAddress": s.ApiServerAddress = value; break;
                case "newAccountRetries": s.NewAccountRetries = int.Parse(value); break;
                case "newAccountFail": s.NewAccountFail = bool.Parse(value); break;
                case "facebookDown": s.FacebookDown = bool.Parse(value); break;
                case "friendRequests": s.NewAccountFriendRequests = int.Parse(value); break;
                case "admobAds": s.AdmobAds = bool.Parse(value); break;
                case "admobRefuseClaims": s.AdmobRefuseClaims = bool.Parse(value); break;
                case "ban": s.SetBan(value); break;
                case "currentFairy": s.CurrentFairies[int.Parse(value.Split(':')[0])] = int.Parse(value.Split(':')[1]); break;
                case "talent": s.AddTalent(value); break;
                case "revoke": s.RevokedUids.Add(int.Parse(value)); break;
                case "translation": s.AddTranslation(value); break;
                case "coins": s.StartCoins = int.Parse(value); break;
                default: throw new ArgumentException("unknown setting: " + key);
            }
        }
    }

    public void Stop()
    {
        lock (running)
        {
            running.Remove(Address);
            listener.Stop();
            listener.Close();
        }
    }

    private async Task Listen()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception) when (!listener.IsListening)
            {
                return;
            }
            ThreadPool.QueueUserWorkItem(_ => Serve(context));
        }
    }

    private void Serve(HttpListenerContext context)
    {
        var response = context.Response;
        try
        {
            string path = context.Request.Url.AbsolutePath;
            string method = context.Request.HttpMethod;
            if (method == "POST")
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                var reply = Post(path, HttpUtility.ParseQueryString(body));
                if (reply == null)
                {
                    response.StatusCode = 404;
                }
                else
                {
                    Write(response, "application/json", Encoding.UTF8.GetBytes(Envelope(reply)));
                }
            }
            else if (method == "GET" && path == "/notice/maintenance")
            {
                Html(response, "The server is under maintenance.");
            }
            else if (method == "GET" && path == "/notice/version")
            {
                Html(response, "A new version of the game is available.");
            }
            else if (method == "GET" && path.StartsWith("/images/") && path.Length > "/images/".Length)
            {
                Write(response, "image/png", png);
            }
            else if (method == "GET" && path.EndsWith("/picture"))
            {
                // A Facebook user's profile picture, when the host points the graph host here.
                Write(response, "image/png", png);
            }
            else
            {
                response.StatusCode = 404;
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
            response.StatusCode = 500;
        }
        finally
        {
            response.Close();
        }
    }

    private static void Write(HttpListenerResponse response, string contentType, byte[] bytes)
    {
        response.StatusCode = 200;
        response.ContentType = contentType;
        response.ContentLength64 = bytes.Length;
        response.OutputStream.Write(bytes, 0, bytes.Length);
    }

    private static void Html(HttpListenerResponse response, string text) =>
        Write(response, "text/html", Encoding.UTF8.GetBytes("<html><body><p>" + text + "</p></body></html>"));

    private static string Envelope(Reply reply) =>
        JsonSerializer.Serialize(new { code = (int)reply.Code, message = reply.Code.ToString(), data = reply.Data }, json);

    // One case per POST path; null = unknown path (404).
    private Reply Post(string path, NameValueCollection form)
    {
        Func<NameValueCollection, ServerState, Reply> handler = path switch
        {
            "/database/getall" => GetAll,
            "/database/translation" => GetTranslation,
            "/user/new" => NewUser,
            "/user/login" => Login,
            "/user/validate" => Validate,
            "/user/character" => SetCharacter,
            "/facebook/login" => FacebookLogin,
            "/friend/accept" => AcceptFriend,
            "/friend/reject" => RejectFriends,
            "/admob/view" => AdmobView,
            "/admob/claim" => AdmobClaim,
            "/item/powerup" => ItemPowerUp,
            "/item/reforge" => ItemReforge,
            "/item/switchreforge" => ItemSwitchReforge,
            "/user/fairy/purchase" => FairyPurchase,
            "/user/fairy/draw" => FairyDraw,
            "/user/fairy/upgrade" => FairyUpgrade,
            _ => null
        };
        if (handler == null)
        {
            return null;
        }
        var s = State;
        lock (s)
        {
            if (s.Maintenance)
            {
                return new Reply(Code.MAINTENANCE, Address + "/notice/maintenance");
            }
            if (Int(form, "buildVersion") < s.MinBuildVersion)
            {
                return new Reply(Code.VERSION_EXPIRED, Address + "/notice/version");
            }
            return handler(form, s);
        }
    }

    private static int Int(NameValueCollection form, string name)
    {
        int.TryParse(form[name], out int value);
        return value;
    }

    private static string Str(NameValueCollection form, string name) => form[name] ?? "";

    private static Reply Ok(object data) => new Reply(Code.OK, data);

    private static object UidSecret(Account account) => new { uid = account.Uid, secret = account.Secret };

    private Reply GetAll(NameValueCollection form, ServerState s) =>
        Ok(new { apiServerAddress = s.ApiServerAddress, characters = s.Characters, achievements = s.Achievements, fairyLevels = s.FairyLevels });

    private Reply GetTranslation(NameValueCollection form, ServerState s) => Ok(new { translations = s.Translations });

    private Reply NewUser(NameValueCollection form, ServerState s)
    {
        if (s.NewAccountRetries > 0)
        {
            s.NewAccountRetries--;
            return new Reply(Code.RETRY, null);
        }
        if (s.NewAccountFail)
        {
            return new Reply(Code.FAIL, null);
        }
        return Ok(UidSecret(s.CreateAccount()));
    }

    private Reply Login(NameValueCollection form, ServerState s)
    {
        var account = s.FindAccount(Int(form, "uid"));
        if (account == null || account.Secret != Str(form, "secret") || s.RevokedUids.Contains(account.Uid))
        {
            return new Reply(Code.UID_SECRET_FAIL, null);
        }
        if (s.Bans.TryGetValue(account.Uid, out var ban) && ban.IsActive(ServerState.Now()))
        {
            return new Reply(Code.BANNED, JsonSerializer.Serialize(ban, json));
        }
        string accName = Str(form, "accName");
        string accPwd = Str(form, "accPwd");
        if (accName != "")
        {
            if (account.AccName == null)
            {
                if (s.FindAccountByName(accName) != null)
                {
                    return new Reply(Code.ACCOUNT_FAIL, "The account name is already taken.");
                }
                account.AccName = accName;
                account.AccPwd = accPwd;
                s.Users[account.Uid].Name = accName;
            }
            else if (account.AccName != accName || account.AccPwd != accPwd)
            {
                return new Reply(Code.ACCOUNT_FAIL, "The account name or password is wrong.");
            }
        }
        account.Session = ServerState.NewRandomHex();
        var user = s.Users[account.Uid];
        return Ok(new
        {
            session = account.Session,
            isAccountSetup = user.CharacterId != 0,
            user,
            adHocs = s.AdHocs,
            racingAdsUrl = s.RacingAdsUrl
        });
    }

    private Reply Validate(NameValueCollection form, ServerState s)
    {
        string accName = Str(form, "accName");
        string accPwd = Str(form, "accPwd");
        if (!accNamePattern.IsMatch(accName) || accPwd.Length < 4 || accPwd.Length > 16 || accPwd.Any(char.IsWhiteSpace))
        {
            return new Reply(Code.INVALID, null);
        }
        var account = s.FindAccountByName(accName);
        if (account == null)
        {
            return new Reply(Code.ACCOUNT_NOT_FOUND, null);
        }
        if (account.AccPwd != accPwd)
        {
            return new Reply(Code.WRONG_PASSWORD, null);
        }
        return Ok(UidSecret(account));
    }

    private Reply SetCharacter(NameValueCollection form, ServerState s)
    {
        var user = SessionUser(form, s);
        if (user == null)
        {
            return new Reply(Code.UID_SECRET_FAIL, null);
        }
        var character = s.FindAvailableCharacter(Int(form, "characterId"));
        if (character == null)
        {
            return new Reply(Code.INVALID, null);
        }
        user.CharacterId = character.CharacterId;
        user.UpperId = character.DefaultUpperId;
        user.LowerId = character.DefaultLowerId;
        return Ok(new { user });
    }

    private Reply FacebookLogin(NameValueCollection form, ServerState s)
    {
        string token = Str(form, "accessToken");
        if (token == "" || s.FacebookDown)
        {
            return new Reply(Code.FACEBOOK_FAIL, null);
        }
        var account = s.FindAccountByToken(token);
        if (account == null)
        {
            account = s.CreateAccount();
            account.FacebookToken = token;
        }
        return Ok(UidSecret(account));
    }

    // An ad when the game has one to show and the ads are on; either way the next reward in turn.
    private Reply AdmobView(NameValueCollection form, ServerState s)
    {
        var user = SessionUser(form, s);
        if (user == null)
        {
            return new Reply(Code.UID_SECRET_FAIL, null);
        }
        return Ok(new { ads = s.AdmobAds && Str(form, "haveAds") == "true", reward = s.OfferReward(user.Uid) });
    }

    // The key is the MD5 of the offered reward's id, type and value; the reward is granted once.
    private Reply AdmobClaim(NameValueCollection form, ServerState s)
    {
        var user = SessionUser(form, s);
        if (user == null)
        {
            return new Reply(Code.UID_SECRET_FAIL, null);
        }
        if (s.AdmobRefuseClaims || !s.OfferedRewards.TryGetValue(user.Uid, out var reward)
            || Str(form, "key") != Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes("" + reward.RewardId + reward.RewardTypeId + reward.RewardValue1))))
        {
            return new Reply(Code.INVALID, null);
        }
        s.OfferedRewards.Remove(user.Uid);
        if (reward.RewardTypeId == 1)
        {
            user.Diamonds += reward.RewardValue1;
        }
        else
        {
            user.Coins += reward.RewardValue1;
        }
        return Ok(new { user });
    }

    // The item calls answer the user with the item changed: INVALID for a wrong item, level or
    // reforge, FAIL for too few coins.
    private Reply ItemCall(NameValueCollection form, ServerState s, Func<User, Item, ItemPrices, Reply> change)
    {
        var user = SessionUser(form, s);
        if (user == null)
        {
            return new Reply(Code.UID_SECRET_FAIL, null);
        }
        var item = user.Items.FirstOrDefault(i => i.ItemId == Int(form, "itemId"));
        if (item == null || !s.ItemPrices.TryGetValue(item.ItemId, out var prices))
        {
            return new Reply(Code.INVALID, null);
        }
        return change(user, item, prices) ?? Ok(new { user });
    }

    private static Reply Pay(User user, int price)
    {
        if (user.Coins < price)
        {
            return new Reply(Code.FAIL, null);
        }
        user.Coins -= price;
        return null;
    }

    private Reply ItemPowerUp(NameValueCollection form, ServerState s) => ItemCall(form, s, (user, item, prices) =>
    {
        if (item.Level >= prices.LevelPrices.Length)
        {
            return new Reply(Code.INVALID, null);
        }
        var refused = Pay(user, prices.LevelPrices[item.Level - 1]);
        if (refused == null)
        {
            item.Level++;
        }
        return refused;
    });

    // Unlocks a reforge of an item at its top level and makes it the item's reforge.
    private Reply ItemReforge(NameValueCollection form, ServerState s) => ItemCall(form, s, (user, item, prices) =>
    {
        int reforgeId = Int(form, "reforgeId");
        if (reforgeId < 1 || reforgeId > prices.ReforgePrices.Length || item.Reforges.Contains(reforgeId) || item.Level < prices.LevelPrices.Length)
        {
            return new Reply(Code.INVALID, null);
        }
        var refused = Pay(user, prices.ReforgePrices[reforgeId - 1]);
        if (refused == null)
        {
            item.Reforges.Add(reforgeId);
            item.Reforge = reforgeId;
        }
        return refused;
    });

    // Makes an unlocked reforge, or none (0), the item's reforge.
    private Reply ItemSwitchReforge(NameValueCollection form, ServerState s) => ItemCall(form, s, (user, item, prices) =>
    {
        int reforgeId = Int(form, "reforgeId");
        if (reforgeId != 0 && !item.Reforges.Contains(reforgeId))
        {
            return new Reply(Code.INVALID, null);
        }
        item.Reforge = reforgeId;
        return null;
    });

    // The user of the request's session, or null.
    private static User SessionUser(NameValueCollection form, ServerState s)
    {
        var account = s.FindSession(Int(form, "uid"), Str(form, "session"));
        return account == null ? null : s.Users[account.Uid];
    }

    // Eggs of type 0 cost 10000 coins, of type 1 10 diamonds; the pack of 11 costs ten times one.
    private Reply FairyPurchase(NameValueCollection form, ServerState s)
    {
        var user = SessionUser(form, s);
        if (user == null)
        {
            return new Reply(Code.UID_SECRET_FAIL, null);
        }
        bool quality = Int(form, "eggTypeId") != 0;
        bool multiple = Str(form, "isMultiple") == "true";
        int price = (quality ? 10 : 10000) * (multiple ? 10 : 1);
        if ((quality ? user.Diamonds : user.Coins) < price)
        {
            return new Reply(Code.INSUFFICIENT, null);
        }
        if (quality)
        {
            user.Diamonds -= price;
            user.QualityEggs += multiple ? 11 : 1;
        }
        else
        {
            user.Coins -= price;
            user.FairyEggs += multiple ? 11 : 1;
        }
        return Ok(new { user });
    }

    // Takes an egg of the type and gives a random fairy: a copy of it, and level 1 when it is new.
    private Reply FairyDraw(NameValueCollection form, ServerState s)
    {
        var user = SessionUser(form, s);
        if (user == null)
        {
            return new Reply(Code.UID_SECRET_FAIL, null);
        }
        bool quality = Int(form, "eggTypeId") != 0;
        if ((quality ? user.QualityEggs : user.FairyEggs) == 0)
        {
            return new Reply(Code.INSUFFICIENT, null);
        }
        if (quality) user.QualityEggs--; else user.FairyEggs--;
        int fairyId = s.FairyIds[Random.Shared.Next(s.FairyIds.Count)];
        var fairy = user.Fairies.FirstOrDefault(f => f.FairyId == fairyId);
        if (fairy == null)
        {
            user.Fairies.Add(fairy = new Fairy { FairyId = fairyId, Level = 1 });
        }
        fairy.Copies++;
        return Ok(new { fairyId, user });
    }

    // Raises a held fairy below the top level, when the user's level, the copies and the coins reach its step.
    private Reply FairyUpgrade(NameValueCollection form, ServerState s)
    {
        var user = SessionUser(form, s);
        if (user == null)
        {
            return new Reply(Code.UID_SECRET_FAIL, null);
        }
        var fairy = user.Fairies.FirstOrDefault(f => f.FairyId == Int(form, "fairyId"));
        if (fairy == null || fairy.Level > s.FairyLevels.Count)
        {
            return new Reply(Code.INVALID, null);
        }
        var step = s.FairyLevels[fairy.Level - 1];
        if (user.Level < step.UserLevel)
        {
            return new Reply(Code.USER_LV_INSUFFICIENT, null);
        }
        if (fairy.Copies < step.Copies || user.Coins < step.Coins)
        {
            return new Reply(Code.INSUFFICIENT, null);
        }
        fairy.Copies -= step.Copies;
        user.Coins -= step.Coins;
        fairy.Level++;
        return Ok(new { level = fairy.Level, user });
    }

    // The requester becomes the player's friend; the reply is the requests that are left.
    private Reply AcceptFriend(NameValueCollection form, ServerState s)
    {
        var user = SessionUser(form, s);
        if (user == null)
        {
            return new Reply(Code.UID_SECRET_FAIL, null);
        }
        var request = user.FriendRequests.FirstOrDefault(r => r.Uid == Int(form, "friendUid"));
        if (request == null)
        {
            return new Reply(Code.INVALID, null);
        }
        user.FriendRequests.Remove(request);
        user.Friends.Add(request.Uid);
        return Ok(new { friendRequests = user.FriendRequests });
    }

    // Every uid must have a request pending, or none is rejected; the reply is the requests that are left.
    private Reply RejectFriends(NameValueCollection form, ServerState s)
    {
        var user = SessionUser(form, s);
        if (user == null)
        {
            return new Reply(Code.UID_SECRET_FAIL, null);
        }
        var uids = Str(form, "friendUids").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(uid => int.Parse(uid)).ToList();
        if (uids.Count == 0 || uids.Any(uid => !user.FriendRequests.Any(r => r.Uid == uid)))
        {
            return new Reply(Code.INVALID, null);
        }
        user.FriendRequests.RemoveAll(r => uids.Contains(r.Uid));
        return Ok(new { friendRequests = user.FriendRequests });
    }
}
