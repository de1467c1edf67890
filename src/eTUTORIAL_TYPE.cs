/// <summary>
/// Tutorial ids for KTutorialManager.CheckCompleteTutorial(uint). The others are written as
/// numbers (1 lobby, 2 cube mix, 3 rune item, 4 item book, 5 mastery, 7 rune book, 8 tower);
/// 6 is the one left for the rune word window.
/// </summary>
public static class eTUTORIAL_TYPE
{
	public const uint ICONFIRM_RUNEWORD = 6;
}
