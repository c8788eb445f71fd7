namespace Data
{
    /// <summary>
    /// The parts that outlooks are made of.
    /// </summary>
    public class OutlookData
    {
        public class PartsData
        {
            public int partsId;

            /// <summary>
            /// A part made for every character goes by NONE.
            /// </summary>
            public string GetModelPrefabPath(CharacterId characterId)
            {
                return "Models/" + characterId + "_" + partsId;
            }
        }
    }
}
