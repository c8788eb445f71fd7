using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// A racer of a match: the user or an AI, with its character, talents, items and race state.
    /// </summary>
    public class Player
    {
        public int searchKey;
        public string name;
        public bool isMe;
        public bool isAI;
        /// <summary>
        /// Still racing: not over the line, not kicked.
        /// </summary>
        public bool isOnTrack = true;
        public int currentFairyId;
        public Character currentCharacter;
        public FacebookInfo facebook = new FacebookInfo();
        public CharacterData characterData;
        public PlayerControl playerControl;
        public UserTalentManager userTalentManager = new UserTalentManager();
        public Dictionary<int, ItemData> itemDataDict = new Dictionary<int, ItemData>();

        public Player(int searchKey, string name, Character character)
        {
            this.searchKey = searchKey;
            this.name = name;
            currentCharacter = character;
            characterData = new CharacterData(this);
        }
    }
}
