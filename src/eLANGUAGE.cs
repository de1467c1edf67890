/// <summary>
/// Language index of KLanguageManager.
/// </summary>
public enum eLANGUAGE
{
	ENG = 1,
}
