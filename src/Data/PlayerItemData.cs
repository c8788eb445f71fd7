namespace Data
{
    /// <summary>
    /// An item that a racer fired, at the level and reforge of that racer's own item, known across
    /// the match by its guid. It goes off at its fire time; param1 holds the search key of a locked
    /// target.
    /// </summary>
    public class PlayerItemData : ItemData
    {
        public string guid = System.Guid.NewGuid().ToString();
        public Player owner;
        public string param1 = string.Empty;
        public bool isHit;
        public bool isFired;
        readonly double fireTime = PhotonNetwork.time;

        /// <summary>
        /// The racer's current item.
        /// </summary>
        public PlayerItemData(Match match, Player player)
            : this(match, player, player.characterData.currentItem.itemId)
        {
        }

        public PlayerItemData(Match match, Player player, int itemId)
            : this(player.itemDataDict[itemId])
        {
            owner = player;
        }

        PlayerItemData(ItemData ownItem)
            : base(ownItem.itemId, ownItem.level, ownItem.reforge, ownItem.unlockedReforges)
        {
        }

        public string announcerSpriteName
        {
            get { return reforge > 0 ? itemPreset.reforgeSettings[reforge - 1].announcerSpriteName : itemPreset.announcerSpriteName; }
        }

        /// <summary>
        /// What goes off: the reforge's own object, or the item's.
        /// </summary>
        public UnityEngine.GameObject fireItemPrefab
        {
            get { return reforge > 0 ? itemPreset.reforgeSettings[reforge - 1].fireItemPrefab : itemPreset.fireItemPrefab; }
        }

        public bool isAfterFireTime
        {
            get { return PhotonNetwork.time >= fireTime; }
        }

        /// <summary>
        /// The level's stun time (value2), in the ratio of the owner's power to the target's
        /// endurance.
        /// </summary>
        public float GetStunDuration(Player target)
        {
            return currentLevelSetting.value2 * owner.characterData.currentPower / target.characterData.currentEndurance;
        }
    }
}
