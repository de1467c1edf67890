/// <summary>
/// Conversions between the item enums.
/// </summary>
public static class KParse
{
	/// <summary>
	/// Gear types share their numbers and names with the equip slots (WEAPON 0 … WING 8), the same
	/// rule that sets KItem.m_slotIndex to the item type. Other types give a value no slot holds.
	/// </summary>
	public static eITEM_SLOT GetItemSlotByItemType(eITEM_TYPE type)
	{
		return (eITEM_SLOT)type;
	}
}
