/*
 * Shows the dungeon floor list one section at a time. The section number picks a block of
 * DEFINE.DUGEON_SECTION_FLOOR floors, and UpdateDungeonList destroys and rebuilds the cells for
 * it, one per 20 floors. Each cell has an enter button and, where a climbing reward row matches
 * the cell's floor, that reward's state. Init wires the four paging buttons and opens the section
 * that holds the champion's cleared floor; the paging handlers change m_sectionNumber, keep it
 * between 0 and the cleared floor's section, and redraw only when it moves. Floors are 0-based
 * internally and shown plus one, and the enter and reward buttons carry their parameter in their
 * GameObject name, which the click handlers parse back.
 */
using UnityEngine;

public class KDungeonWindow : KWindow
{
    private UILabel m_labDungeonLevel;
    private UIGrid m_grid;
    private UIButton m_btnLeft;
    private UIButton m_btnRight;
    private UILabel m_labPage;

    /// <summary>
    /// Zero-based index of the section on screen; the first floor of the section is m_sectionNumber
    /// * DEFINE.DUGEON_SECTION_FLOOR.
    /// </summary>
    private int m_sectionNumber;
    /// <summary>
    /// Highest section the cleared floor reaches, recomputed at the end of every rebuild and used
    /// only for the page label.
    /// </summary>
    private int m_possibleSectionNumber;

    public override bool Init()
    {
        base.Init();
        m_grid = KUtil.FindComponentByName<UIGrid>( gameObject, "grid" );
        m_labDungeonLevel = KUtil.FindComponentByName<UILabel>( gameObject, "dungeon_level" );
        m_labPage = KUtil.FindComponentByName<UILabel>( gameObject, "labPage" );

        GameObject btn = null;
        // One single-step and one jump button on each side; the left ones lower the section and
        // the right ones raise it.
        btn = KUtil.FindGameObjectByName(gameObject, "btn_l", true);
        UIEventListener.Get(btn).onClick = OnClickLeft;

        btn = KUtil.FindGameObjectByName(gameObject, "btn_r", true);
        UIEventListener.Get( btn ).onClick = OnClickRight;

        btn = KUtil.FindGameObjectByName( gameObject, "btn_l2", true );
        UIEventListener.Get( btn ).onClick = OnClickLeftEnd;

        btn = KUtil.FindGameObjectByName( gameObject, "btn_r2", true );
        UIEventListener.Get( btn ).onClick = OnClickRightEnd;

        int clearFloorNum = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber;
        // Integer division places the window on the section that contains the cleared floor; for
        // example, if DUGEON_SECTION_FLOOR were 200, a cleared floor of 450 opens section 2.
        m_sectionNumber = clearFloorNum / DEFINE.DUGEON_SECTION_FLOOR;
        UpdateDungeonList();
        return true;
    }

    public override void UpdateWindow()
    {
        UpdateDungeonList();
    }

