// Stand-in for the game's server (not available here): the in-memory state and settings it answers from.
// Every access to a ServerState locks it.
using System.Security.Cryptography;
using System.Text.Json;

namespace GameServerStandIn;

public class Ban
{
    public bool IsPermanent;
    public long BannedStart;
    public int Days;

    public bool IsActive(long now) => IsPermanent || now < BannedStart + Days * 86400L;
}

public class Account
{
    public int Uid;
    public string Secret;
    public string AccName;
    public string AccPwd;
    public string FacebookToken;
    public string Session;
}

public class Fairy
{
    public int FairyId;
    public int Level;
    public int Copies;
}

// What a fairy level takes to reach the next one.
public class FairyLevel
{
    public int Copies;
    public int UserLevel;
    public int Coins;
}

public class Talent
{
    public int TalentId;
    public int Level;
}

public class Item
{
    public int ItemId;
    public int Level;
    public int Reforge;
    public List<int> Reforges = new List<int>();
}

// What an item's levels and reforges cost: the prices in the game's data asset, as the server's
// database holds them. A level's price buys the next level; the last level is the top.
public class ItemPrices
{
    public int[] LevelPrices;
    public int[] ReforgePrices;

    public static Dictionary<int, ItemPrices> Load()
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "RunningStrikeProductionData.json");
        using var document = JsonDocument.Parse(File.ReadAllText(path));
        return document.RootElement.GetProperty("itemPresets").EnumerateArray().ToDictionary(
            preset => preset.GetProperty("id").GetInt32(),
            preset => new ItemPrices
            {
                LevelPrices = Prices(preset, "levelSettings"),
                ReforgePrices = Prices(preset, "reforgeSettings")
            });
    }

    private static int[] Prices(JsonElement preset, string settings) =>
        preset.GetProperty(settings).EnumerateArray().Select(setting => setting.GetProperty("price").GetInt32()).ToArray();
}

public class FriendRequest
{
    public int Uid;
    public string Name;
    public int Level;
    public int CharacterId;
}

public class User
{
    public int Uid;
    public string Name;
    public int Level = 1;
    public int Exp;
    public int Coins = 5000;
    public int Diamonds = 50;
    public int FairyEggs;
    public int QualityEggs;
    public int CharacterId;
    public int UpperId;
    public int LowerId;
    public int CurrentFairyId;
    public List<Fairy> Fairies = new List<Fairy>();
    public List<Item> Items = new List<Item>();
    public List<Talent> Talents = new List<Talent>();
    public List<FriendRequest> FriendRequests = new List<FriendRequest>();
    public List<int> Friends = new List<int>();
}

public class Character
{
    public int CharacterId;
    public int Price;
    public int DefaultUpperId;
    public int DefaultLowerId;
    public bool IsAvailable;
}

public class Achievement
{
    public int AchievementId;
    public int Points;
    public int RewardType;
    public int RewardValue;
}

public class Translation
{
    public string TranslationKey;
    public string Zh;
    public string En;
}

public class AdHoc
{
    public string ImageUrl;
    public string LinkUrl;
}

// A reward of the free-reward button: RewardTypeId 0 is coins, 1 diamonds.
public class Reward
{
    public int RewardId;
    public int RewardTypeId;
    public int RewardValue1;
}

public class ServerState
{
    // Settings (GameServer.Configure sets them by name).
    public bool Maintenance;
    public int MinBuildVersion;
    public string ApiServerAddress;
    public int NewAccountRetries;
    public bool NewAccountFail;
    public bool FacebookDown;
    public int NewAccountFriendRequests;
    public bool AdmobAds = true;
    public bool AdmobRefuseClaims;
    public int StartCoins = 5000;

    // Data.
    public int NextUid = 1;
    public int NextRequesterUid = 1001;
    public Dictionary<int, Account> Accounts = new Dictionary<int, Account>();
    public Dictionary<int, User> Users = new Dictionary<int, User>();
    public Dictionary<int, Ban> Bans = new Dictionary<int, Ban>();
    public Dictionary<int, int> CurrentFairies = new Dictionary<int, int>();
    // The talents that each account learnt (uid -> talents), given to it once it is made.
    public Dictionary<int, List<Talent>> LearntTalents = new Dictionary<int, List<Talent>>();
    public HashSet<int> RevokedUids = new HashSet<int>();
    public List<Character> Characters = new List<Character>();
    public List<Achievement> Achievements = new List<Achievement>();
    public List<Translation> Translations = new List<Translation>();
    public List<AdHoc> AdHocs = new List<AdHoc>();
    public string RacingAdsUrl;
    // The free rewards in turn, and the one each user was offered last (uid -> reward).
    public List<Reward> AdmobRewards = new List<Reward>
    {
        new Reward { RewardTypeId = 0, RewardValue1 = 200 },
        new Reward { RewardTypeId = 1, RewardValue1 = 5 }
    };
    public int NextRewardId = 1;
    public Dictionary<int, Reward> OfferedRewards = new Dictionary<int, Reward>();
    public Dictionary<int, ItemPrices> ItemPrices = GameServerStandIn.ItemPrices.Load();
    // The fairies that eggs give (the data asset's), and the steps of fairy levels 1 to 10.
    public List<int> FairyIds = new List<int> { 21, 22, 23, 24, 25 };
    public List<FairyLevel> FairyLevels = new List<FairyLevel>();

