/// <summary>
/// Monster classes; the monster table names them.
/// </summary>
public enum eMONSTER_CLASS_TYPE
{
	NORMAL,
	BOSS,
}
