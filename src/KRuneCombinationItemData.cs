using System.Collections.Generic;

/// <summary>
/// RUNEITEMCOMBINATIONTABLE row: rune letters that make an item.
/// </summary>
public class KRuneCombinationItemData
{
	public int m_index;
	public string m_name;
	public string m_desc;
	public int m_itemIdx;
	public int m_itemLevelCondition;
	public List<string> m_words = new List<string>();
}
