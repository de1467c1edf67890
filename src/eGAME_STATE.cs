/// <summary>
/// Dungeon floor states; TalreLorManager and KLevelDungeonManager bind {name}_ENTER/_UPDATE/_EXIT.
/// </summary>
public enum eGAME_STATE
{
	NONE,	// before the first SetNextState, so the first state's ENTER runs
	READY,
	FLOOR_START,
	FLOOR_PLAY,
	FLOOR_WAIT,
	FLOOR_TELEPORT,
	FLOOR_CLEAR,
	FLOOR_NEXT,
	PORTAL,
	FAIL,
	GAME,
	LOBBY,
}
