/*
 * Holds the game objects found in server replies, each parsed from JSON. User flattens its
 * "fairies" and "talents" row lists into dictionaries keyed by id, which Match later reads for the
 * user's talents. BannedDetail parses its own JSON string rather than taking a parsed dictionary.
 */
namespace ApiJson
{
    using System.Collections.Generic;
    using MiniJSON;

    /// <summary>
    /// The game objects in the server's replies.
    /// </summary>
    public class GameApi
    {
        public class User
        {
            public int uid;
            public string name;
            public CharacterId characterId;
            public int upperId;
            public int lowerId;
            public int coins;
            public int diamonds;
            /// <summary>
            /// Item rows are kept as raw dictionaries, left for the caller to interpret.
            /// </summary>
            public List<Dictionary<string, object>> items;
            public int level;
            public int fairyEggs;
            public int qualityEggs;
            public int currentFairyId;
            /// <summary>
            /// These dictionaries are created at declaration, so they exist and are empty before
            /// any row is read.
            /// </summary>
            public Dictionary<int, int> fairyLevels = new Dictionary<int, int>();
            public Dictionary<int, int> fairyCopies = new Dictionary<int, int>();
            public Dictionary<int, int> talentLevels = new Dictionary<int, int>();

            public User(Dictionary<string, object> json)
            {
                uid = JsonObject.GetInt(json, "uid");
                name = JsonObject.GetString(json, "name");
                characterId = (CharacterId)JsonObject.GetInt(json, "characterId");
                upperId = JsonObject.GetInt(json, "upperId");
                lowerId = JsonObject.GetInt(json, "lowerId");
                coins = JsonObject.GetInt(json, "coins");
                diamonds = JsonObject.GetInt(json, "diamonds");
                items = JsonObject.GetList(json, "items");
                level = JsonObject.GetInt(json, "level");
                fairyEggs = JsonObject.GetInt(json, "fairyEggs");
                qualityEggs = JsonObject.GetInt(json, "qualityEggs");
                currentFairyId = JsonObject.GetInt(json, "currentFairyId");
                foreach (Dictionary<string, object> fairy in JsonObject.GetList(json, "fairies"))
                {
                    // Each fairy row fills both dictionaries under the same fairyId. If a fairyId
                    // repeats, the later row overwrites the earlier one.
                    fairyLevels[JsonObject.GetInt(fairy, "fairyId")] = JsonObject.GetInt(fairy, "level");
                    fairyCopies[JsonObject.GetInt(fairy, "fairyId")] = JsonObject.GetInt(fairy, "copies");
                }
                foreach (Dictionary<string, object> talent in JsonObject.GetList(json, "talents"))
                {
                    // A repeated talentId also keeps the last row's level.
                    talentLevels[JsonObject.GetInt(talent, "talentId")] = JsonObject.GetInt(talent, "level");
                }
            }
        }

        public class Reward
        {
            public int rewardId;
            public int rewardTypeId;
            public int rewardValue1;

            public Reward(Dictionary<string, object> json)
            {
                rewardId = JsonObject.GetInt(json, "rewardId");
                rewardTypeId = JsonObject.GetInt(json, "rewardTypeId");
                rewardValue1 = JsonObject.GetInt(json, "rewardValue1");
            }
        }

        /// <summary>
        /// Why an account can't sign in: banned for good, or for some days from a start.
        /// </summary>
        public class BannedDetail
        {
            public bool isPermanent;
            public ITime bannedStartITime;
            public int days;

            /// <summary>
            /// Takes the detail as a JSON string and deserializes it here.
            /// </summary>
            public BannedDetail(string json)
            {
                Dictionary<string, object> detail = Json.Deserialize(json) as Dictionary<string, object>;
                isPermanent = JsonObject.GetBool(detail, "isPermanent");
                // The integer "bannedStart" is wrapped in an ITime. days gives the ban length from
                // that start when isPermanent is false.
                bannedStartITime = new ITime(JsonObject.GetInt(detail, "bannedStart"));
                days = JsonObject.GetInt(detail, "days");
            }
        }
    }
}