    private void UpdateDungeonList()
    {
        // Old cells are destroyed first so that repeated rebuilds from paging or UpdateWindow do
        // not stack cells in the grid.
        NGUITools.DestroyChildren( m_grid.transform );

        // With section 2 and a section size of 200 the base level is 400, and the label below
        // reads "401 - 600".
        int baseLevel = m_sectionNumber * DEFINE.DUGEON_SECTION_FLOOR;
        // 표시 던전 레벨
        m_labDungeonLevel.text = KString.Format( "{0} - {1}", baseLevel+1, baseLevel + 200 );
        int step = 20; // 20 층 단위로 리스트를 만든다.
        // stepCount is the number of cells per section; a 200-floor section would give 10 cells,
        // for floors base, base+20, ..., base+180.
        int stepCount = DEFINE.DUGEON_SECTION_FLOOR / step;
        int clearFloorNum = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber;

        for ( int index = 0 ; index < stepCount ; index++ )
        {
            int floor = step * index + baseLevel;
            // Stops early on the last section so no cell is made at or past DUGEON_MAX_FLOOR,
            // which means the final page can hold fewer cells.
            if ( DEFINE.DUGEON_MAX_FLOOR <= floor )
                break;

            // Each cell is a fresh clone of the cell prefab, and its widgets are found by child
            // name, so the prefab must keep these names.
            GameObject cell = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "gui/cell_dungeon" );
            UILabel labFloor = KUtil.FindComponentByName<UILabel>( cell, "floor" );
            GameObject goReward = KUtil.FindGameObjectByName( cell, "reward" , true);
            UILabel labRewardName = KUtil.FindComponentByName<UILabel>( goReward, "reward_name" );
            UILabel labRewardCount = KUtil.FindComponentByName<UILabel>( goReward, "reward_count" );
            UITexture texRewardGold = KUtil.FindComponentByName<UITexture>( goReward, "reward_img" );
            UIButton btnEnterDungeon = KUtil.FindComponentByName<UIButton>( cell, "btn_enter" );
            UILabel labEnterDungeon = KUtil.FindComponentByName<UILabel>( btnEnterDungeon.gameObject, "text" );
            UISprite spLock = KUtil.FindComponentByName<UISprite>( btnEnterDungeon.gameObject, "lock" );
            UIButton btnReward = KUtil.FindComponentByName<UIButton>( cell, "btn_reward" );
            UILabel labClearFloorNum = KUtil.FindComponentByName<UILabel>( cell, "clear" );
            UILabel clearFloorReward = KUtil.FindComponentByName<UILabel>( cell, "clearNum" );

            labFloor.text = KString.Format("{0}", floor + 1);
            // The button name holds the 1-based floor that OnClickEnterDungeon parses; for
            // example, floor 420 becomes "421".
            btnEnterDungeon.gameObject.name = KString.Format("{0}", floor + 1);
            // The enter handler is attached only for floors at or below the cleared floor; higher
            // cells get no click action.
            if(floor <= clearFloorNum)
                UIEventListener.Get( btnEnterDungeon.gameObject ).onClick = OnClickEnterDungeon;
            // The reward button always gets a handler, but its name is set to a reward index only
            // in the claimable branch below.
            UIEventListener.Get(btnReward.gameObject).onClick = OnClickReward;

            int climbingRewardPos = KMonoSingletonGeneratable<KMy>.Instance.User.m_climbingRewardIndex;
            // Scans every climbing reward row for one whose m_checkFloor equals this cell's
            // 1-based floor; a cell without a match keeps the prefab's widget state.
            for ( int listPos = 0 ; listPos < KMonoSingletonGeneratable<KDataManager>.Instance.m_climbingRewardDatas.Count ; listPos++ )
            {
                KClimbingRewardData reward = KMonoSingletonGeneratable<KDataManager>.Instance.m_climbingRewardDatas[listPos]; 
                if ( floor + 1 != reward.m_checkFloor )
                    continue;

                // Rows whose m_rewardIndex is at or below the user's m_climbingRewardIndex hide
                // every reward widget and the clear labels, and leave only the enter button.
                if(reward.m_rewardIndex <= climbingRewardPos)
                {
                    goReward.SetActive(false);
                    btnReward.gameObject.SetActive(false);
                    btnEnterDungeon.gameObject.SetActive(true);
                    labClearFloorNum.gameObject.SetActive( false );
                    clearFloorReward.gameObject.SetActive(false);
                }
                else
                {
                    // An m_itemIndex of 0 selects the drop-item table by item type and puts the
                    // item class name before the reward name; any other value looks the item up
                    // directly by index.
                    if ( reward.m_itemIndex == 0 )
                    {
                        // 던전에서는 아이템 클래스를 반영해서 보여준다.
                        KDropItemData dropData = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType( reward.m_itemType );
                        labRewardName.text = KString.Format("{0} {1}", KItem.GetItemClassName( (eITEM_CLASS) reward.m_itemClass ), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText( dropData.m_langIdx ) );
                        texRewardGold.mainTexture = Resources.Load( KString.Format("texture/icon/{0}", dropData.m_imageName ) ) as Texture;
                        labRewardCount.text = KString.Format(" x {0}", reward.m_itemCount);
                        // Language 1 puts the UI text before the condition floor; other languages
                        // put it after.
                        if(KMonoSingletonGeneratable<KSettingManager>.Instance.Language == 1)
                            clearFloorReward.text = KString.Format("{1} {0}", reward.m_conditionFloor, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText( 163 ));
                        else
                            clearFloorReward.text = KString.Format("{0} {1}", reward.m_conditionFloor, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText( 163 ));
                    }
                    else
                    {
                        KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData( reward.m_itemIndex );
                        labRewardName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText( itemData.m_index );
                        texRewardGold.mainTexture = Resources.Load( KString.Format("texture/icon/{0}", itemData.m_image ) ) as Texture;
                        labRewardCount.text = KString.Format(" x {0}", reward.m_itemCount);
                        if(KMonoSingletonGeneratable<KSettingManager>.Instance.Language == 1)
                            clearFloorReward.text = KString.Format("{1} {0}", reward.m_conditionFloor, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText( 163 ));
                        else
                            clearFloorReward.text = KString.Format("{0} {1}", reward.m_conditionFloor, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText( 163 ));
                    }
                    
                    // While the cleared floor is below m_conditionFloor the reward cannot be
                    // claimed. A reachable cell hides the reward button and the lock; an
                    // unreachable one shows the enter button locked, with its text hidden.
                    if(clearFloorNum < reward.m_conditionFloor )
                    {
                        if(floor <= clearFloorNum)
                        {
                            btnReward.gameObject.SetActive(false);
                            spLock.gameObject.SetActive(false);
                        }
                        else
                        {
                            btnReward.gameObject.SetActive(false);
                            btnEnterDungeon.gameObject.SetActive(true);
                            labEnterDungeon.gameObject.SetActive( false );
                            spLock.gameObject.SetActive(true);
                        }
                            
                    }
                    else
                    {
                        // Condition met: the reward button replaces the enter button, and its name
                        // carries m_rewardIndex for OnClickReward.
                        btnReward.gameObject.SetActive(true);
                        btnEnterDungeon.gameObject.SetActive(false);
                        btnReward.gameObject.name = reward.m_rewardIndex.ToString();
                    }
                }
            }

            // Cells are attached to the grid first so that the single Reposition after the loop
            // lays them all out at once.
            KUtil.AttachNodeIdentity( m_grid.gameObject, cell );
        }

