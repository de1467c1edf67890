/*
 * Plain data row for a buff: its type, unit-kind flags, a duration and two values.
 */
using UnityEngine;

public class KBuffData
{
	public int m_index;
	public eBUFF_TYPE m_type;
	public bool m_isChampion;
	public bool m_isUnique;
	public bool m_isBoss;
	public bool m_isTower;
	public bool m_isHyperChampion;
	public bool m_isHyperUnique;
	public int m_typeIndex;
	public float m_duration;
	public float m_value1;
	public float m_value2;
}
