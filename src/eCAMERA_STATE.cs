/// <summary>
/// Camera setups of KCameraManager.
/// </summary>
public enum eCAMERA_STATE
{
	LOBBY_READY,
	LOBBY,
	GAME,
}
