/*
 * Shows challenge reward tiers in a grid, switched by two tabs. Each tab's object name is the text
 * of an eREWARD_TYPE value, which OnClickTab parses back to choose the list and rebuild it. The
 * NUMBER type adds one cell per row of the challenge reward table; LEAGUE adds no cells, leaving
 * the grid empty.
 */
using UnityEngine;

public class KChallengeRewardWindow : KWindow
{
    private UIGrid m_grid;
    private UIScrollView m_scrollView;
    private eREWARD_TYPE m_rewardType;
    private UIButton[] m_tabs = new UIButton[2];

    public override bool Init()
    {
        base.Init();

        m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
        m_scrollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");

        GameObject go = KUtil.FindGameObjectByName(gameObject, "pos_tab");

        for (int i = 0; i < 2; ++i)
        {
            int index = i + 1;
            // Tabs are found by the names tab1 and tab2; the index names given in this loop are
            // replaced just below by enum names.
            m_tabs[i] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("tab{0}", index));
            UIEventListener.Get(m_tabs[i].gameObject).onClick = OnClickTab;
            m_tabs[i].name = i.ToString();
        }

        // These names must match eREWARD_TYPE member names exactly, or Enum.Parse in OnClickTab
        // throws.
        m_tabs[0].name = eREWARD_TYPE.NUMBER.ToString();
        m_tabs[1].name = eREWARD_TYPE.LEAGUE.ToString();

        m_rewardType = eREWARD_TYPE.NUMBER;

        return true;
    }

    public override void UpdateWindow()
    {
        UpdateRewardList();
    }

    private void UpdateRewardList()
    {   
        NGUITools.DestroyChildren(m_grid.transform);

        switch( m_rewardType )
        {
            case eREWARD_TYPE.NUMBER:
                for( int i=0; i < KDataManager.Instance.m_challengeRewardTable.Count; ++i )
                {
                    KChallengeRewardData rewardData = KDataManager.Instance.m_challengeRewardTable[i];
                    AddRewardInfo(rewardData);
                }
                break;

            case eREWARD_TYPE.LEAGUE:
                break;
        }

        m_scrollView.ResetPosition();
        m_grid.Reposition();
    }
    
    private void AddRewardInfo(KChallengeRewardData info)
    {
        GameObject go = KResourceManager.Instance.GetClone("gui/cell_tower_reward");

        UILabel rank = KUtil.FindComponentByName<UILabel>(go, "rank");

        // Equal ends give one number and an end of 0 means open-ended. Example: 11 and 20 give "11
        // ~ 20", while 101 and 0 give "101 ~".
        if (info.m_beginRank != info.m_endRank)
        {
            if( info.m_endRank == 0 )
                rank.text = KString.Format("{0} ~", info.m_beginRank);
            else
                rank.text = KString.Format("{0} ~ {1}", info.m_beginRank, info.m_endRank);
        }
        else
        {
            rank.text = KString.Format("{0}", info.m_beginRank);
        }

        // Each cell has four reward slots read from the parallel arrays m_itemIndexs and
        // m_itemCounts; a slot whose count is zero or less is hidden.
        for(int i=0; i<4; ++i)
        {
            int index = i + 1;
            GameObject itemObj = KUtil.FindGameObjectByName(go, KString.Format("item_{0}", index));
            UITexture bonus_img = KUtil.FindComponentByName<UITexture>(itemObj, "bonus_img");
            UILabel bonus_count = KUtil.FindComponentByName<UILabel>(itemObj, "bonus_count");

            int itemIndex = info.m_itemIndexs[i];
            int itemCount = info.m_itemCounts[i];

            if (itemCount > 0)
            {
                itemObj.SetActive(true);
                KItemData itemData = KDataManager.Instance.GetItemData(itemIndex);
                bonus_img.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as Texture;
                bonus_count.text = KString.Format("x {0}", itemCount);
            }
            else
            {
                itemObj.SetActive(false);
            }
        }

        // The cell is attached to the grid only after it is filled; UpdateRewardList repositions
        // the grid once all cells are added.
        KUtil.AttachNodeIdentity(m_grid.gameObject, go);
    }

    public void OnClickTab( GameObject go )
    {
        m_rewardType = (eREWARD_TYPE)System.Enum.Parse(typeof(eREWARD_TYPE), go.name);
        UpdateRewardList();
    }
}
