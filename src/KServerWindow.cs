/*
 * Shows a server picker. Init applies the saved language before reading the caption text, then
 * UpdateServerList rebuilds the grid with one cell per server, each cell named by its server
 * index. A click parses that name, stores it on the user, runs the window's DoCallback if set and
 * closes the window.
 */
using UnityEngine;

public class KServerWindow : KWindow
{
	UIGrid m_grid;
	UILabel m_caption;

	public KServerWindow()
	{
	}
	
	public override bool Init ()
	{
		// The language is set before the caption's text 3042 is read, so the caption appears in
		// the saved language.
		int languageCode = KMonoSingletonGeneratable<KSettingManager>.Instance.Language;
		KMonoSingletonGeneratable<KLanguageManager>.Instance.SetLanguage(languageCode);
		m_caption = KUtil.FindComponentByName<UILabel>(base.gameObject,"caption");
		m_caption.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3042);
		base.Init();
		
		m_grid = KUtil.FindComponentByName<UIGrid>(base.gameObject, "grid");
		UpdateServerList();		
		return true;
	}

	public void UpdateServerList()
	{
		// Old cells are destroyed first so repeated calls do not stack duplicates; Reposition then
		// lays out the new ones.
		NGUITools.DestroyChildren(m_grid.transform);
		
		int languageCode = KMonoSingletonGeneratable<KSettingManager>.Instance.Language;
		int localTextID = 0;

		localTextID = 7048;
		AddServer(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(localTextID),1,false);

		m_grid.Reposition();
	}

	void AddServer(string serverName,int idx,bool isNew)
	{
		GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_server");
		KUtil.AttachNodeIdentity(m_grid.gameObject,go);
		UILabel label = go.GetComponentInChildren<UILabel>();
		label.text = serverName;
		// The name carries the index that OnClickButton parses back as a ushort.
		go.name = idx.ToString();

		GameObject newTemp = KUtil.FindGameObjectByName(go,"new");
		newTemp.SetActive(isNew);

		UIEventListener.Get(go).onClick = OnClickButton;
	}

	void OnClickButton(GameObject go)
	{
		ushort serverIndex = ushort.Parse(go.name);
		KMonoSingletonGeneratable< KMy>.Instance.User.m_serverIndex = serverIndex;

		PelveVio.EnterW2WorldTask callbackObject = new PelveVio.EnterW2WorldTask(serverIndex);

		if(this.DoCallback != null)
		{
			this.DoCallback();
		}
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(this);
	}
	
	/// <summary>
	/// Maps the device language to a code: Korean 0, Simplified Chinese 2, Traditional Chinese 3,
	/// Japanese 4, and any other language 1.
	/// </summary>
	public int GetGlobalLanguageCode()
	{
		switch(Application.systemLanguage)
		{
		case SystemLanguage.Korean:return 0;
		case SystemLanguage.Japanese:return 4;
		case SystemLanguage.ChineseSimplified:return 2;
		case SystemLanguage.ChineseTraditional:return 3;
		default: return 1;
		}
	}
}
