/// <summary>
/// ITEM_RUNE row.
/// </summary>
public class KRuneItemData : KItemData
{
	public string m_description;
	public int m_runeBuffIndex;
	public bool m_isExistLevel;
	public int m_slotTypeIdx;
}
