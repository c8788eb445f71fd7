namespace API.User
{
    using System;

    /// <summary>
    /// Unlocks a reforge of an item at its top level, for the reforge's price, and makes it the
    /// item's reforge.
    /// </summary>
    public class ItemReforge : ItemRequest
    {
        public ItemReforge(int itemId, int reforgeId, Action onSuccess, Action onInsufficient) : base(itemId, onSuccess, onInsufficient)
        {
            AddParam("reforgeId", reforgeId);
        }

        protected override string GetApiPath()
        {
            return "/item/reforge";
        }
    }
}
