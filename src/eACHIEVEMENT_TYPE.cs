/// <summary>
/// Achievement kinds; the ACHIEVEMENT table names them and packets carry the number.
/// </summary>
public enum eACHIEVEMENT_TYPE
{
	KILL_MONSTER,
	CLEAR_FLOOR,
	LEVEL_UP,
}
