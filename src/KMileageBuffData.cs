/// <summary>
/// BUFFPOINTTABLE row: buff increase from a point threshold on.
/// </summary>
public class KMileageBuffData
{
	public int m_idx;
	public int m_buffPoint;
	public int m_increaseValue;
}
