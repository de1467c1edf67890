/// <summary>
/// ITEM_SET row.
/// </summary>
public class KItemSetData
{
	public int m_index;
	public string m_setName;
	public int m_langIdx;
	public short m_setCount;
	public int[] m_setOptions = new int[7];
}
