/// <summary>
/// Damage elements; action and apply XML give them by name. NONE marks no element.
/// </summary>
public enum eELEMENT
{
	NONE,
	PHYSICAL,
	FIRE,
	COLD,
	LIGHTNING,
	POISON,
	LIGHT,
	DARK,
	HELL_FIRE,
	REFLECT,
}
