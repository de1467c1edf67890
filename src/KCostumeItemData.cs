using System.Collections.Generic;

/// <summary>
/// ITEM_COSTUME row.
/// </summary>
public class KCostumeItemData
{
	public int m_index;
	public string m_name;
	public int m_langItemIdx;
	public string m_fileName;	// model/skin/{0}
	public string m_icon;	// texture/icon/skin/{0}
	public string m_picture;	// texture/icon/picture/{0}
	public string m_desc;
	public int m_actionIdx;
	public string m_skillVFxFilename;
	public float m_headupHeight;
	public float m_cameraHeight;
	public List<int> m_options;	// null when the row has no option
}
