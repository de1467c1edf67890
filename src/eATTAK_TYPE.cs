/// <summary>
/// How a hit was delivered: in melee or by a missile.
/// </summary>
public enum eATTAK_TYPE
{
	MELEE,
	MISSILE,
}
