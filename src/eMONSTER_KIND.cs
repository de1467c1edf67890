/// <summary>
/// Monster kinds, the ones the ADD_DAMAGE_<kind>_MONSTER options name; the monster table names
/// them.
/// </summary>
public enum eMONSTER_KIND
{
	NORMAL,
	BONE,
	ZOMBIE,
	DEMON,
	ANGEL,
	ANCIENT,
}
