/*
 * Lists PvP challengers from KChallengeManager in a scrolling grid, each cell with rank, level,
 * nickname and a fight button. The refresh button asks the server for a new list and then blocks
 * further refreshes for five seconds through the CoWait coroutine, which Release stops. Fight
 * finds the opponent again by hero ID and sends the begin request with that opponent's rank value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KChallengeReadyWindow : KWindow
{
    private UIGrid m_grid;
    private UIScrollView m_scrollView;
    private UILabel m_labTitle;

    private float m_waitTime;

    public override bool Init()
    {
        base.Init();

        m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
        m_scrollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");
        m_labTitle = KUtil.FindComponentByName<UILabel>(gameObject, "text");
        m_labTitle.text = KLanguageManager.Instance.GetUiText(7012);

        var obj = KUtil.FindGameObjectByName(gameObject, "btn_renew");
        UIEventListener.Get(obj).onClick = OnClickRefresh;
        return true;
    }

    public override void UpdateWindow()
    {
        UpdateChallengerList();
    }

    public override void Release()
    {
        StopAllCoroutines();
    }

    private void UpdateChallengerList()
    {
        // Old cells are destroyed first, so each update rebuilds the grid from scratch.
        NGUITools.DestroyChildren(m_grid.transform);

        List<TypeDefine.W2PvPMatchingUserInfo> matchingList = KChallengeManager.Instance.GetMatchingUserInfos();

        // Sorted ascending by rank value, so the lowest rank number is listed first.
        matchingList.Sort((TypeDefine.W2PvPMatchingUserInfo a, TypeDefine.W2PvPMatchingUserInfo b) =>
        {
            return a.m_rankValue.CompareTo(b.m_rankValue);
        });

        for (int i = 0; i < matchingList.Count; ++i)
        {
            TypeDefine.W2PvPMatchingUserInfo matchingUserInfo = matchingList[i];

            GameObject cell = KResourceManager.Instance.GetClone("gui/cell_challenger");
            KUtil.AttachNodeIdentity(m_grid.gameObject, cell);

            UILabel rank = KUtil.FindComponentByName<UILabel>(cell, "rank");
            UILabel level = KUtil.FindComponentByName<UILabel>(cell, "level");
            UILabel nick = KUtil.FindComponentByName<UILabel>(cell, "nick");
            UIButton btnFight = KUtil.FindComponentByName<UIButton>(cell, "btn_fight");
            // The button object is renamed to the hero ID so OnClickFight can recover the opponent
            // from the clicked object alone.
            btnFight.name = matchingUserInfo.m_heroId.ToString();

            rank.text = KString.Format("{0}", matchingUserInfo.m_rankValue);
            level.text = KString.Format("Level {0}", matchingUserInfo.m_heroLevel);

            // A revenge flag of 1 colours the name red; any other value leaves it white.
            if (matchingUserInfo.m_revengeflag == 1)
                nick.text = KString.Format("[ff0000]{0}", matchingUserInfo.m_name);
            else
                nick.text = KString.Format("[ffffff]{0}", matchingUserInfo.m_name);
            btnFight.enabled = true;
            btnFight.gameObject.GetComponentInChildren<UILabel>().text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(139);
            UIEventListener.Get(btnFight.gameObject).onClick = OnClickFight;
        }
        m_grid.Reposition();
        m_scrollView.ResetPosition();
        m_grid.repositionNow = true;
    }

    private void OnClickFight(GameObject go)
    {
        // The parsed ID is matched against the manager's current list; if no entry has that hero
        // ID, no request is sent.
        ulong heroId = ulong.Parse(go.name);

        List<TypeDefine.W2PvPMatchingUserInfo> matchingList = KChallengeManager.Instance.GetMatchingUserInfos();
        for (int i = 0; i < matchingList.Count; ++i)
        {
            TypeDefine.W2PvPMatchingUserInfo matchingUserInfo = matchingList[i];
            if (matchingUserInfo.m_heroId == heroId)
            {
                KNetwork.Instance.REQ_PVP_BEGIN(heroId, matchingUserInfo.m_rankValue);
                return;
            }
        }
    }

    private void OnClickRefresh(GameObject go)
    {
        // While the countdown from the last refresh is still running, a message box is shown
        // instead of sending another request.
        if (m_waitTime > 0)
        {
            KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KLanguageManager.Instance.GetText(200),
                KLanguageManager.Instance.GetText(194),null,null,false);
            return;
        }

        KNetwork.Instance.REQ_CHALLENGE_READY();

        StartCoroutine("CoWait");
    }

    IEnumerator CoWait()
    {
        // Counts five seconds down by KTime.deltaTime, one step per frame; once m_waitTime reaches
        // zero or below, refresh is allowed again.
        m_waitTime = 5.0f;
        while (m_waitTime > 0)
        {
            m_waitTime -= KTime.deltaTime;
            yield return null;
        }
    }
}
