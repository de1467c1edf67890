/// <summary>
/// Option grades; LEGEND options are shown apart.
/// </summary>
public enum eOPTION_CLASS
{
	NORMAL,
	LEGEND,
}
