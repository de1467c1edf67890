/*
 * A guild window built on NGUI widgets. Init looks up its child objects by name once and wires the
 * click handlers. UpdateWindow then shows the joined view (pos_yes) or the recommendation view
 * (pos_no), depending on whether the player is in a guild. In the joined view, SetMenu remembers
 * the chosen tab and fills the info, member, applicant or dungeon panel from the player, guild and
 * data singletons. Save, leave, break, donate, search and refresh actions send requests through
 * the network singleton. Edited intro and notice text waits in m_saveIntro/m_saveNotice until
 * UpdateGuildIntro or UpdateGuildNotice copies it into the local guild info.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Init must run before UpdateWindow, SetMenu or any public setter, because every widget field is
/// assigned there.
/// </summary>
public class KGuildWindow : KWindow
{
	//////////////////////////////////////////////////////////////////////////
	// members.
	//////////////////////////////////////////////////////////////////////////

	private GameObject m_goYes;
	private GameObject m_goNo;


	/// <summary>
	/// Both panels sit under m_goYes and are switched against each other by UpdateGuildInfo and
	/// UpdateGuildMember.
	/// </summary>
	private GameObject m_goGuildInfo;
	private GameObject m_goGuildMember;		

	private GameObject m_goGuildLeaveButton;
	private GameObject m_goGuildBreakButton;

	private GameObject m_goIntroModifyButton;
	private GameObject m_goIntroSaveButton;

	private GameObject m_goNoticeModifyButton;
	private GameObject m_goNoticeSaveButton;

	/// <summary>
	/// Shown or hidden on every UpdateWindow from the guild manager's new-volunteer check.
	/// </summary>
	private GameObject m_goNewVolunteer;

	private UIScrollView	m_svGuild;
	private UIScrollView	m_svGuildMember;	

	private UIGrid			m_gridGuild;
	private UIGrid 			m_gridGuildMember;

	private UILabel m_labGuildMasterName;	
	private UILabel m_labGuildMemberCount;
	private UILabel m_labGuildPoint;
	private UILabel m_labGuildName;
	private UILabel m_labGuildIntro;
	private UILabel m_labGuildNotice;
	private UILabel m_labMyInfo;
	private UILabel	m_labMyActionPoint;
	private UILabel m_labSearch;

	private UIInput m_inputIntro;
	private UIInput m_inputNotice;

	/// <summary>
	/// Restored by UpdateWindow whenever the joined view is rebuilt; Init sets it to GUILD_INFO.
	/// </summary>
	private eGUILD_MENU m_currentGuildMenu;

	/// <summary>
	/// Text sent with the last update request, kept until UpdateGuildIntro / UpdateGuildNotice
	/// applies it locally and clears it.
	/// </summary>
	private string m_saveIntro;
	private string m_saveNotice;

	/// <summary>
	/// Filled with GetComponentsInChildren, so slot i is simply the i-th label or sprite under
	/// grid_buff in hierarchy order.
	/// </summary>
	private UILabel[]		m_labBuffs;
	private UISprite[] 		m_sprBuffs; 
	
	private UILabel			m_labDonateGuildPoint;
	private UILabel			m_labCurrentDonateGuildPoint;
	private UILabel			m_labEndTime;
	private UILabel			m_labTicket;
	private UIGrid			m_gridBuff;
	
	private GameObject		m_rootguild;
	private GameObject		m_guildDungeon;
	private UIButton		m_btnguildRanking;
	private UIButton		m_btnEnterGuildDungeon;
	private KButton			m_btnDonate1000;
	private KButton			m_btnDonate5000;
	private KButton			m_btnDonate10000;
	/// <summary>
	/// Holy item piece labels, indexed the same way as m_labBuffs (slot 0..5).
	/// </summary>
	private	UILabel[]		m_labPieces;

	/// <summary>
	/// True during the five-second wait that follows a recommendation refresh request.
	/// </summary>
	private bool			m_isWaitingRefresh;
	//////////////////////////////////////////////////////////////////////////
	// public.
	//////////////////////////////////////////////////////////////////////////

	public override bool Init()
	{
		// Base initialisation runs first, before any child lookups.
		base.Init();

		// Later lookups are scoped to these two roots, so names such as lab_name only need to be
		// unique inside them.
		m_goYes = KUtil.FindGameObjectByName(gameObject, "pos_yes", true );		
		m_goNo = KUtil.FindGameObjectByName(gameObject, "pos_no", true );

		m_goNewVolunteer = KUtil.FindGameObjectByName(gameObject, "new_volunteer", true );
		// Kept hidden until UpdateWindow asks the guild manager.
		m_goNewVolunteer.SetActive(false);

		m_goGuildInfo = KUtil.FindGameObjectByName(m_goYes, "guild_info", true );
		m_goGuildMember = KUtil.FindGameObjectByName(m_goYes, "guild_member", true );


		m_btnguildRanking = KUtil.FindComponentByName<UIButton>(m_goGuildInfo, "btn_rank" );
		UIEventListener.Get(m_btnguildRanking.gameObject).onClick = OnClickGuildRanking;

		m_gridGuild = KUtil.FindComponentByName<UIGrid>(m_goNo, "grid_guild" );
		m_svGuild = KUtil.FindComponentByName<UIScrollView>(m_goNo, "sv_guild" );

		GameObject go = KUtil.FindGameObjectByName(m_goNo, "btn_create", true );		
		UIEventListener.Get(go).onClick = OnClickGuildCreate;

		go = KUtil.FindGameObjectByName(m_goNo, "btn_renew", true );
		UIEventListener.Get(go).onClick = OnClickRefresh;

		go = KUtil.FindGameObjectByName(m_goNo, "btn_search", true );
		UIEventListener.Get(go).onClick = OnClickSearch;
				
		m_labSearch = KUtil.FindComponentByName<UILabel>(m_goNo, "lab_search" );



		m_labGuildName = KUtil.FindComponentByName<UILabel>(m_goYes, "lab_name" );
		m_labGuildPoint = KUtil.FindComponentByName<UILabel>(m_goYes, "lab_point" );
		m_labGuildMasterName = KUtil.FindComponentByName<UILabel>(m_goYes, "lab_master" );
		m_labGuildMemberCount = KUtil.FindComponentByName<UILabel>(m_goYes, "lab_member_count" );		
		m_labGuildIntro = KUtil.FindComponentByName<UILabel>(m_goYes, "lab_intro" );
		m_labGuildNotice = KUtil.FindComponentByName<UILabel>(m_goYes, "lab_notice" );
		m_labMyInfo = KUtil.FindComponentByName<UILabel>(m_goYes, "lab_myinfo" );
		
		// Each tab object tab1..tab4 is renamed to the name of eGUILD_MENU value 0..3, so
		// OnClickMenu can parse go.name back into the enum. For example, tab2 takes the name of
		// (eGUILD_MENU)1.
		for( int i=0; i<4; ++i )
		{
			int index = (i+1);
			go = KUtil.FindGameObjectByName(m_goYes, KString.Format("tab{0}",index), true );
			
			eGUILD_MENU menu = (eGUILD_MENU)i;
			go.name = menu.ToString();
			UIEventListener.Get(go).onClick = OnClickMenu;
			
			// For language indices 1 and 4 only, the member and dungeon tab labels are widened to
			// 150.
			if( KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 1 ||
			   KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 4)
			{
				if( menu == eGUILD_MENU.GUILD_MEMBER || menu == eGUILD_MENU.GUILD_DUNGEON )
				{
					UILabel text = KUtil.FindComponentByName<UILabel>(go, "label" );
					text.width = 150;					
				}
			}
		}

		m_inputIntro = KUtil.FindComponentByName<UIInput>(m_goYes, "modify_input" );
		m_inputNotice = KUtil.FindComponentByName<UIInput>(m_goYes, "notice_input" );

		m_gridGuildMember = KUtil.FindComponentByName<UIGrid>(m_goYes, "grid_guildmember" );
		m_svGuildMember = KUtil.FindComponentByName<UIScrollView>(m_goYes, "sv_guildmember" );


		m_goGuildLeaveButton = KUtil.FindGameObjectByName(gameObject, "btn_leave", true );
		m_goGuildBreakButton = KUtil.FindGameObjectByName(gameObject, "btn_break", true );

		UIEventListener.Get(m_goGuildLeaveButton).onClick = OnClickGuildLeave;
		UIEventListener.Get(m_goGuildBreakButton).onClick = OnClickGuildBreak;
		
		m_goIntroModifyButton = KUtil.FindGameObjectByName(gameObject, "btn_modify_intro", true );
		m_goIntroSaveButton = KUtil.FindGameObjectByName(gameObject, "btn_save_intro", true );

		m_goNoticeModifyButton = KUtil.FindGameObjectByName(gameObject, "btn_modify_notice", true );
		m_goNoticeSaveButton = KUtil.FindGameObjectByName(gameObject, "btn_save_notice", true );

		UIEventListener.Get(m_goIntroModifyButton).onClick = OnClickModifyIntro;
		UIEventListener.Get(m_goIntroSaveButton).onClick = OnClickSaveIntro;
		
		UIEventListener.Get(m_goNoticeModifyButton).onClick = OnClickModifyNotice;
		UIEventListener.Get(m_goNoticeSaveButton).onClick = OnClickSaveNotice;


		// Default tab for the first UpdateWindow.
		m_currentGuildMenu = eGUILD_MENU.GUILD_INFO;
		go = KUtil.FindGameObjectByName(gameObject, "pos_buff", true );
		m_gridBuff = KUtil.FindComponentByName<UIGrid>(go, "grid_buff" );

		// Passing true includes inactive children, so hidden buff slots still get an entry in the
		// arrays.
		m_labBuffs = m_gridBuff.gameObject.GetComponentsInChildren<UILabel>(true);
		m_sprBuffs = m_gridBuff.gameObject.GetComponentsInChildren<UISprite>(true);

		UIGrid thePiecesUIGrid = KUtil.FindComponentByName<UIGrid>(go, "grid_piece" );
		m_labPieces			= thePiecesUIGrid.gameObject.GetComponentsInChildren<UILabel>(true);

		// Must run before InitGlobal and before any SetMenu call, because it assigns
		// m_guildDungeon and the dungeon labels and buttons.
		InitGuildDungeon();


		// Relies on m_goYes and m_goGuildInfo having been found above.
		InitGlobal();
		
		return true;
	}

	private void InitGlobal()
	{
		// Only language index 1 moves the member object and limits the intro label to one line; if
		// "member" is not found, the intro label is left alone too.
		if( KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 1 )
		{
			GameObject member = KUtil.FindGameObjectByName(m_goYes, "member", true );
			if( member != null )
			{
				member.transform.localPosition = new Vector3( 100f, 352f, 0.0f );
				
				GameObject pos_intro = KUtil.FindGameObjectByName(m_goGuildInfo, "pos_intro", true );
				
				UILabel label = KUtil.FindComponentByName<UILabel>(pos_intro, "lab" );
				if(label)
				{
					label.maxLineCount = 1;
				}
			}
		}
	}
	
	public override void UpdateWindow()
	{
		m_goNewVolunteer.SetActive(KMonoSingletonGeneratable<KGuildManager>.Instance.IsNewVolunteer());

		// The joined path calls InitYesGuild and then SetMenu, which calls InitYesGuild again
		// before filling the chosen tab.
		if( KMonoSingletonGeneratable<KMy>.Instance.IsJoinGuild() )
		{
			InitYesGuild();
			SetMenu( m_currentGuildMenu );
		}
		else
		{
			InitNoGuild();
			UpdateRecommendGuildInfos();
		}	
	}

	private void InitNoGuild()
	{
		m_goYes.SetActive(false);
		m_goNo.SetActive(true);
	}

	/// <summary>
	/// Activates the joined root and fills the header labels, then sets button visibility by role.
	/// </summary>
	private void InitYesGuild()
	{
		m_goYes.SetActive(true);
		m_goNo.SetActive(false);

		TypeDefine.W2GuildInfo guildInfo = KMonoSingletonGeneratable<KMy>.Instance.MyGuildInfo;

		m_labGuildName.text = guildInfo.m_guildName;
		m_labGuildPoint.text = KString.Format( "{0} P", guildInfo.m_totalActionPoint );
		m_labGuildMasterName.text = guildInfo.m_OwnerName;
		// Shown as current count over DEFINE.GUILD_MEMBER_MAX_COUNT, e.g. "12/30" if the maximum
		// were 30.
		m_labGuildMemberCount.text = KString.Format( "{0}/{1}", guildInfo.m_userCount,DEFINE.GUILD_MEMBER_MAX_COUNT );

		// A master sees break plus the intro/notice edit buttons; anyone else sees only the leave
		// button.
		if( KMonoSingletonGeneratable<KMy>.Instance.IsGuildMaster() )
		{
			m_goGuildLeaveButton.SetActive(false);
			m_goGuildBreakButton.SetActive(true);

			m_goIntroModifyButton.SetActive(true);
			m_goIntroSaveButton.SetActive(true);

			m_goNoticeModifyButton.SetActive(true);
			m_goNoticeSaveButton.SetActive(true);
		}
		else
		{
			m_goGuildLeaveButton.SetActive(true);
			m_goGuildBreakButton.SetActive(false);

			m_goIntroModifyButton.SetActive(false);
			m_goIntroSaveButton.SetActive(false);

			m_goNoticeModifyButton.SetActive(false);
			m_goNoticeSaveButton.SetActive(false);
		}
	}

	public void UpdateRecommendGuildInfos()
	{
		// Old cells are destroyed first so repeated calls do not stack duplicates; an empty
		// recommendation list leaves the grid empty.
		NGUITools.DestroyChildren( m_gridGuild.transform );
		
		for( int i=0; i<KMonoSingletonGeneratable<KGuildManager>.Instance.m_recommendGuildInfos.Count; ++i )
		{
			TypeDefine.W2GuildInfo guildInfo = KMonoSingletonGeneratable<KGuildManager>.Instance.m_recommendGuildInfos[i];
			GameObject cell = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_guild");

			KUtil.AttachNodeIdentity( m_gridGuild.gameObject, cell );
			KCellRecommendGuild cellRecommendGuild = KUtil.AddComponet<KCellRecommendGuild>( cell );

			cellRecommendGuild.Init(guildInfo);
		}

		// Scroll position and grid layout are reset after the cells are added, so the new list
		// starts at the top.
		m_svGuild.ResetPosition();		
		m_gridGuild.Reposition();
	}

	/// <summary>
	/// Stores the tab first, so a later UpdateWindow reopens it, then refreshes the header before
	/// filling the tab.
	/// </summary>
	public void SetMenu( eGUILD_MENU menu )
	{
		m_currentGuildMenu = menu;

		InitYesGuild();
		
		switch( menu )
		{
		// Every tab except the dungeon tab hides the dungeon panel.
		case eGUILD_MENU.GUILD_INFO:		
			UpdateGuildDungeon(false);
			UpdateGuildInfo();
			break;
		case eGUILD_MENU.GUILD_MEMBER:	
			UpdateGuildDungeon(false);
			UpdateGuildMember();
			break;
		case eGUILD_MENU.GUILD_VOLUNTEER:
			UpdateGuildDungeon(false);
			// Reuses the member grid, passing false to list only applicants.
			UpdateGuildMember(false);
			break;
		// Builds the applicant list and then hides m_goGuildMember again. Because
		// UpdateGuildMember also hid m_goGuildInfo, only the dungeon panel stays visible.
		case eGUILD_MENU.GUILD_DUNGEON:			
			SetCurrentDonateGuildPoint( KMonoSingletonGeneratable<KMy>.Instance.MyGuildDungeonInfo.m_dungeonPoint, DEFINE.MAX_GUILD_DONATE_POINT );
			// The enter button and end time appear only when the dungeon status equals 1.
			ActiveEnterDungeonButton( KMonoSingletonGeneratable<KMy>.Instance.MyGuildDungeonInfo.m_dungeonStatus == 1 );
			UpdateGuildMember(false);
			UpdateGuildDungeon(true);
			m_goGuildMember.SetActive(false);
			
			string str = KString.FormatSubstring( "{0:N}", ".", KMonoSingletonGeneratable<KMy>.Instance.MyGuildBaseInfo.m_actionPoint );
			m_labMyActionPoint.text = KString.Format( "{0} : {1} P", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3074), str);


			// Remaining tickets are the maximum minus joins, clamped at zero. With a maximum of 3
			// and 5 joins, -2 becomes 0 and the label reads "0 / 3".
			int ticketCount = DEFINE.GUILD_DUNGEON_TICKET_MAX_COUNT - KMonoSingletonGeneratable<KMy>.Instance.MyGuildBaseInfo.m_dungeonJoinCount;
			if( ticketCount < 0 )
				ticketCount = 0;

			m_labTicket.text = KString.Format( "{0} / {1}", ticketCount, DEFINE.GUILD_DUNGEON_TICKET_MAX_COUNT );
			break;
		}
	}

	
	/// <summary>
	/// Builds a new string holding only the lowercase ASCII letters, the digits, and characters
	/// whose code lies in 44032..55215. Everything else is dropped, so "Ab_1" becomes "b1".
	/// </summary>
	string GetFilteringText(string text)
	{
		string returnText = string.Empty;
		
		char letter;
		foreach( var t in text )
		{
			letter = t;
			
			if( letter >= 'a' && letter <= 'z')
			{
				returnText += letter;
			}
			else if( letter >= 44032 && letter <= 55215 )
			{
				returnText += letter;
			}
			else if( letter >= '0' && letter <= '9' )
			{
				returnText += letter;
			}
		}
		
		return returnText;
	}
	
	/// <summary>
	/// Empty input is left as is; otherwise the field is replaced with KUtil.GetValidationString's
	/// result.
	/// </summary>
	private void OnInputIntroSubmit()
	{
		string word = m_inputIntro.value;
		
		if( string.IsNullOrEmpty( word ) )
			return;

		m_inputIntro.value = KUtil.GetValidationString(word);
	}
	
	private void OnInputNoticeSubmit()
	{
		string word = m_inputNotice.value;
		
		if( string.IsNullOrEmpty( word ) )
			return;
		
		m_inputNotice.value = KUtil.GetValidationString(word);
	}
	
	/// <summary>
	/// Shows the info panel and fills the intro, notice and action point labels from the player's
	/// guild data.
	/// </summary>
	private void UpdateGuildInfo()
	{
		m_goGuildInfo.SetActive(true);
		m_goGuildMember.SetActive(false);

		m_labGuildIntro.text = KMonoSingletonGeneratable<KMy>.Instance.MyGuildInfo.m_description;
		m_labGuildNotice.text = KMonoSingletonGeneratable<KMy>.Instance.MyGuildInfo.m_notice;		

		string str = KString.FormatSubstring( "{0:N}", ".", KMonoSingletonGeneratable<KMy>.Instance.MyGuildBaseInfo.m_actionPoint );
		m_labMyInfo.text = KString.Format( "{0} : {1} P", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3074), str);
		

		// Six holy item slots: item ids 1..6 map to label indices 0..5, and the ulong piece count
		// is cast to int before the data lookups.
		for( int i=0; i<6; ++i )
		{		
			KGuildHolyItem myHoly = KMonoSingletonGeneratable<KMy>.Instance.GetGuildHolyItem(i+1);
			
			if( myHoly != null )
			{
				ulong accumPieceCount = myHoly.m_accumPieceCount;				
				int buffPercentage = KMonoSingletonGeneratable<KDataManager>.Instance.GetGuildHolyItemBuffValue((int)accumPieceCount);
				int targetBuffPoint = KMonoSingletonGeneratable<KDataManager>.Instance.GetGuildHolyItemTargetBuffPoint((int)accumPieceCount);





				SetGuildBuffPercentage( i, buffPercentage );
				SetGuildHolyItemCount( i, (int)accumPieceCount, targetBuffPoint );


			}
			else
			{
				// A missing item shows 0% and the target for zero pieces.
				SetGuildBuffPercentage( i, 0 );
				
				int targetBuffPoint = KMonoSingletonGeneratable<KDataManager>.Instance.GetGuildHolyItemTargetBuffPoint(0);
				SetGuildHolyItemCount( i, 0, targetBuffPoint );
			}			
		}
	}

	/// <summary>
	/// Passing true activates the dungeon panel and false deactivates it; SetActive is called only
	/// when the state actually changes.
	/// </summary>
	private void UpdateGuildDungeon(bool isHide = false)
	{
		if(m_guildDungeon.activeSelf != isHide)
		{
			m_guildDungeon.SetActive(isHide);
		}
	}

	//길드 멤버 매핑 동작
	private void UpdateGuildMember( bool isMember = true )
	{
		// Always shows the member panel over the info panel, whichever list is built.
		m_goGuildInfo.SetActive(false);
		m_goGuildMember.SetActive(true);
					
		NGUITools.DestroyChildren( m_gridGuildMember.transform );
		
		for( int i=0; i<KMonoSingletonGeneratable<KGuildManager>.Instance.m_myGuildUserInfos.Count; ++i )
		{
			TypeDefine.W2GuildUserInfo guildUserInfo = KMonoSingletonGeneratable<KGuildManager>.Instance.m_myGuildUserInfos[i];

			// Users with m_belongToGuild 0 go only into the applicant list; all others go only
			// into the member list.
			if( isMember )		//멤버 리스트
			{
				if( guildUserInfo.m_belongToGuild == 0 )
					continue;
			}
			else				//가입 신청 리스트 요처
			{
				if( guildUserInfo.m_belongToGuild != 0 )
					continue;
			}
			
			GameObject cell = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_guild_member");
			
			KUtil.AttachNodeIdentity( m_gridGuildMember.gameObject, cell );
			KCellGuildMember cellGuildMember = KUtil.AddComponet<KCellGuildMember>( cell );
			
			cellGuildMember.Init( guildUserInfo );
		}
		
		// Scroll and layout are reset after rebuilding, as in UpdateRecommendGuildInfos.
		m_svGuildMember.ResetPosition();
		
		m_gridGuildMember.Reposition();
	}
	
	public void UpdateGuildIntro()
	{
		// Does nothing unless a save is pending; clearing afterwards makes a second call a no-op.
		if( string.IsNullOrEmpty( m_saveIntro ) )
			return;
		
		
		KMonoSingletonGeneratable<KMy>.Instance.MyGuildInfo.m_description = m_saveIntro;
		m_saveIntro = string.Empty;
	}
	
	public void UpdateGuildNotice()
	{
		if( string.IsNullOrEmpty( m_saveNotice ) )
			return;
		
		
		KMonoSingletonGeneratable<KMy>.Instance.MyGuildInfo.m_notice = m_saveNotice;
		m_saveNotice = string.Empty;
	}
	
	private void OnClickModifyIntro( GameObject go )
	{
		// Only focuses the input; the text is sent later by the save button.
		m_inputIntro.isSelected = true;
	}
	
	private void OnClickSaveIntro( GameObject go )
	{
		// The label text is compared with the stored description, and nothing is sent when they
		// are equal.
		if( KMonoSingletonGeneratable<KMy>.Instance.MyGuildInfo.m_description == m_labGuildIntro.text )
			return;

		// Text that fails the slang check shows an OK box and is not sent.
		if( KMonoSingletonGeneratable<KDataManager>.Instance.IsSlangID( m_labGuildIntro.text ) )		//	욕설 체크
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK
			                                                         , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200) //확인
			                                                         , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(1)	//욕설 등록 불가
			                                                         , null
			                                                         , null
			                                                         , false );
			
			return;
		}
		
		
		// Kept so UpdateGuildIntro can apply the same text locally later.
		m_saveIntro = m_labGuildIntro.text;
		
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_UPDATE_GUILD_INTRO(m_saveIntro);		
	}

	private void OnClickModifyNotice( GameObject go )
	{
		m_inputNotice.isSelected = true;
	}

	private void OnClickSaveNotice( GameObject go )
	{
		// Same flow as OnClickSaveIntro: skip if unchanged, reject slang, otherwise store and
		// send.
		if( KMonoSingletonGeneratable<KMy>.Instance.MyGuildInfo.m_notice == m_labGuildNotice.text )
			return;

		if( KMonoSingletonGeneratable<KDataManager>.Instance.IsSlangID( m_labGuildNotice.text ) )		//	욕설 체크
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK
			                            , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200) //확인
			                            , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(1)	//욕설 등록 불가
			                            , null
			                            , null
			                            , false );
			
			return;
		}
		
		m_saveNotice = m_labGuildNotice.text;
		
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_UPDATE_GUILD_NOTICE(m_saveNotice);
	}


	private void OnClickMenu( GameObject go )
	{
		// Enum.Parse throws if the object's name is not an eGUILD_MENU name, so this relies on the
		// renaming done in Init.
		eGUILD_MENU menu = (eGUILD_MENU)System.Enum.Parse( typeof(eGUILD_MENU), go.name );		
		SetMenu(menu);
	}

	private void OnClickGuildCreate( GameObject go )
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGuildCreate();
	}	


	private void OnClickGuildLeave( GameObject go )
	{
		// The leave request is sent only from the OK callback; cancel does nothing.
		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK_CANCEL							//OK & CANCLE
		                                                , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200) //확인
		                                                , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(227)	//길드를 탈퇴 하시겠습니까?
		                                                , (sender) => {
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GUILD_LEAVE();
		}																												// OK 버튼 눌리면 호출
		, null
		,false);
	}	

	private void OnClickGuildBreak( GameObject go )
	{
		// Same confirm pattern as leaving, but sends the guild delete request.
		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK_CANCEL							//OK & CANCLE
		                                         				, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200) //확인
		                                         				, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(226)	//길드를 해체 하시겠습니까?
		                                         				, (sender) => {
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GUILD_DELETE();
		}																												// OK 버튼 눌리면 호출
		, null
		,false);
	}

	private void OnClickSearch( GameObject go )
	{
		// An empty search label, or one still equal to UI text 3073, sends no request.
		if( string.IsNullOrEmpty(m_labSearch.text))
			return;
		
		if( m_labSearch.text == KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3073) ) //GUILD_SEARCH_LABELTEXT
			return;

		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_FIND_GUILD( m_labSearch.text );
	}

	private void OnClickRefresh( GameObject go )
	{
		// A click during the cooldown shows a message box and sends nothing.
		if( m_isWaitingRefresh )
		{			
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK
		                                                	, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200) //확인
		                                                	, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(194)	//잠시 후 갱신 가능
		                                                	, null
		                                                	, null
		                                                	,false );
			return;
		}

		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RECOMMEND_GUILD();

		StartCoroutine( CoWaitRecommendRefresh() );
	}

	private IEnumerator CoWaitRecommendRefresh(  )
	{		
		// StartCoroutine runs this up to the first yield immediately, so the flag is already set
		// when OnClickRefresh returns, and a second click in the same frame is blocked.
		m_isWaitingRefresh = true;
		yield return new WaitForSeconds(5.0f);	
		m_isWaitingRefresh = false;
	}


	//길드 던전 init
	private void InitGuildDungeon()
	{		
		// The dungeon panel is looked up under the "root guild" object.
		m_rootguild = KUtil.FindGameObjectByName(gameObject, "root guild", true );
		m_guildDungeon = KUtil.FindGameObjectByName(m_rootguild.gameObject, "guild_dungeon", true );

		m_btnEnterGuildDungeon = KUtil.FindComponentByName<UIButton>(m_guildDungeon, "btn_EnterDungeon" );
		m_labCurrentDonateGuildPoint = KUtil.FindComponentByName<UILabel>(m_guildDungeon, "lab_intro" );
		m_labDonateGuildPoint = KUtil.FindComponentByName<UILabel>(m_guildDungeon, "lab_donate" );
		m_labMyActionPoint = KUtil.FindComponentByName<UILabel>(m_guildDungeon, "lab_myActionPoint" );
		m_btnDonate1000 = KUtil.FindComponentByName<KButton>(m_guildDungeon, "btn_donate_1000" );
		m_btnDonate5000 = KUtil.FindComponentByName<KButton>(m_guildDungeon, "btn_donate_5000" );
		m_btnDonate10000 = KUtil.FindComponentByName<KButton>(m_guildDungeon, "btn_donate_10000" );
		// Setting a component's name renames its GameObject, so OnClickDonate can parse the amount
		// straight from go.name.
		m_btnDonate1000.name = "1000";
		m_btnDonate5000.name = "5000";
		m_btnDonate10000.name = "10000";
		m_labEndTime = KUtil.FindComponentByName<UILabel>(m_guildDungeon, "lab_endtime" );		
		m_labTicket = KUtil.FindComponentByName<UILabel>(m_guildDungeon, "ticket_count" );		

		UIEventListener.Get(m_btnEnterGuildDungeon.gameObject).onClick = OnClickEnterGuildDungeon;
		UIEventListener.Get(m_btnDonate1000.gameObject).onClick = OnClickDonate;
		UIEventListener.Get(m_btnDonate5000.gameObject).onClick = OnClickDonate;
		UIEventListener.Get(m_btnDonate10000.gameObject).onClick = OnClickDonate;	
	}
	
	
	/// <summary>
	/// Clears the dungeon rank data and the cached guild user list, then creates a refresh task.
	/// </summary>
	private void OnClickGuildRanking( GameObject go )
	{
		//길드 던전 랭킹 관련 초기화
		KMonoSingletonGeneratable<KGuildManager>.Instance.GuildDungeonRankClear();

		//길드유저 리스트 받기 위한 초기화
		KMonoSingletonGeneratable<KGuildManager>.Instance.ClearMyGuildUserInfo();

		//이제서야 길드 유저 리스트 받음
		PelveVio.RefreshGuildUserTask refreshTask = new PelveVio.RefreshGuildUserTask();
	}
	
	private void OnClickEnterGuildDungeon( GameObject go )
	{		
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGuildDungeon();
	}
	
	/// <summary>
	/// Zero becomes "-", and any other value its plain digits, e.g. 250 gives "250".
	/// </summary>
	private string NumberToString( int number )
	{
		string str;
		if( number == 0 )
		{
			str = "-";
		}
		else
		{
			str = number.ToString();
		}
		return str;
	}
	
	/// <summary>
	/// SetMenu passes DEFINE.MAX_GUILD_DONATE_POINT; 30000 applies only when the second argument is
	/// omitted. For example, 1200 gives "1200 P / 30000 P".
	/// </summary>
	public void SetCurrentDonateGuildPoint( int a_guildDonatePoint, int a_MAXGuildDonatePoint = 30000 )
	{
		m_labCurrentDonateGuildPoint.text = KString.Format( "{0} P / {1} P", a_guildDonatePoint, a_MAXGuildDonatePoint );
	}
	
	public void SetGuildBuffPercentage( int holyItemType, int a_percentage )
	{
		// holyItemType is an index into m_labBuffs, 0..5 when called from UpdateGuildInfo.
		m_labBuffs[holyItemType].text = KString.Format( "{0}%", a_percentage );
	}
	
	private void SetGuildHolyItemCount( int holyItemType, int count, int targetCount)
	{
		// Both numbers go through the same "{0:N}" formatting, and the label reads "count /
		// target".
		string str = KString.FormatSubstring( "{0:N}", ".",  count);
		string target = KString.FormatSubstring( "{0:N}", ".",  targetCount);
		m_labPieces[holyItemType].text = KString.Format( "{0} / {1}", str, target);
	}
	
	public void SetGuildBufficon( eGUILD_DUNGEN_TYPE a_type , string a_bufficon )
	{
		// The enum value is cast straight to an index into m_sprBuffs.
		m_sprBuffs[(int)a_type].spriteName = a_bufficon;
	}
	
	//기부 함.
	private void OnClickDonate( GameObject go )
	{		
		// go.name is "1000", "5000" or "10000" from InitGuildDungeon, and the lambda captures
		// usePoint, so OK sends that amount.
		int usePoint = int.Parse( go.name );
		//기부 하시겠습니까?
		string str = KString.Format( KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(247) , usePoint);		//길드 기부(소비 actionpoint)
		
		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK_CANCEL
		                                                , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200) //확인
		                                                , str
		                                                , (sender) => {
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_DONATION_ACTIONPOINT( usePoint );			
		}																												// OK 버튼 눌리면 호출
		, null
		,false);		
	}
	
	public void ClearDonationInput()
	{
		// Resets the donate label to UI text 7030.
		m_labDonateGuildPoint.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7030); //GUILD_DUNGEON_DONATE_POINT_TEXT
	}
	
	
	public void ActiveEnterDungeonButton( bool active )
	{
		// The enter button and the end time label are always shown or hidden together.
		m_btnEnterGuildDungeon.gameObject.SetActive(active);
		m_labEndTime.gameObject.SetActive(active);
		
		if(active)
		{
			
			if(KMonoSingletonGeneratable<KMy>.Instance.MyGuildDungeonInfo.m_instanceInfo != null)
			{
				// DateTime.Parse reads the end time string with the current culture and throws a
				// FormatException if it cannot parse it.
				System.DateTime dt = System.DateTime.Parse(KMonoSingletonGeneratable<KMy>.Instance.MyGuildDungeonInfo.m_instanceInfo.m_endTime);
				// Minutes below 10 get a leading zero, so 9:05 is shown as "9:05", not "9:5"; the
				// hour is never padded.
				if(dt.Minute < 10)
				{
					m_labEndTime.text = KString.Format( "{0}\n{1}/{2}/{3}\n{4}:0{5}"
					                                   , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(145)	//종료시간
					                                   , dt.Year,dt.Month,dt.Day,dt.Hour,dt.Minute );
				}
				else
				{
					m_labEndTime.text = KString.Format( "{0}\n{1}/{2}/{3}\n{4}:{5}"
					                                   , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(145)	//종료시간
					                                   , dt.Year,dt.Month,dt.Day,dt.Hour,dt.Minute );
				}
			}
		}		
	}	
}