    public ServerState(string address)
    {
        ApiServerAddress = address;
        // 1 DESMOND, 2 LIZ, 3 KAPU, 4 PAGO
        int[] prices = { 0, 0, 3000, 5000 };
        for (int id = 1; id <= 4; id++)
        {
            Characters.Add(new Character
            {
                CharacterId = id, Price = prices[id - 1],
                DefaultUpperId = 100 + id, DefaultLowerId = 200 + id, IsAvailable = true
            });
        }
        AdHocs.Add(new AdHoc { ImageUrl = address + "/images/adhoc1.png", LinkUrl = address + "/notice/maintenance" });
        RacingAdsUrl = address + "/images/racingads.png";
        for (int level = 1; level < 10; level++)
        {
            FairyLevels.Add(new FairyLevel { Copies = level + 1, UserLevel = 2 * level - 1, Coins = 1000 * level });
        }
    }

    public static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    public static string NewRandomHex() => RandomNumberGenerator.GetHexString(32, true);

    public Account CreateAccount()
    {
        int uid = NextUid++;
        var account = new Account { Uid = uid, Secret = NewRandomHex() };
        var user = new User { Uid = uid, Name = "Guest" + uid, Coins = StartCoins, CurrentFairyId = CurrentFairies.GetValueOrDefault(uid),
            Talents = LearntTalents.GetValueOrDefault(uid, new List<Talent>()) };
        for (int itemId = 1; itemId <= 11; itemId++)
        {
            user.Items.Add(new Item { ItemId = itemId, Level = 1 });
        }
        // Friend requests from racers with no account here: names, levels and characters vary.
        for (int i = 0; i < NewAccountFriendRequests; i++)
        {
            int requesterUid = NextRequesterUid++;
            user.FriendRequests.Add(new FriendRequest
            {
                Uid = requesterUid, Name = "Racer" + requesterUid, Level = 1 + requesterUid % 10, CharacterId = 1 + requesterUid % 4
            });
        }
        Accounts[uid] = account;
        Users[uid] = user;
        return account;
    }

    public Account FindAccount(int uid)
    {
        Accounts.TryGetValue(uid, out var account);
        return account;
    }

    public Account FindAccountByName(string accName) => Accounts.Values.FirstOrDefault(a => a.AccName == accName);

    public Account FindAccountByToken(string token) => Accounts.Values.FirstOrDefault(a => a.FacebookToken == token);

    // The account whose current session is this one, or null.
    public Account FindSession(int uid, string session)
    {
        var account = FindAccount(uid);
        return account != null && account.Session != null && account.Session == session ? account : null;
    }

    public Character FindAvailableCharacter(int characterId) =>
        Characters.FirstOrDefault(c => c.CharacterId == characterId && c.IsAvailable);

    // The next free reward in turn, offered to the user until it is claimed.
    public Reward OfferReward(int uid)
    {
        Reward next = AdmobRewards[(NextRewardId - 1) % AdmobRewards.Count];
        Reward reward = new Reward { RewardId = NextRewardId++, RewardTypeId = next.RewardTypeId, RewardValue1 = next.RewardValue1 };
        OfferedRewards[uid] = reward;
        return reward;
    }

    // "UID" bans for good, "UID:DAYS" for DAYS days from now; the uid need not have an account yet.
    public void SetBan(string value)
    {
        string[] parts = value.Split(':');
        Bans[int.Parse(parts[0])] = parts.Length == 1
            ? new Ban { IsPermanent = true, BannedStart = Now() }
            : new Ban { IsPermanent = false, BannedStart = Now(), Days = int.Parse(parts[1]) };
    }

    // "UID:TALENTID:LEVEL": that account learnt the talent to the level.
    public void AddTalent(string value)
    {
        int[] parts = value.Split(':').Select(int.Parse).ToArray();
        if (!LearntTalents.ContainsKey(parts[0]))
        {
            LearntTalents[parts[0]] = new List<Talent>();
        }
        LearntTalents[parts[0]].Add(new Talent { TalentId = parts[1], Level = parts[2] });
    }

    // "KEY=TEXT" adds an override with zh = en = TEXT.
    public void AddTranslation(string value)
    {
        int eq = value.IndexOf('=');
        if (eq < 0)
        {
            throw new ArgumentException("translation must be KEY=TEXT: " + value);
        }
        string text = value.Substring(eq + 1);
        Translations.Add(new Translation { TranslationKey = value.Substring(0, eq), Zh = text, En = text });
    }
}
