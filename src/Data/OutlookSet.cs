namespace Data
{
    /// <summary>
    /// A character with the parts that it wears.
    /// </summary>
    public class OutlookSet
    {
        public CharacterId characterId;
        public int upperId;
        public int lowerId;
        /// <summary>
        /// The trail that the character leaves, or null.
        /// </summary>
        public OutlookData.PartsData effect;

        public OutlookSet(CharacterId characterId, int upperId, int lowerId)
        {
            this.characterId = characterId;
            this.upperId = upperId;
            this.lowerId = lowerId;
        }
    }
}
