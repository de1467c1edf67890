/// <summary>
/// ITEM_RANDOMBOX row: m_itemIndex is drawn when the roll (0..99) lies in m_min..m_max.
/// </summary>
public class KItemRandomBoxData
{
	public int m_index;
	public string m_name;
	public eITEM_CLASS m_class;
	public int m_itemIndex;
	public float m_min;
	public float m_max;
	public int[] m_counts = new int[6];
}
