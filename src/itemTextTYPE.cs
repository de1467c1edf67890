/// <summary>
/// Keys of the item text table for the generic item words, passed to
/// KLanguageManager.GetItemText(int).
/// </summary>
public static class itemTextTYPE
{
	public const int RUNE = 0;
}
