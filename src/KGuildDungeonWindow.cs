/*
 * Pages through guild dungeon levels ten at a time, with zero-based page indices. Each level gets
 * a cell showing the reward icon, the drop range and an enter button; the button is unlocked only
 * up to the level derived from the player's cleared floors. CurrentPageListCount turns the current
 * page into an inclusive level range, and UpdateGuildDungeonList rebuilds the grid from that
 * range. Each enter button carries its level in its GameObject name for the shared click handler.
 */
using UnityEngine;

public class KGuildDungeonWindow : KWindow
{
    private UILabel     m_labDungeonLevel;
    private UIGrid      m_grid;
    
    /// <summary>
    /// Index of the last page, not a page count.
    /// </summary>
    int                 m_totalPageNumber;
    private UILabel m_labPage;
    int                 m_currentPageNumber;
    int m_StartPageCount;
    int m_EndPageCount;

    public KGuildDungeonWindow()
    {
    }

    public override bool Init()
    {
        base.Init();

        m_grid               = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
        m_labDungeonLevel    = KUtil.FindComponentByName<UILabel>(gameObject, "dungeon_level");
        m_labPage            = KUtil.FindComponentByName<UILabel>(gameObject, "labPage");

        GameObject go = null;
        go = KUtil.FindGameObjectByName(gameObject, "btn_l", true);
        UIEventListener.Get(go).onClick = OnClickLeft;

        go = KUtil.FindGameObjectByName(gameObject, "btn_r", true);
        UIEventListener.Get(go).onClick = OnClickRight;

        go = KUtil.FindGameObjectByName(gameObject, "btn_l2", true);
        UIEventListener.Get(go).onClick = OnClickLeftEnd;

        go = KUtil.FindGameObjectByName(gameObject, "btn_r2", true);
        UIEventListener.Get(go).onClick = OnClickRightEnd;
        
        int sumNum = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber;
        // Both divisions are integer divisions. For example, if DUGEON_MAX_FLOOR /
        // GUILD_DUGEON_SECTION_FLOOR were 25, this gives 25 / 10 = 2, so the pages are 0 to 2.
        m_totalPageNumber = Mathf.CeilToInt((float)(DEFINE.DUGEON_MAX_FLOOR / DEFINE.GUILD_DUGEON_SECTION_FLOOR / 10));

        // Opens on the page holding the player's reachable level. For example, with a section size
        // of 10 and 250 cleared floors, 250 / 10 / 10 = 2.
        m_currentPageNumber = Mathf.CeilToInt((float)(sumNum / DEFINE.GUILD_DUGEON_SECTION_FLOOR / 10));

        UpdateGuildDungeonList();
        return true;
    }

    public void CurrentPageListCount( int a_SelectPageNumber )
    {
        int overCount = 0;
        // The last page holds only the remaining levels. With a quotient of 25, page 2 gets start
        // 21 and end 21 + 5 = 26, the same top level GetMyLevel reaches in that case.
        if( a_SelectPageNumber == m_totalPageNumber )
        {
			overCount = DEFINE.DUGEON_MAX_FLOOR / DEFINE.GUILD_DUGEON_SECTION_FLOOR % 10;
            m_StartPageCount = a_SelectPageNumber * 10 + 1;
            m_EndPageCount = m_StartPageCount + overCount;
        }
        else
        {
            // A full page spans ten levels inclusive; for example, page 1 gives 11 to 20.
            overCount = 10;
            m_StartPageCount = a_SelectPageNumber * 10 + 1;
            m_EndPageCount = m_StartPageCount + overCount - 1;
        }
    }

    public override void UpdateWindow()
    {
        UpdateGuildDungeonList();
    }

