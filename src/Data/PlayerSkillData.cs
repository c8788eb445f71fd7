namespace Data
{
    /// <summary>
    /// A character's skill that a racer used, going off at its fire time. Desmond's names the racer
    /// (param1, its search key) and the item (param2, its id) that it takes.
    /// </summary>
    public class PlayerSkillData
    {
        public Player player;
        public string param1 = string.Empty;
        public string param2 = string.Empty;
        public bool isFired;
        readonly double fireTime = PhotonNetwork.time;

        public PlayerSkillData(Match match, Player player)
        {
            this.player = player;
        }

        public SkillPreset currentSkillPreset
        {
            get { return player.currentCharacter.skillPreset; }
        }

        public UnityEngine.GameObject firePrefab
        {
            get { return currentSkillPreset.firePrefab; }
        }

        public bool isAfterFireTime
        {
            get { return PhotonNetwork.time >= fireTime; }
        }

        /// <summary>
        /// The skill's stun time (value1), in the ratio of the user's power to the target's
        /// endurance.
        /// </summary>
        public float GetStunDuration(Player target)
        {
            return currentSkillPreset.value1 * player.characterData.currentPower / target.characterData.currentEndurance;
        }
    }
}
