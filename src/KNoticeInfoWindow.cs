/*
 * Shows notice entries as alternating title and content rows. Init caches the window, title, close
 * button label and option grid, and sets the title and confirm texts from UI texts 612 and 3.
 * UpdateWindow leaves the existing rows untouched when the notice list is null or empty. Otherwise
 * it clears the grid and adds two cells per notice: the title with its mark shown, then the
 * contents with the mark hidden. Example: three notices give six rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class KNoticeInfoWindow : KWindow
{
    UILabel m_labTitle;
	UILabel m_labConfirm;

	UIButton	m_BtnConfirm;
	GameObject	m_goWindow;
    UIGrid      m_gridOption;
    public KNoticeInfoWindow()
	{
	}
	
	public override bool Init()
	{
		base.Init();

		m_goWindow						= KUtil.FindGameObjectByName(gameObject,"window");
        m_labTitle                      = KUtil.FindComponentByName<UILabel>(m_goWindow,"title");
        m_BtnConfirm                    = KUtil.FindComponentByName<UIButton>(m_goWindow, "btn_close");
        m_labConfirm                    = KUtil.FindComponentByName<UILabel>(m_BtnConfirm.gameObject, "label");

        m_labTitle.text                 = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(612);
        m_labConfirm.text               = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3);

        m_gridOption                    = m_gridOption = KUtil.FindComponentByName<UIGrid>(gameObject, "grid_option");

		return true;
	}

    public override void UpdateWindow()
    {
        List<KNoticeInfoManager.NewFeature> noticeInfoLists = KMonoSingletonGeneratable<KNoticeInfoManager>.Instance.NoticeInfoLists;
        if (noticeInfoLists == null || noticeInfoLists.Count == 0)
            return;

        NGUITools.DestroyChildren(m_gridOption.transform);
        // Unity defers Destroy until the end of the frame, so detaching the children keeps the old
        // rows out of the Reposition below.
        m_gridOption.transform.DetachChildren();

        for (int i = 0; i < noticeInfoLists.Count; i++)
        {
            AddCellOption(noticeInfoLists[i].m_title, true);
            AddCellOption(noticeInfoLists[i].m_contents, false);
        }

        m_gridOption.Reposition();
    }

    /// <summary>
    /// Each cell's label is forced to font size 25 and 620 by 200. The first child sprite becomes a
    /// 12 by 12 "btn_item_2" mark, and isVisibleMark turns it on or off.
    /// </summary>
    void AddCellOption(string text, bool isVisibleMark = true)
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_itemOp");
        KUtil.AttachNodeIdentity(m_gridOption.gameObject, go);

        UILabel uIlab = go.GetComponent<UILabel>();
        uIlab.fontSize = 25;
        uIlab.width = 620;
        uIlab.height = 200;
        uIlab.text = text;

        UISprite mark = go.GetComponentInChildren<UISprite>();
        mark.width = 12;
        mark.height = 12;
        mark.spriteName = "btn_item_2";
        mark.gameObject.SetActive(isVisibleMark);
    }
}
