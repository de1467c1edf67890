using UnityEngine;

/// <summary>
/// One placed spot of an agent zone (gate, start, goal, monster gen...), saved as ID, type and
/// position.
/// </summary>
public class KSpotData
{
	public int			m_ID;
	public eSPOT_TYPE	m_type;
	public Vector3		m_pos;

	public void Init(int ID, eSPOT_TYPE type, Vector3 pos)
	{
		m_ID = ID;
		m_type = type;
		m_pos = pos;
	}
}
