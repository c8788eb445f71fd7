namespace Data
{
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
        }
    }
}
