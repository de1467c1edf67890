/// <summary>
/// RUNESLOTTYPE row.
/// </summary>
public class KRuneSlotData
{
	public int m_index;
	public int m_typeIdx;
	public string m_slotImageName;
}
