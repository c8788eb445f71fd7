namespace Data
{
    using System;
    using System.Collections.Generic;
    using ApiJson;

    /// <summary>
    /// The signed-in player, as the server last sent it.
    /// </summary>
    public class User
    {
        public int uid;
        public string name;
        public int coins;
        public int diamonds;

        /// <summary>
        /// Null until the player has picked a character.
        /// </summary>
        public Character currentCharacter;

        /// <summary>
        /// The player's items by item id.
        /// </summary>
        public Dictionary<int, ItemData> itemDataDict = new Dictionary<int, ItemData>();

        public User(ApiJson.GameApi.User userJson)
        {
            uid = userJson.uid;
            name = userJson.name;
            coins = userJson.coins;
            diamonds = userJson.diamonds;
            if (userJson.characterId != CharacterId.NONE)
            {
                currentCharacter = new Character(new OutlookSet(userJson.characterId, userJson.upperId, userJson.lowerId));
            }
            foreach (Dictionary<string, object> item in userJson.items)
            {
                List<int> reforges = ((List<object>)item["reforges"]).ConvertAll(r => Convert.ToInt32(r));
                itemDataDict[JsonObject.GetInt(item, "itemId")] = new ItemData(JsonObject.GetInt(item, "itemId"), JsonObject.GetInt(item, "level"), JsonObject.GetInt(item, "reforge"), reforges);
            }
        }
    }
}
