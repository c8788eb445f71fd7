/// <summary>
/// Derives a per-user token by concatenating the user id, a caller-supplied string and a fixed key,
/// MD5-hashing it and Base64-encoding the digest. CheckHash recomputes the token and compares it.
/// </summary>
public class BattleValidation
{
    private string privateKey;
    private int uid; // uid of user

    public BattleValidation(int uid)
    {
        this.uid = uid;
        privateKey = "YOUR_PRIVATE_KEY";
    }

    public string GenerateHash(string guidHash)
    {
        string input = uid + guidHash + privateKey;

        using System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();

        byte[] inputBytes = System.Text.Encoding.Default.GetBytes(input);
        byte[] hash = md5.ComputeHash(inputBytes);

        // The 16-byte MD5 digest always encodes to 24 Base64 characters.
        return System.Convert.ToBase64String(hash);
    }

    public bool CheckHash(string guidHash, string encryptedHash)
    {
        string checkHash = GenerateHash(guidHash);
        // This is an ordinal, case-sensitive comparison, so a null encryptedHash yields false.
        if(checkHash == encryptedHash)
        {
            return true;
        }
        return false;
    }
}
