using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens the help window on a group of help pages from the HELP table.
/// </summary>
public class KHelpSystem : KMonoSingletonGeneratable<KHelpSystem>
{
	public void Init()
	{
	}

	/// <summary>
	/// Does nothing when the table has no pages for helpIndex. With pause the game is paused until
	/// the window closes (KHelpWindow.Close resumes it).
	/// </summary>
	public void OpenHelp(int helpIndex, bool pause)
	{
		List<KHelpData> datas = KMonoSingletonGeneratable<KDataManager>.Instance.GetHelpDataGroup(helpIndex);
		if (null == datas || 0 == datas.Count)
			return;

		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIHelp();
		KMonoSingletonGeneratable<KGUI>.Instance.HelpWindow.SetHelpData(datas);

		if (pause)
			KMonoSingleton<KApp>.Instance.Pause();
	}

	/// <summary>
	/// Help pages grouped under an item index, shown with that item's name.
	/// </summary>
	public void OpenHelpByItemIndex(int itemIndex, bool pause)
	{
		List<KHelpData> datas = KMonoSingletonGeneratable<KDataManager>.Instance.GetHelpDataGroup(itemIndex);
		if (null == datas || 0 == datas.Count)
			return;

		string itemName = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(itemIndex);

		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIHelp();
		KMonoSingletonGeneratable<KGUI>.Instance.HelpWindow.SetHelpDataItemByIndex(datas, itemName);

		if (pause)
			KMonoSingleton<KApp>.Instance.Pause();
	}
}
