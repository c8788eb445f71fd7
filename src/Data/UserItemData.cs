namespace Data
{
    /// <summary>
    /// An item that a racer picked up, at the level and reforge of that racer's own item. It rolls
    /// on the HUD until it is ready, the config's item ready time after the pick-up.
    /// </summary>
    public class UserItemData : ItemData
    {
        readonly double readyTime;
        public bool isDesmondSkill;
        public bool isRollEffect;
        public bool isUsed;

        public UserItemData(Player player, int itemId)
            : this(player.itemDataDict[itemId])
        {
        }

        UserItemData(ItemData ownItem)
            : base(ownItem.itemId, ownItem.level, ownItem.reforge, ownItem.unlockedReforges)
        {
            readyTime = PhotonNetwork.time + Game.Config.playerItemReadyTime;
        }

        public bool isItemReady
        {
            get { return PhotonNetwork.time >= readyTime; }
        }
    }
}
