/// <summary>
/// Interface languages: EN is 0 and ZHTW is 1.
/// </summary>
public enum LanguageId
{
    EN,
    ZHTW
}
