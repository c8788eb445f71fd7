namespace Data
{
    /// <summary>
    /// What a new account picks before it plays.
    /// </summary>
    public class RegisterData
    {
        public CharacterId characterId;
    }
}
