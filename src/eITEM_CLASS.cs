/// <summary>
/// Item grades, lowest first: code compares (int)class >= LEGEND. MAX is the count.
/// </summary>
public enum eITEM_CLASS
{
	NORMAL,
	RARE,
	LEGEND,
	SET,
	MAX,
}
