/// <summary>
/// Guild dungeon states: eTOWER_STATE's values plus RESULT; KGuildDungeonManager binds
/// {name}_ENTER/_UPDATE/_EXIT.
/// </summary>
public enum eGUILDDUNGEON_STATE
{
	NONE,
	READY,
	PLAY,
	END,
	CLEAR,
	FAIL,
	RESULT,
	MAX,
}
