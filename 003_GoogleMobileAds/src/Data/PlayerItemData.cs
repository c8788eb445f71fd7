namespace Data
{
    /// <summary>
    /// An item that a racer fired, at the level and reforge of that racer's own item, known across
    /// the match by its guid.
    /// </summary>
    public class PlayerItemData : ItemData
    {
        public string guid = System.Guid.NewGuid().ToString();
        public Player owner;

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
    }
}
