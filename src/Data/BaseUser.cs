namespace Data
{
    using System.Collections.Generic;
    using ApiJson;

    /// <summary>
    /// Another player as the server sends it: a uid, which is also the key that players search
    /// each other by, a name, a level and a character.
    /// </summary>
    public class BaseUser
    {
        /// <summary>
        /// The search key as it is shown.
        /// </summary>
        public class SearchKeyObject
        {
            public string name;
        }

        public int searchKey;
        public string name;
        public GameLevel gameLevel;
        public CharacterId characterId;

        public BaseUser(Dictionary<string, object> json)
        {
            searchKey = JsonObject.GetInt(json, "uid");
            name = JsonObject.GetString(json, "name");
            gameLevel = new GameLevel(JsonObject.GetInt(json, "level"));
            characterId = (CharacterId)JsonObject.GetInt(json, "characterId");
        }

        public SearchKeyObject searchKeyObject
        {
            get { return new SearchKeyObject() { name = searchKey.ToString() }; }
        }
    }
}
