using System.Collections.Generic;

/// <summary>
/// OPTION row: value ranges of one item option.
/// </summary>
public class KOptionData
{
	public int m_index;
	public eOPTION_TYPE m_type;
	public int m_grow;
	public List<float> m_min = new List<float>();
	public List<float> m_max = new List<float>();
	public bool[] m_possibleClass = new bool[10];	// one flag per item type
	public int m_isUsed;
	public eOPTION_CLASS m_optionClass;
	public string m_name;
}
