/// <summary>
/// Item types. The first eight are the gear types the extract settings keep one flag for
/// (KExtractDetailWindow), WEAPON first; the gear types 0-8 share their numbers with eITEM_SLOT
/// (KItem.m_slotIndex is set to the type). Packets carry the number, tables the name.
/// </summary>
public enum eITEM_TYPE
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
	CONSUMABLE,
	RUNE,
}
