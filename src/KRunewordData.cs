using System.Collections.Generic;

/// <summary>
/// RUNECOMBINATIONTABLE row: rune letters that make a rune.
/// </summary>
public class KRunewordData
{
	public int m_index;
	public string m_name;
	public string m_desc;
	public List<string> m_words = new List<string>();
	public int m_itemIndexLegend;
	public int m_itemIndexRare;
	public int m_itemIndexNormal;
}
