namespace Data
{
    public class Character
    {
        public CharacterId characterId;
        public OutlookSet outlookSet;

        public Character(OutlookSet outlookSet)
        {
            this.characterId = outlookSet.characterId;
            this.outlookSet = outlookSet;
        }
    }
}
