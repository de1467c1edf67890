/// <summary>
/// Weapon kinds; the item tables name them.
/// </summary>
public enum eITEM_SUBTYPE
{
	MELEE,
	GUN,
}
