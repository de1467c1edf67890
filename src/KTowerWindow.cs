/*
 * Tower ranking window with two tabs: the current season, where the player can challenge, and the
 * previous season, where the player can claim a reward. Init wires the tabs and buttons, builds
 * the reward table once and asks the server for ticket info. UpdateWindow redraws the player's own
 * rank, the rank list and the ticket count for the selected tab. Tab clicks only change the rank
 * type and request that ranking from the server.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class KTowerWindow : KWindow
{
    UIGrid                  m_grid                  = null;
    UIScrollView            m_scrollView            = null;
    UIButton                m_btnChallenge          = null;
    UIButton                m_btnReward             = null;
    UILabel                 m_labTicketCnt          = null;
    /// <summary>
    /// Selected tab; chooses which rank data and which buttons UpdateMyRank shows.
    /// </summary>
    eRANK_TYPE              m_rankType;
    UIButton[]              m_tabs                  = new UIButton[2];
    UIGrid                  m_gridReward            = null;

    public KTowerWindow()
    {
    }

    public override bool Init()
    {
        base.Init();

        m_grid                  = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
        m_scrollView            = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");

        GameObject tab          = KUtil.FindGameObjectByName(gameObject, "pos_tab", true);
        for (int i = 0; i < 2; ++i)
        {
            int index           = i+1;
            m_tabs[i]           = KUtil.FindComponentByName<UIButton>(tab, KString.Format("tab{0}", index));
            UIEventListener.Get(m_tabs[i].gameObject).onClick  = OnClickTab;
        }
        // Each tab is renamed to its enum value so OnClickTab can parse the clicked object's name
        // back into the type.
        m_tabs[0].name          = eRANK_TYPE.RANK_TOWER.ToString();
        m_tabs[1].name          = eRANK_TYPE.RANK_TOWER_BEFORE.ToString();

        m_labTicketCnt          = KUtil.FindComponentByName<UILabel>(gameObject, "ticket_count");
        m_btnChallenge          = KUtil.FindComponentByName<UIButton>(gameObject, "btn_challenge");
        UIEventListener.Get(m_btnChallenge.gameObject).onClick = OnClickChallenge;

        m_btnReward             = KUtil.FindComponentByName<UIButton>(gameObject, "btn_reward");
        UIEventListener.Get(m_btnReward.gameObject).onClick = OnClickReward;

        GameObject goHelp          = KUtil.FindGameObjectByName(gameObject, "btn_help", true);
        UIEventListener.Get(goHelp).onClick  = OnClickHelp;

        // Reward rows are built once here, not on each UpdateWindow, because the table comes from
        // static data.
        InitReward();

        // The window opens on the current-season tab.
        m_rankType              = eRANK_TYPE.RANK_TOWER;
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_TOWER_TICKET_INFO();
        return true;
    }

    public override void Complete()
    {
        // Tutorial id 8 is the same one that OnClickHelp loads.
        KMonoSingletonGeneratable<KTutorialManager>.Instance.CheckCompleteTutorial(8u);
    }

    /// <summary>
    /// Order matters only for drawing; each part reads the shared rank type and the player's data.
    /// </summary>
    public override void UpdateWindow()
    {
        // my information
        UpdateMyRank();

        // rank
        UpdateRank();

        // count
        UpdateTicketInfo();
    }

    private void UpdateMyRank()
    {
        GameObject parent           = KUtil.FindGameObjectByName(gameObject, "my_rank", true);
        UILabel labRank             = KUtil.FindComponentByName<UILabel>(parent, "rank");
        UISprite iconLeague         = KUtil.FindComponentByName<UISprite>(parent, "icon");
        UILabel nick                = KUtil.FindComponentByName<UILabel>(parent, "nick");
        UILabel level               = KUtil.FindComponentByName<UILabel>(parent, "level");
        UILabel point               = KUtil.FindComponentByName<UILabel>(parent, "point");

        KRankInfo info              = KMonoSingletonGeneratable<KRankManager>.Instance.GetMyRankInfo(m_rankType);

        switch(m_rankType)
        {
            case eRANK_TYPE.RANK_TOWER:
            {
                m_btnChallenge.gameObject.SetActive(true);
                // Disabled then enabled, so the button ends enabled after passing through a state
                // change even if it already was.
                m_btnChallenge.isEnabled = false;
                m_btnChallenge.isEnabled = true;
                m_btnReward.gameObject.SetActive(false);
                // A missing entry or rank 0 means unranked: "-", 0 points and the icon for rank 0.
                if(info == null || info.m_rank == 0)
                {
                    labRank.text            = "-";
                    point.text              = KString.Format("{0} P", 0);
                    iconLeague.spriteName   = KRankManager.GetLeaguIconName(0);
                }
                else
                {
                    labRank.text            = KString.Format("{0}", info.m_rank);
                    // The points shown are the floor number reached.
                    point.text              = KString.Format("{0} P", info.m_floorNumber);
                    iconLeague.spriteName   = KRankManager.GetLeaguIconName(info.m_rank);
                    nick.text               = (KMonoSingletonGeneratable<KMy>.Instance.User.m_name);
                    level.text              = KString.Format("Level {0}", (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level));
                }
            }break;
            case eRANK_TYPE.RANK_TOWER_BEFORE:
            {
                m_btnChallenge.gameObject.SetActive(false);
                m_btnReward.gameObject.SetActive(true);
                if(info == null || info.m_rank == 0)
                {
                    labRank.text            = "-";
                    point.text              = KString.Format("{0} P", 0);
                    iconLeague.spriteName   = KRankManager.GetLeaguIconName(0);
                    // Unranked players never see the reward button for the previous season.
                    m_btnReward.gameObject.SetActive(false);
                }
                else
                {
                    labRank.text            = KString.Format("{0}", info.m_rank);
                    point.text              = KString.Format("{0} P", info.m_floorNumber);
                    iconLeague.spriteName   = KRankManager.GetLeaguIconName(info.m_rank);
                    nick.text               = (KMonoSingletonGeneratable<KMy>.Instance.User.m_name);
                    level.text              = KString.Format("Level {0}", (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level));

                    // A reward flag of 1 hides the button; any other value shows it.
                    if (KMonoSingletonGeneratable<KMy>.Instance.User.m_prevInfo.m_rewardFlag == 1)
                    {
                        m_btnReward.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_btnReward.gameObject.SetActive(true);
                        m_btnReward.isEnabled = false;
                        m_btnReward.isEnabled = true;
                    }
                }
            }break;
        }
    }

    public void UpdateTicketInfo()
    {
        // Shown against a fixed maximum of 5.
        m_labTicketCnt.text = KString.Format("{0} / {1}", 
                KMonoSingletonGeneratable<KMy>.Instance.User.m_towerInfo.m_ticketCount,
                5);
    }

    private void InitReward()
    {
        m_gridReward = KUtil.FindComponentByName<UIGrid>(base.gameObject, "grid_reward");
        UIScrollView sv = KUtil.FindComponentByName<UIScrollView>(base.gameObject, "sv_reward");
        NGUITools.DestroyChildren(m_gridReward.transform);
        for (int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_towerRewardTable.Count; ++i)
        {
            KTowerRewardData data = KMonoSingletonGeneratable<KDataManager>.Instance.m_towerRewardTable[i];
            AddRewardInfo(data);
        }
        m_gridReward.Reposition();
        sv.ResetPosition();

        // Asks the grid to lay out again on its next update as well as now.
        m_gridReward.repositionNow = true;
    }

    private void AddRewardInfo(KTowerRewardData info)
    {
        GameObject clone        = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_tower_reward");
        UILabel labRank         = KUtil.FindComponentByName<UILabel>(clone, "rank");
        // Range text: begin 3 and end 3 gives "3", begin 101 and end 0 gives "101 ~" (open-ended),
        // and begin 4 and end 10 gives "4 ~ 10".
        if (info.m_beginRank != info.m_endRank)
        {
            if (info.m_endRank == 0)
                labRank.text = KString.Format("{0} ~", info.m_beginRank);
            else
                labRank.text = KString.Format("{0} ~ {1}", info.m_beginRank, info.m_endRank);
        } else
            labRank.text = KString.Format("{0}", info.m_beginRank);
        // Each cell has four slots named item_1 to item_4, filled from the same positions in the
        // index and count arrays.
        for (int i = 0; i < 4; ++i)
        {
            int index           = i + 1;
            GameObject item     = KUtil.FindGameObjectByName(clone, KString.Format("item_{0}", index), true);
            UITexture img       = KUtil.FindComponentByName<UITexture>(item, "bonus_img");
            UILabel labCount    = KUtil.FindComponentByName<UILabel>(item, "bonus_count");
            int itemindex       = info.m_itemIndexs[i];
            int itemcount       = info.m_itemCounts[i];
            // A slot with count 0 or less is hidden; otherwise its icon is loaded from Resources
            // at texture/icon/<image>.
            if (itemcount > 0) {
                item.SetActive(true);
                KItemData data      = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemindex);
                img.mainTexture     = Resources.Load(KString.Format("texture/icon/{0}", data.m_image)) as Texture;
                labCount.text       = KString.Format("x {0}", itemcount);
            }
            else
                item.SetActive(false);
        }
        KUtil.AttachNodeIdentity(m_gridReward.gameObject, clone);
    }

    /// <summary>
    /// Sorts all of the manager's lists first, so rows come out in sorted order; a null list leaves
    /// the grid empty.
    /// </summary>
    void UpdateRank()
    {
        NGUITools.DestroyChildren(m_grid.transform);
        KMonoSingletonGeneratable<KRankManager>.Instance.Sort();
        List<KRankInfo> rankList = KMonoSingletonGeneratable<KRankManager>.Instance.GetRankList(m_rankType);
        if(rankList != null)
        {
            for(int i = 0; i < rankList.Count; ++i)
            {
                KRankInfo info  = rankList[i];
                AddRankInfo(info);
            }
        }
        m_grid.Reposition();
        m_scrollView.ResetPosition();

        // Asks for one more layout on the grid's next update.
        m_grid.repositionNow = true;
    }

    void AddRankInfo(KRankInfo info)
    {
        GameObject clone        = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_rank_tower");
        UILabel rank            = KUtil.FindComponentByName<UILabel>(clone, "rank");
        UISprite icon           = KUtil.FindComponentByName<UISprite>(clone, "icon");
        UILabel nick            = KUtil.FindComponentByName<UILabel>(clone, "nick");
        UILabel level           = KUtil.FindComponentByName<UILabel>(clone, "level");
        UILabel point           = KUtil.FindComponentByName<UILabel>(clone, "point");
        
        rank.text               = info.m_rank.ToString();
        icon.spriteName         = KRankManager.GetLeaguIconName(info.m_rank);
        nick.text               = info.m_nickName;
        level.text              = KString.Format("Level {0}", info.m_level);
        point.text              = KString.Format("{0} P", info.m_floorNumber);

        KUtil.AttachNodeIdentity(m_grid.gameObject, clone);
    }

    public void OnClickTab(GameObject go)
    {
        // Enum.Parse relies on the tab names set in Init, and throws if the clicked object has any
        // other name.
        m_rankType = (eRANK_TYPE)Enum.Parse(typeof(eRANK_TYPE), go.name);
        // Requests page 1 of the chosen ranking; this method does not redraw the window itself.
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RANK(m_rankType, 1);
    }

    public void OnClickChallenge(GameObject go)
    {
        // With no tickets, a message box is shown and no request is sent.
        if(KMonoSingletonGeneratable<KMy>.Instance.User.m_towerInfo.m_ticketCount < 1)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(42));
            return;
        }
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_TOWER();
    }
    public void OnClickReward(GameObject go)
    {
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_TOWER_REWARD();
    }

    public void OnClickHelp(GameObject go)
    {
        KMonoSingletonGeneratable<KTutorialManager>.Instance.Load(8u);
    }
}
