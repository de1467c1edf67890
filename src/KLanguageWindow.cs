/*
 * Lists languages from KDataManager.m_languageKindTable as grid cells. Each cell is named with its
 * table index. Init sets the caption from UI text 7010 and builds the list with
 * UpdateLanguageList2. Clicking a cell opens an OK/Cancel box. OK constructs
 * PelveVio.UpdateLanguageCodeTask with that index, invokes DoCallback if it is set and pops the
 * window, while Cancel calls OnClickClose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KLanguageWindow : KWindow
{
	private UIGrid m_grid;
	private UILabel m_labCaption;

	public override bool Init ()
	{
		base.Init ();

		m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
		m_labCaption = KUtil.FindComponentByName<UILabel>(gameObject, "caption");
		m_labCaption.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7010);

        UpdateLanguageList2();

		return true;
	}

	public void UpdateLanguageList()
	{
		NGUITools.DestroyChildren(m_grid.transform);

		// Only row 0 of the table gets a cell; every other index is skipped.
		for(int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_languageKindTable.Count; i++)
		{
			if (i != 0)
				continue;

			string kind = KMonoSingletonGeneratable<KDataManager>.Instance.m_languageKindTable[i];

			GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_lang");
			KUtil.AttachNodeIdentity(m_grid.gameObject, go);

			UILabel lab = go.GetComponentInChildren<UILabel>();
			lab.text = kind;
			go.name = KString.Format("{0}", i);
			UIEventListener.Get(go).onClick = OnClickButton;
		}

		m_grid.Reposition();
	}

    /// <summary>
    /// Puts the current language first, followed by the remaining indices 1, 3 and 4 in ascending
    /// order.
    /// </summary>
    public void UpdateLanguageList2()
    {
        NGUITools.DestroyChildren(m_grid.transform);

        string kind;

        int currectLanguageIndex = KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex;
        List<int> restIndexList = new List<int>() { 1, 3, 4 };
        // If the current index is 3, this leaves [1, 4] and the list becomes [3, 1, 4]. An index
        // outside {1, 3, 4}, such as 0, removes nothing and gives four cells: [0, 1, 3, 4].
        restIndexList.Remove(currectLanguageIndex);
        restIndexList.Sort();

        List<int> iterList = new List<int>();
        iterList.Add(currectLanguageIndex);
        for (int i = 0; i < restIndexList.Count;i++ )
            iterList.Add(restIndexList[i]);

        for (int i = 0; i < iterList.Count;i++ )
        {
            int index = iterList[i];
            // The index is used directly in the table, so it has to be within the table's range.
            kind = KMonoSingletonGeneratable<KDataManager>.Instance.m_languageKindTable[index];            

            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_lang");
            KUtil.AttachNodeIdentity(m_grid.gameObject, go);

            UILabel lab = go.GetComponentInChildren<UILabel>();
            lab.text = kind;
            // The click handler parses this name back into the language index.
            go.name = KString.Format("{0}", index);

            UIEventListener.Get(go).onClick = OnClickButton;
        }

        m_grid.Reposition();
    }

	void OnClickButton(GameObject go)
	{

        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL,
                                                                KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
																KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(239), 
                                                        delegate(GameObject sender) 
                                                        { 
                                                            // Parses the index when OK is pressed, using the
                                                            // cell captured in this closure, not at the time of
                                                            // the click.
                                                            int index = int.Parse(go.name);

                                                            PelveVio.UpdateLanguageCodeTask task = new PelveVio.UpdateLanguageCodeTask(index);
                                                            if (DoCallback != null)
                                                                DoCallback();
                                                            // Pops this window instance after the task and the
                                                            // callback.
                                                            KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(this);
                                                        },
                                                         delegate(GameObject sender) { OnClickClose(go); },
                                                         false);
	}
}
