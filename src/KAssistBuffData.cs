/*
 * Plain data record for an assist buff: type, description, sprite name, language index and a list
 * of integer values.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 도우미
/// </summary>
public class KAssistBuffData
{
	public int m_index;
	public string m_type;
	public string m_desc;
	public string m_spriteName;
	public int m_langIdx;
	public List<int> m_values;//( value_1 ~ value_5 )
}
