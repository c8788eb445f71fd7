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

        public GameLevel gameLevel;
        public int fairyEggs;
        public int qualityEggs;
        /// <summary>
        /// 0 when no fairy goes with the player.
        /// </summary>
        public int currentFairyId;
        /// <summary>
        /// The level and the copies of each fairy that the player holds, by fairy id.
        /// </summary>
        public Dictionary<int, int> fairyLvDict;
        public Dictionary<int, int> fairyCopiesDict;
        /// <summary>
        /// The level of each talent that the player learnt, by talent id.
        /// </summary>
        public Dictionary<int, int> talentLevels;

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
            gameLevel = new GameLevel(userJson.level);
            fairyEggs = userJson.fairyEggs;
            qualityEggs = userJson.qualityEggs;
            currentFairyId = userJson.currentFairyId;
            fairyLvDict = userJson.fairyLevels;
            fairyCopiesDict = userJson.fairyCopies;
            talentLevels = userJson.talentLevels;
        }

        /// <summary>
        /// onEnough runs when the player has the coins; otherwise the player is told so and
        /// onNotEnough runs.
        /// </summary>
        public void CoinRequire(int coin, Action onEnough, Action onNotEnough)
        {
            Require(coins >= coin, "@dialog.coin.notEnough.title", onEnough, onNotEnough);
        }

        public void DiamondRequire(int diamond, Action onEnough, Action onNotEnough)
        {
            Require(diamonds >= diamond, "@dialog.diamond.notEnough.title", onEnough, onNotEnough);
        }

        static void Require(bool enough, string notEnoughTitle, Action onEnough, Action onNotEnough)
        {
            if (enough)
            {
                onEnough();
                return;
            }
            DialogSetting dialogSetting = new DialogSetting();
            dialogSetting.SetTitle(notEnoughTitle);
            dialogSetting.AddButton("@button.ok", null, true);
            DialogController.Show(dialogSetting);
            onNotEnough();
        }
    }
}
