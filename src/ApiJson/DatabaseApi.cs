/*
 * Holds the server's database rows as plain objects. Each row type reads its fields from one
 * parsed JSON dictionary through the JsonObject getters. GetAll builds these rows and passes them
 * to the presets.
 */
namespace ApiJson
{
    using System.Collections.Generic;

    /// <summary>
    /// The rows of the server's database that update the presets.
    /// </summary>
    public class DatabaseApi
    {
        public class CharacterData
        {
            public CharacterId characterId;
            public int price;
            public int defaultUpperId;
            public int defaultLowerId;
            public bool isAvailable;

            public CharacterData(Dictionary<string, object> json)
            {
                // The int is cast to CharacterId without a range check. An id with no named member
                // still becomes a value, and GetAll then finds no preset for it.
                characterId = (CharacterId)JsonObject.GetInt(json, "characterId");
                price = JsonObject.GetInt(json, "price");
                defaultUpperId = JsonObject.GetInt(json, "defaultUpperId");
                defaultLowerId = JsonObject.GetInt(json, "defaultLowerId");
                isAvailable = JsonObject.GetBool(json, "isAvailable");
            }
        }

        /// <summary>
        /// One translation key with its Chinese and English text.
        /// </summary>
        public class TranslationData
        {
            public string translationKey;
            public string zh;
            public string en;

            public TranslationData(Dictionary<string, object> json)
            {
                translationKey = JsonObject.GetString(json, "translationKey");
                zh = JsonObject.GetString(json, "zh");
                en = JsonObject.GetString(json, "en");
            }
        }

        public class AchievementData
        {
            public int achievementId;
            public int points;
            /// <summary>
            /// Kept as the server's raw int rather than cast to an enum.
            /// </summary>
            public int rewardType;
            public int rewardValue;

            public AchievementData(Dictionary<string, object> json)
            {
                achievementId = JsonObject.GetInt(json, "achievementId");
                points = JsonObject.GetInt(json, "points");
                rewardType = JsonObject.GetInt(json, "rewardType");
                rewardValue = JsonObject.GetInt(json, "rewardValue");
            }
        }
    }
}
