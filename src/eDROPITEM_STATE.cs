/// <summary>
/// Dropped item states; KDropItem binds {name}_ENTER/_UPDATE/_EXIT.
/// </summary>
public enum eDROPITEM_STATE
{
	NONE,	// before the first SetNextState, so DROP_ENTER runs
	DROP,
	STAY,
	PICKUP,
	DISAPPEAR,
}
