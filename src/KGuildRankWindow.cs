/*
 * Shows a guild dungeon ranking for one of three tabs. Each tab's GameObject name is set to a
 * ranking type; a click parses that name into KGuildManager.CurrentType, and
 * UpdateGuildDungeonRank rebuilds the list. The rebuild sorts through the manager, reads the
 * current list and assigns ranks in list order. It then adds one cell per entry and fills the
 * separate my-rank panel from the entry whose nickname matches the user's name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class KGuildRankWindow : KWindow
{
    UIGrid      m_grid;
    UIScrollView m_scrollView;
    GameObject m_goMyRank;

    private UIButton[] m_tabs = new UIButton[ 3 ];


    public KGuildRankWindow()
    {
    }

    public override bool Init()
    {
        base.Init();

        m_grid       = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
        m_scrollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");

        GameObject tab = KUtil.FindGameObjectByName( gameObject, "pos_tab", true );

        for( int i = 0 ; i < 3 ; ++i )
        {
            int nTab = i + 1;
            m_tabs[ i ] = KUtil.FindComponentByName<UIButton> (gameObject, KString.Format("tab{0}", nTab ) );
            UIEventListener.Get (m_tabs[ i ].gameObject).onClick = OnClickTab;
            // These index names are overwritten just below with enum names.
            m_tabs[ i ].name = i.ToString();
        }

        // The names must match eRANK_GUILD_DUNGEON_TYPE members exactly, because OnClickTab passes
        // them to Enum.Parse, which throws on any other string.
        m_tabs[ 0 ].name = eRANK_GUILD_DUNGEON_TYPE.ACTIVE_ACCUM.ToString();
        m_tabs[ 1 ].name = eRANK_GUILD_DUNGEON_TYPE.ACTIVE_DUNGEON.ToString();
        m_tabs[ 2 ].name = eRANK_GUILD_DUNGEON_TYPE.HOLYTHING.ToString();

        m_goMyRank = KUtil.FindGameObjectByName( gameObject, "my_rank", true );

        // The window always opens on the ACTIVE_ACCUM ranking, whatever type was selected before.
        KMonoSingletonGeneratable<KGuildManager>.Instance.CurrentType = eRANK_GUILD_DUNGEON_TYPE.ACTIVE_ACCUM;
        UpdateGuildDungeonRank();
        
        InitGlobal();
        return true;
    }
    
    private void InitGlobal()
    {
        GameObject go = KUtil.FindGameObjectByName(gameObject, "label_frame", true );
        UILabel lbl = KUtil.FindComponentByName<UILabel>(go, "text");
        
        // Unity's object truth test skips the width change when no text label is found.
        if( lbl )
        {
            lbl.width= 300;
        }
    }

    public override void UpdateWindow()
    {
        // 전체 리스트와 나의 랭킹
        UpdateGuildDungeonRank();
    }

    /// <summary>
    /// Scans the entries before a_Info, stopping at it by reference, for one with equal points, and
    /// returns that entry's rank, or 0 when there is none. It relies on earlier entries already
    /// having ranks from the current pass of UpdateGuildDungeonRank.
    /// </summary>
    private int GetFindSamePointRank( KGuildDungeonRankInfo a_Info )
    {
        List< KGuildDungeonRankInfo > list = KMonoSingletonGeneratable<KGuildManager>.Instance.GetCurrentGuildDungeonRankList();

        for(int i = 0 ; i < list.Count && list[ i ] != a_Info ; ++i)
        {
            if( list[ i ].m_point == a_Info.m_point )
            {
                return list[ i ].m_rank;
            }
        }

        return 0;
    }

    private void UpdateGuildDungeonRank()
    {
		NGUITools.DestroyChildren(m_grid.transform);
        
        // Sorting must come first, because ranks are taken purely from list position.
        KMonoSingletonGeneratable<KGuildManager>.Instance.guildDungeonSort();
        List< KGuildDungeonRankInfo > playerRankInfo = KMonoSingletonGeneratable<KGuildManager>.Instance.GetCurrentGuildDungeonRankList ();
        
        int nMyRnak = 0;
        ulong myPoint = 0;

        if (null != playerRankInfo)
        {
            KGuildDungeonRankInfo info = null;

            int nSelfCheck = 1;
            for (int i = 0; i < playerRankInfo.Count; ++i)
            {
                info = playerRankInfo[i] as KGuildDungeonRankInfo;

                // Ranks are dense: points 100, 100, 80 give ranks 1, 1, 2, since nSelfCheck
                // advances only for a new point value. Entries with 0 points get rank 0, which
                // NumberToString shows as a dash.
                if (info.m_point > 0)
                {
                    int sameChecker = GetFindSamePointRank(info);

                    if(sameChecker == 0)
                    {
                        info.m_rank = nSelfCheck;
                        ++nSelfCheck;
                    }
                    else
                    {
                        info.m_rank = sameChecker;
                    }
                }
                else
                {
                    info.m_rank = 0;
                }

                // The user's own entry fills the my-rank panel and still gets its normal cell in
                // the main list.
                if( info.m_nickName.Equals( KMonoSingletonGeneratable<KMy>.Instance.User.m_name ) )
                {
                    nMyRnak = info.m_rank;
                    myPoint = info.m_point;
                    SetMyRankInfo(info, nMyRnak, myPoint, m_goMyRank);
                }

                AddRankInfo(info, false);
            }
        }        

		m_grid.Reposition();
		m_scrollView.ResetPosition();
		// Asks the grid to reposition again on its next update, after the immediate Reposition
		// above.
		m_grid.repositionNow = true;
	}

	private void AddRankInfo(KGuildDungeonRankInfo info, bool my = false)
    {
		GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_rank");
        SetRankInfo(info, go);

		KUtil.AttachNodeIdentity( m_grid.gameObject, go );
    }

    private void SetMyRankInfo(KGuildDungeonRankInfo info, int rank, ulong a_point, GameObject go)
    {
        UILabel labRank     = KUtil.FindComponentByName<UILabel>(go, "rank");
        UISprite icon       = KUtil.FindComponentByName<UISprite>(go, "icon");
        icon.gameObject.SetActive(false);
        
        UILabel labNick     = KUtil.FindComponentByName<UILabel>(go, "nick");
        UILabel labPoint    = KUtil.FindComponentByName<UILabel>(go, "record");

        labRank.text  = NumberToString(rank);
        labNick.text  = info.m_nickName;        
        labPoint.text = KString.Format("{0} P", a_point.ToString() );
    }

    private void SetRankInfo(KGuildDungeonRankInfo info, GameObject go)
    {
        UILabel labRank     = KUtil.FindComponentByName<UILabel>(go, "rank");
 
        UISprite icon       = KUtil.FindComponentByName<UISprite>(go, "icon");
        icon.gameObject.SetActive(false);

        UILabel labNick     = KUtil.FindComponentByName<UILabel>(go, "nick");
        UILabel labPoint    = KUtil.FindComponentByName<UILabel>(go, "record");

        labRank.text  = NumberToString( info.m_rank );
        labNick.text  = info.m_nickName;        
        labPoint.text = KString.Format("{0} P", info.m_point.ToString() );
    }

    private string NumberToString(int number)
    {
        string str;

        if (number == 0)
        {
            str = "-";
        }
        else
        {
            str = number.ToString();
        }

        return str;
    }

    private void OnClickTab( GameObject go )
    {
        // go.name holds the enum name set in Init; the type is changed before the rebuild so the
        // new category's list is read.
        KMonoSingletonGeneratable<KGuildManager>.Instance.CurrentType = (eRANK_GUILD_DUNGEON_TYPE)System.Enum.Parse(typeof(eRANK_GUILD_DUNGEON_TYPE), go.name );
        UpdateGuildDungeonRank();
    }
}