        m_grid.Reposition();

        // The page label is 1-based on both sides; for example, section 0 with a possible section
        // of 2 reads "1/3".
        m_possibleSectionNumber =  (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber / DEFINE.DUGEON_SECTION_FLOOR;
        m_labPage.text = KString.Format("{0}/{1}", m_sectionNumber + 1, m_possibleSectionNumber + 1);
    }

    private void OnClickEnterDungeon( GameObject go )
    {
        // int.Parse throws on a name that is not a number; the name comes from the 1-based floor
        // set in UpdateDungeonList.
        int floor = int.Parse(go.name);
        KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.EnterDungeon( floor );
    }

    private void OnClickReward( GameObject go )
    {
        // The button name is the clicked row's m_rewardIndex, used here as the exclusive end
        // position in m_climbingRewardDatas.
        int length = int.Parse(go.name);
        int climbingRewardPos = KMonoSingletonGeneratable<KMy>.Instance.User.m_climbingRewardIndex;
        int clearFloorNum = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber;
        System.Collections.Generic.List<int> reward = new System.Collections.Generic.List<int>();

        // Walks list positions from the user's m_climbingRewardIndex up to that end. For example,
        // position 3 and button "6" examine rows 3, 4 and 5 and add each reached row's
        // m_rewardIndex.
        for(int indexPos = climbingRewardPos;indexPos < length;indexPos++)
        {
            KClimbingRewardData rewardData = KMonoSingletonGeneratable<KDataManager>.Instance.m_climbingRewardDatas[indexPos]; 
            // Only rows whose condition floor has been reached by the cleared floor are sent.
            if(rewardData.m_conditionFloor <= clearFloorNum)
                reward.Add( rewardData.m_rewardIndex );

            // Collection stops at 1000 indices even if rows remain.
            if(reward.Count == 1000)
                break;
        }

        // The gathered list is handed to ClimbingRewardTask as it is, including when it is empty.
        PelveVio.ClimbingRewardTask crt = new PelveVio.ClimbingRewardTask( reward );
    }

    private void OnClickLeft( GameObject go )
    {
        m_sectionNumber--;

        // Clamps at 0 and returns without a rebuild, so pressing left on the first page redraws
        // nothing.
        if ( 0 > m_sectionNumber )
        {
            m_sectionNumber = 0;
            return;
        }

        UpdateDungeonList();
    }

    private void OnClickRight( GameObject go )
    {
        m_sectionNumber++;
        // The upper bound is the cleared floor's section, so paging stops at the section the
        // player has reached.
        int clearFloorNum = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber / DEFINE.DUGEON_SECTION_FLOOR;
        if ( clearFloorNum < m_sectionNumber )
        {
            m_sectionNumber = clearFloorNum;
            return;
        }
        UpdateDungeonList();
    }

    private void OnClickLeftEnd( GameObject go )
    {
        // Already on the first section, so the rebuild is skipped.
        if ( 0 == m_sectionNumber )
            return;

        m_sectionNumber = 0;
        UpdateDungeonList();
    }

    private void OnClickRightEnd( GameObject go )
    {
        // Jumps straight to the cleared floor's section, rebuilding only when that differs from
        // the current one.
        int clearFloorNum = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber / DEFINE.DUGEON_SECTION_FLOOR;
        if ( clearFloorNum == m_sectionNumber )
            return;

        m_sectionNumber = clearFloorNum;
        UpdateDungeonList();
    }
}
