/// <summary>
/// Missile movement; KMissile binds {name}_UPDATE by this name.
/// </summary>
public enum eMISSILE_TYPE
{
	STRAIGHT,
	FIXED_POS,
	GUIDED,
	GUIDED_FIXED_Y,
	CHAIN_GUIED,
	TRAP,
}
