/// <summary>
/// HOLY_ITEMS row: one entry of the item book.
/// </summary>
public class KHolyItemData
{
	public int m_idx;
	public string m_name;
	public int m_itemIndex;
	public int m_optionIndex;
}
