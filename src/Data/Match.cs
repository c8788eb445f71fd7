/*
 * Sets up a race. The user's own player is always first in players, followed by one AI per other
 * character preset. Each AI wears that preset's default outlook and has every item. orderedPlayers
 * re-sorts the list by track position each time it is read.
 */
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;

namespace Data
{
    /// <summary>
    /// A race of the user against an AI player for each other character.
    /// </summary>
    public class Match
    {
        public List<Player> players = new List<Player>();
        public Player me;
        public GamePlayHandler gamePlayHandler = new GamePlayHandler();
        public Gameplay_Interface gameplayInterface;

        public static Match GetCurrentMatch()
        {
            return Game.GetActivity().playgroundControl.match;
        }

        public Match(User user)
        {
            me = new Player(user.uid, user.name, user.currentCharacter) { isMe = true, itemDataDict = user.itemDataDict, currentFairyId = user.currentFairyId };
            foreach (KeyValuePair<int, int> talent in user.talentLevels)
            {
                // Every talent id in the user's data must already be a key of talentDataDict, or
                // the indexer throws.
                me.userTalentManager.talentDataDict[talent.Key].level = talent.Value;
            }
            if (FB.IsLoggedIn)
            {
                // The Facebook uid comes from the current access token, and is attached only while
                // Facebook reports a login.
                me.facebook = new FacebookInfo { isFacebookConnected = true, facebookUid = AccessToken.CurrentAccessToken.UserId };
            }
            players.Add(me);

            foreach (CharacterSettingPreset preset in RSProductionData.Get().characterSettingPresets)
            {
                if (preset.characterId != me.currentCharacter.characterId)
                {
                    OutlookSet outlookSet = new OutlookSet(preset.characterId, preset.defaultUpperId, preset.defaultLowerId);
                    // The AI's uid is minus the number of players so far. The first AI gets -1 and
                    // the next -2, so AI uids are negative and never repeat within a match.
                    Player ai = new Player(-players.Count, Translate.T(preset.nameTK), new Character(outlookSet)) { isAI = true };
                    // An AI racer has every item at level 1.
                    foreach (int itemId in System.Enum.GetValues(typeof(ItemType)))
                    {
                        ai.itemDataDict[itemId] = new ItemData(itemId, 1, 0, null);
                    }
                    players.Add(ai);
                }
            }
        }

        /// <summary>
        /// The racers from the farthest along the track; ties keep the players' order.
        /// </summary>
        public List<Player> orderedPlayers
        {
            // A new sorted list is built on every read, so callers must read it again to see new
            // positions.
            get { return players.OrderByDescending(player => player.playerControl.physicsControl.localX).ToList(); }
        }
    }
}
