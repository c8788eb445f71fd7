using UnityEngine;

namespace Data
{
    /// <summary>
    /// A fairy as the player holds it: its level (0 while the player has none) and the copies that
    /// the next level takes.
    /// </summary>
    public class UserFairy
    {
        readonly User user;
        readonly Fairy fairy;

        public UserFairy(User user, Fairy fairy)
        {
            this.user = user;
            this.fairy = fairy;
        }

        public string name
        {
            get { return fairy.name; }
        }

        public int level
        {
            get
            {
                int level;
                return user.fairyLvDict.TryGetValue(fairy.fairyId, out level) ? level : 0;
            }
        }

        public int levelStockCount
        {
            get
            {
                int copies;
                return user.fairyCopiesDict.TryGetValue(fairy.fairyId, out copies) ? copies : 0;
            }
        }

        public bool isInStock
        {
            get { return level > 0; }
        }

        /// <summary>
        /// Answers the copies held, and gives what the next level takes: copies, coins and the
        /// player's level. At the top level the last step of the table is given.
        /// </summary>
        public int GetLevelInfo(out int maxCount, out int currency, out int userLevel)
        {
            Database database = Game.database;
            int step = Mathf.Clamp(level - 1, 0, database.fairyLevel_CurrencyCostTable.Length - 1);
            maxCount = database.fairyLevel_CountTable[step];
            currency = database.fairyLevel_CurrencyCostTable[step];
            userLevel = database.fairyLevel_UserLevelTable[step];
            return levelStockCount;
        }
    }
}
