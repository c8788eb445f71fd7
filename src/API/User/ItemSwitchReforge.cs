namespace API.User
{
    using System;

    /// <summary>
    /// Makes an unlocked reforge, or none (0), the item's reforge.
    /// </summary>
    public class ItemSwitchReforge : ItemRequest
    {
        public ItemSwitchReforge(int itemId, int reforgeId, Action onSuccess) : base(itemId, onSuccess, null)
        {
            AddParam("reforgeId", reforgeId);
        }

        protected override string GetApiPath()
        {
            return "/item/switchreforge";
        }
    }
}