    private void UpdateGuildDungeonList()
    {
        CurrentPageListCount(m_currentPageNumber);

		NGUITools.DestroyChildren( m_grid.transform );

        // Language setting 1 puts "Lv" before the number; any other value puts it after.
        if( KMonoSingletonGeneratable<KSettingManager>.Instance.Language == 1 )
        {
            m_labDungeonLevel.text = KString.Format("Lv {0} - Lv {1}", m_StartPageCount, m_EndPageCount);
        }
        else
        {
            m_labDungeonLevel.text  = KString.Format("{0} Lv - {1} Lv", m_StartPageCount, m_EndPageCount );
        }

        // 내 진행 게임
        int myLevel = GetMyLevel((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber);
        for (int i = m_StartPageCount; i <= m_EndPageCount; i++)
        {
            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_guild_dungeon");
            int levelValue = i;

            var floor           = KUtil.FindComponentByName<UILabel>(go, "floor");
            GameObject reward   = KUtil.FindGameObjectByName(go, "reward", true);

            UILabel labRewardCount  = KUtil.FindComponentByName<UILabel>(reward, "reward_count");
            UITexture texRewardItem = KUtil.FindComponentByName<UITexture>(reward, "reward_img");

            var btnEnter        = KUtil.FindComponentByName<UIButton>(go, "btn_enter");
            UILabel enterLabel  = KUtil.FindComponentByName<UILabel>(btnEnter.gameObject, "text");
            UISprite lockSprite = KUtil.FindComponentByName<UISprite>(btnEnter.gameObject, "lock");
            UILabel labClear    = KUtil.FindComponentByName<UILabel>(go, "clear");

            // Every cell gets the same reward icon, chosen by the guild's current dungeon type
            // rather than by the level.
            var szType = KString.Format("guild_holy_{0}", KMonoSingletonGeneratable<KMy>.Instance.MyGuildDungeonInfo.m_dungeonType );
            texRewardItem.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", szType)) as Texture;

            if( KMonoSingletonGeneratable<KSettingManager>.Instance.Language == 1 )
            {
                floor.text = KString.Format("Lv {0}", levelValue );
            }
            else
            {
                floor.text  = KString.Format("{0} LV", levelValue);
            }

            // The level is stored as the button's name so OnClickEnterGuildDungeon can recover it
            // with int.Parse.
            btnEnter.gameObject.name = KString.Format("{0}", levelValue );
            // Reachable levels get the enter handler and the text label; higher levels show only
            // the lock sprite.
            if (levelValue <= myLevel)
            {
                UIEventListener.Get(btnEnter.gameObject).onClick = OnClickEnterGuildDungeon;
                lockSprite.gameObject.SetActive(false);
                enterLabel.gameObject.SetActive(true);
            }
            else
            {
                enterLabel.gameObject.SetActive(false);
                lockSprite.gameObject.SetActive(true);
            }

            KGuildDungeonData guildDungeonData = KMonoSingletonGeneratable<KDataManager>.Instance.GetGuildDungeonData( levelValue );
            labRewardCount.text  = KString.Format("{0} ~ {1}", guildDungeonData.m_dropMinCount, guildDungeonData.m_dropMaxCount );

			KUtil.AttachNodeIdentity( m_grid.gameObject, go );
        }

		m_grid.Reposition();
        // Both values are zero-based indices, so one is added to each for display; for example,
        // the last of three pages reads 3/3.
        m_labPage.text = KString.Format("{0}/{1}", m_currentPageNumber + 1, m_totalPageNumber + 1 );
    }

    private void OnClickEnterGuildDungeon( GameObject go )
    {
        int dungeonFloor = int.Parse(go.name);

        // Once the join count reaches the ticket maximum, a message box is shown and no enter
        // request is sent.
        if( KMonoSingletonGeneratable<KMy>.Instance.MyGuildBaseInfo.m_dungeonJoinCount >= DEFINE.GUILD_DUNGEON_TICKET_MAX_COUNT )
        {            
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(251), null, null, false);
            return;
        }

        // The chosen level is stored on KMy before the enter request goes out.
        KMonoSingletonGeneratable<KMy>.Instance.m_currentGuildDungeonLevel = dungeonFloor;
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_GUILD_DUNGEON( KMonoSingletonGeneratable<KMy>.Instance.MyGuildDungeonInfo.m_instanceInfo.m_instanceWorldId, dungeonFloor );
    }

    private void OnClickLeft( GameObject go )
    {
        --m_currentPageNumber;
        // Stepping below the first page restores index 0 and returns without a rebuild.
        if( 0 > m_currentPageNumber )
        {
            m_currentPageNumber = 0;
            return;
        }

        UpdateGuildDungeonList();
    }

    private void OnClickRight( GameObject go )
    {
        ++m_currentPageNumber;
        // Stepping past the last page clamps the index, and the list is rebuilt even when the page
        // did not change.
        if(m_totalPageNumber <= m_currentPageNumber)
        {
            m_currentPageNumber = m_totalPageNumber;
        }

        UpdateGuildDungeonList();
    }
    
    private void OnClickLeftEnd( GameObject go )
    {
        if (m_currentPageNumber == 0)
        {
            return;
        }

        m_currentPageNumber = 0;

        UpdateGuildDungeonList();
    }

    private void OnClickRightEnd( GameObject go )
    {
        m_currentPageNumber = m_totalPageNumber;

        UpdateGuildDungeonList();
    }

    /// <summary>
    /// Returns the number of whole sections the cleared floors cover, plus one, capped at
    /// DUGEON_MAX_FLOOR / GUILD_DUGEON_SECTION_FLOOR + 1 when the section size divides the max
    /// floor. Example with a section size of 10 and 25 cleared floors: at i = 10 and i = 20 the
    /// value climbs to 3, and i = 30 ends the loop, so 3 is returned. Zero cleared floors return 1.
    /// </summary>
    int GetMyLevel( int a_clearFloorNumber )
    {
        int clearFloorNumber = a_clearFloorNumber;
        int returnvalue = 1;

        for( int i = DEFINE.GUILD_DUGEON_SECTION_FLOOR ; i <= DEFINE.DUGEON_MAX_FLOOR + DEFINE.GUILD_DUGEON_SECTION_FLOOR ; i += DEFINE.GUILD_DUGEON_SECTION_FLOOR ){

            if( i == DEFINE.DUGEON_MAX_FLOOR + DEFINE.GUILD_DUGEON_SECTION_FLOOR )
            {
                clearFloorNumber = ( DEFINE.DUGEON_MAX_FLOOR + DEFINE.GUILD_DUGEON_SECTION_FLOOR ) / DEFINE.GUILD_DUGEON_SECTION_FLOOR;
                break;
            }

            if( i > clearFloorNumber )
            {
                clearFloorNumber = returnvalue;
                break;
            }
            
            ++returnvalue;    
        }


        return returnvalue;
    }
}
