/*
 * Ranking and recommendation windows. KRankWindow rebuilds a grid of rank cells from
 * KRankManager's current list on each UpdateWindow and writes the player's own entry into a
 * separate fixed object. A tab click stores the rank type parsed from the tab's name and sends a
 * rank request. KRecommendWindow sends the nickname typed into its input field in a recommend
 * request. Its OK and Cancel buttons are wired by a coroutine one second after Init.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class KRankWindow : KWindow {
    private UIGrid m_grid;
    private UIScrollView m_scrollView;
    private GameObject m_goMyRank;
    private UIButton[] m_tabs = new UIButton[2];

    public override bool Init()
    {
        base.Init();

        m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
        m_scrollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");

        GameObject go = KUtil.FindGameObjectByName(gameObject, "pos_tab", true);

        for (int i=0;i<2;i+=1)
        {
            int render = i + 1;
            m_tabs[i] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("tab{0}", render));
            UIEventListener.Get(m_tabs[i].gameObject).onClick = OnClickTab;
            m_tabs[i].name = i.ToString();
        }

        // The index names set in the loop are replaced here with enum member names, because
        // OnClickTab turns the clicked tab's name back into an eRANK_TYPE with Enum.Parse.
        m_tabs[0].name = eRANK_TYPE.RANK_DUNGEON.ToString();
        m_tabs[1].name = eRANK_TYPE.RANK_LEVEL.ToString();

        m_goMyRank = KUtil.FindGameObjectByName(gameObject, "my_rank", true);

      
        return true;
    }

    public override void UpdateWindow()
    {
        UpdateRank();
    }

    void UpdateRank()
    {
        // Old cells are destroyed first; without this, every update would append another copy of
        // the list.
        NGUITools.DestroyChildren(m_grid.transform);

        KRankInfo info = KRankManager.Instance.GetCurrentMyRankInfo();
        // The player's entry goes into the fixed my_rank object, not the grid; with no info it
        // keeps whatever it showed before.
        if (info != null) { SetRankInfo(info, m_goMyRank); }
        // Sorting runs before the list is read, so cells are created in the manager's sorted
        // order.
        KRankManager.Instance.Sort();

        // 리스트 초기화

        List<KRankInfo> listRank = KRankManager.Instance.GetCurrentRankList();
        if (listRank != null)
        {
            for (int i=0;i<listRank.Count;i+=1)
            {
                KRankInfo rank_info = listRank[i];
                AddRankInfo(rank_info);
            }
        }

        
        

        // Lays out the new cells and returns the scroll view to its start; repositionNow asks the
        // grid to lay out again on its next update.
        m_grid.Reposition();
        m_scrollView.ResetPosition();
        m_grid.repositionNow = true;
    }

    void AddRankInfo(KRankInfo info, bool my=false)
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_rank");
        SetRankInfo(info, go);
        KUtil.AttachNodeIdentity(m_grid.gameObject, go);
    }

    void SetRankInfo(KRankInfo info, GameObject go)
    {
        UILabel labRank = KUtil.FindComponentByName<UILabel>(go, "rank");
        UISprite iconRank = KUtil.FindComponentByName<UISprite>(go, "icon");
        UILabel labNick = KUtil.FindComponentByName<UILabel>(go, "nick");
        UILabel labRecord = KUtil.FindComponentByName<UILabel>(go, "record");

        labRank.text = NumberToString(info.m_rank);
        iconRank.spriteName = KRankManager.GetLeaguIconName(info.m_rank);
        labNick.text = info.m_nickName;

        // Record text follows the current tab: dungeon rank shows the floor plus a localized word,
        // and any other type shows the level, e.g. level 12 gives "12 Lv".
        if (KRankManager.Instance.CurrentType == eRANK_TYPE.RANK_DUNGEON)
        {
            labRecord.text = KString.Format("{0} {1}",NumberToString(info.m_floorNumber), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(163));
        }
        else
        {
            labRecord.text = KString.Format("{0} Lv", NumberToString(info.m_level));
        }
    }

    /// <summary>
    /// Zero is shown as "-", so a 0 rank, floor or level reads "-"; 15 gives "15".
    /// </summary>
    string NumberToString(int number)
    {
        string strNum;
        if (number == 0){strNum = "-";}
        else{strNum = number.ToString();}
        return strNum;
    }

    void OnClickTab(GameObject go)
    {
        // go.name must be an eRANK_TYPE member name, as set in Init; any other name makes
        // Enum.Parse throw ArgumentException.
        KRankManager.Instance.CurrentType = (eRANK_TYPE)(System.Enum.Parse(typeof(eRANK_TYPE), go.name));

        // 랭킹 리스트 받아오기
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RANK(1);
    }
}

public class KRecommendWindow : KWindow 
{
    UIInput m_input;

    public override bool Init()
    {
        base.Init();

        m_input = KUtil.FindComponentByName<UIInput>(gameObject, "input");
        EventDelegate.Add(m_input.onSubmit, OnInputSubmit);

        StartCoroutine(CoWaiting());

        return true;
    }

    /// <summary>
    /// Reads the label's displayed text rather than the input value, so while the fixed prompt text
    /// is showing the method returns silently.
    /// </summary>
    public void OnClickOK(GameObject go)
    {
        string input = m_input.label.text;
        if (input.Equals("추천인 닉네임을 입력하세요.")) { return; }
        // An empty nickname shows an OK message box and no request is sent.
        if(string.IsNullOrEmpty(input))
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(37));
            return;
        }

        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RECOMMEND(input);
    }

    public void OnClickCancel(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// Replaces the submitted text with the KUtil.GetValidationString result; empty input is left
    /// as is.
    /// </summary>
    void OnInputSubmit()
    {
        string strInput = m_input.value;
        if (string.IsNullOrEmpty(strInput)) { return; }

        string strValidation = KUtil.GetValidationString(strInput);
        m_input.value = strValidation;
    }
    void OnInputChange()
    {
        string strInput = m_input.value;
        if (string.IsNullOrEmpty(strInput)) { return; }

        string strValidation = KUtil.GetValidationString(strInput);
        m_input.value = strValidation;
    }

    /// <summary>
    /// Clicks on btn_0 and btn_1 reach no handler from this window until the one-second wait has
    /// passed.
    /// </summary>
    IEnumerator CoWaiting()
    {
        yield return new WaitForSeconds(1);
        GameObject go = KUtil.FindGameObjectByName(gameObject, "btn_0", true);
        UIEventListener.Get(go).onClick = OnClickOK;

        go = KUtil.FindGameObjectByName(gameObject, "btn_1", true);
        UIEventListener.Get(go).onClick = OnClickCancel;
    }
}
