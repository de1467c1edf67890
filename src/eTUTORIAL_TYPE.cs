/// <summary>
/// Tutorial ids for KTutorialManager.CheckCompleteTutorial(uint). The others are written as
/// numbers (1 first floor, 2 cube mix, 3 rune item, 4 item book, 5 mastery, 6 level dungeon,
/// 8 tower, 9 PvP); the rune window's own tutorial is the rune book's.
/// </summary>
public static class eTUTORIAL_TYPE
{
	public const uint ICONFIRM_RUNEWORD = 7;
}
