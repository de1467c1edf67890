/// <summary>
/// Equip slots, named and numbered like the gear types of eITEM_TYPE; the character window's
/// equip cells are named "0" to "8". The server's equip slot is this number plus one.
/// </summary>
public enum eITEM_SLOT
{
	WEAPON,
	ARMOR,
	HELMET,
	BOOTS,
	GLOVES,
	NECKLACE,
	EARRING,
	RING,
	WING,
}
