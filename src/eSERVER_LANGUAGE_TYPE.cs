/// <summary>
/// The server's language code, the language index of KLanguageManager.
/// </summary>
public enum eSERVER_LANGUAGE_TYPE
{
	KOR = 0,
}
