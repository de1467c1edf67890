/// <summary>
/// The server's equip and rune slot field: NONE (0) is not in a slot, others are the slot plus one.
/// </summary>
public enum ePART_CODE
{
	NONE,
}
