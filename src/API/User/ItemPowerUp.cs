namespace API.User
{
    using System;

    /// <summary>
    /// Raises an item one level for the price of its current level.
    /// </summary>
    public class ItemPowerUp : ItemRequest
    {
        public ItemPowerUp(int itemId, Action onSuccess, Action onInsufficient) : base(itemId, onSuccess, onInsufficient)
        {
        }

        protected override string GetApiPath()
        {
            return "/item/powerup";
        }
    }
}
