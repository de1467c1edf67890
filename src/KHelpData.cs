using System.Collections.Generic;

/// <summary>
/// HELP row: one page of a help group.
/// </summary>
public class KHelpData
{
	public string m_title;
	public int m_langIdx;
	public string m_imageName;	// texture/help/{0}
	public Dictionary<int, string> m_descriptions = new Dictionary<int, string>();	// text by language index
}
