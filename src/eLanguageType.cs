/// <summary>
/// Language indexes for KLanguageManager.SetLanguage(int), which takes them as they are (the same
/// numbers as eMULTI_LANG, 0 being Korean).
/// </summary>
public static class eLanguageType
{
	public const int eLanguageType_KO = 0;
	public const int eLanguageType_EN = 1;
	public const int eLanguageType_JP = 2;
	public const int eLanguageType_CH = 3;
}
