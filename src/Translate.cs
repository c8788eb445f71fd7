/// <summary>
/// Texts by their translation keys, in the player's language.
/// </summary>
public static class Translate
{
    /// <summary>
    /// The key may start with "@" and may carry inline values, as "@key#@var#value#". The
    /// replacements are "@var", value pairs. A key with no text answers itself.
    /// </summary>
    public static string T(string key, params object[] replacements)
    {
        if (string.IsNullOrEmpty(key))
        {
            return string.Empty;
        }

        string[] parts = key.TrimStart('@').Split('#');
        string text;
        if (!RSProductionData.Get().translationDict.TryGetValue(parts[0], out text))
        {
            text = parts[0];
        }

        for (int i = 1; i + 1 < parts.Length; i += 2)
        {
            text = text.Replace(parts[i], parts[i + 1]);
        }
        for (int i = 0; i + 1 < replacements.Length; i += 2)
        {
            text = text.Replace(replacements[i].ToString(), replacements[i + 1] == null ? string.Empty : replacements[i + 1].ToString());
        }
        return text;
    }
}
