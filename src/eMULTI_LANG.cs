/// <summary>
/// Language table keys, the language index of KLanguageManager (0 is Korean, which the
/// tables carry no column for). 1 is English: the ordinal texts for language 1 are English.
/// </summary>
public enum eMULTI_LANG
{
	ENGLISH = 1,
	JAPANESE,
	CHINESESIMPLIFIED,
	CHINESETRADITIONAL,
}
