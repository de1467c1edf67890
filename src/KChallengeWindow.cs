/*
 * Shows a challenge ranking screen with a 3D character preview. Init finds the widgets and wires
 * click handlers, then CreateRtt sets up an off-screen camera that draws a mannequin into a
 * texture shown in the window. UpdateWindow redraws the player's own rank row, the ticket count
 * and the ranking grid for m_rankType. OnClickTab sets m_rankType from the clicked tab's name and
 * asks the server for that ranking. Bottom tabs switch between the preset view and a reward view
 * built from the reward table, and Release tears down what CreateRtt made.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KChallengeWindow : KWindow
{
	/// <summary>
	/// Position of the preview camera. CreateRtt places the mannequin 4 units in front of it, at
	/// ground height y = 0.
	/// </summary>
	private const float RTT_POSITION_X = -3000f;
	private const float RTT_POSITION_Y = 0.8f;
	private const float RTT_POSITION_Z = -4f;
	private UITexture 			m_rttCharacter;
	private RenderTexture 		m_rtt;
	private GameObject 			m_goCamera;
	private Camera 				m_camera;
	private KMannequin			m_mannequin;
	
	/// <summary>
	/// The tab names double as event data, because OnClickTab parses a button's name back into an
	/// eRANK_TYPE.
	/// </summary>
	private UIButton[]			m_tabs = new UIButton[2];
	private UIGrid				m_grid;
	private UIScrollView		m_scrollView;
	private UIGrid				m_gridReward;
	private UIScrollView		m_svReward;
	
	private UISprite			m_sprMyLeague;
	private UILabel				m_labMyRank;
	private UILabel				m_labMyLevel;
	private UILabel				m_labMyNick;
	private UILabel				m_labChallengeTicketCount;
	/// <summary>
	/// Preset buttons are named "1" to "5", and OnClickPreset1 parses that name as the preset
	/// index.
	/// </summary>
	private UIButton[]			m_tabPreset = new UIButton[5];
	private UIButton			m_btnReady;
	private UIButton			m_btnGetReward;
	
	private GameObject			m_goPresetView;
	private GameObject			m_goRewardView;
	
	/// <summary>
	/// Rank type whose data UpdateRank shows. Init sets it to RANK_CHALLENGE, and OnClickTab
	/// changes it.
	/// </summary>
	private eRANK_TYPE			m_rankType;
	
	public KChallengeWindow() : base()
	{
	}
	
	public override bool Init()
	{
		base.Init ();
		
		m_rttCharacter = KUtil.FindComponentByName<UITexture>(gameObject , "rtt");
		m_rttCharacter.gameObject.SetActive(true);
		// The render texture is sized from the UITexture widget, so the widget must be found
		// before CreateRtt runs.
		CreateRtt(m_rttCharacter.width, m_rttCharacter.height);
		m_rttCharacter.mainTexture = m_rtt;
		
		m_gridReward = KUtil.FindComponentByName<UIGrid>(gameObject , "grid_reward");
		m_svReward = KUtil.FindComponentByName<UIScrollView>(gameObject , "sv_reward");
		m_grid = KUtil.FindComponentByName<UIGrid>( gameObject, "grid" );
		m_scrollView = KUtil.FindComponentByName<UIScrollView>( gameObject, "scroll view" );
		
		GameObject tabPosGo = KUtil.FindGameObjectByName(gameObject , "pos_tab" , true);
		for( int	i = 0;i < 2;i++ )
		{
			// Tab objects are numbered from 1 ("tab1", "tab2") while the array is 0-based.
			int		index = i+1;
			m_tabs[i] = KUtil.FindComponentByName<UIButton>( gameObject, KString.Format( "tab{0}", index ) );
			UIEventListener.Get(m_tabs[i].gameObject).onClick = OnClickTab;
			m_tabs[i].name = i.ToString();
		}
		// Renaming the tabs to enum member names lets OnClickTab recover the rank type with
		// Enum.Parse. The first tab is the current daily champion ranking and the second is the
		// previous one.
		m_tabs[0].name = eRANK_TYPE.RANK_CHALLENGE.ToString();//현재 일일 champion
		m_tabs[1].name = eRANK_TYPE.RANK_CHALLENGE_BEFORE.ToString();//지난 champion
		
		//my rank
		tabPosGo = KUtil.FindGameObjectByName(gameObject , "my_rank" , true);
		m_sprMyLeague = KUtil.FindComponentByName<UISprite>(tabPosGo , "icon");
		m_labMyRank = KUtil.FindComponentByName<UILabel>(tabPosGo , "rank");
		m_labMyLevel = KUtil.FindComponentByName<UILabel>(tabPosGo , "level");
		m_labMyNick = KUtil.FindComponentByName<UILabel>(tabPosGo , "nick");
		//challenge count
		
		m_labChallengeTicketCount = KUtil.FindComponentByName<UILabel>(gameObject , "challenge_count");
		
		m_goPresetView = KUtil.FindGameObjectByName(gameObject , "view_preset" , true);
		m_goRewardView = KUtil.FindGameObjectByName(gameObject , "view_reward" , true);
		
		// preset event
		for( int	i = 0;i < 5;i++ )
		{
			int		index = i+1;
			m_tabPreset[i] = KUtil.FindComponentByName<UIButton>( m_goPresetView, index.ToString() );
			UIEventListener.Get(m_tabPreset[i].gameObject).onClick = OnClickPreset1;
			// Only the first m_presetCount buttons are shown. For example, with a count of 3,
			// buttons 1 to 3 are active and buttons 4 and 5 are hidden.
			if( i < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_presetCount)
			{
				m_tabPreset[i].gameObject.SetActive(true);
			}else
			{
				m_tabPreset[i].gameObject.SetActive(false);
			}
			// m_challegeDefPreset is compared with the 1-based index, not i, and the matching
			// button's toggle starts checked.
			if( index == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challegeDefPreset )
			{
				m_tabPreset[i].GetComponent<UIToggle>().startsActive = true;
			}
		}
		
		m_btnReady = KUtil.FindComponentByName<UIButton>( gameObject, "btn_ready" );
		UIEventListener.Get(m_btnReady.gameObject).onClick = OnClickReady;
		m_btnGetReward = KUtil.FindComponentByName<UIButton>( gameObject, "btn_reward" );
		UIEventListener.Get(m_btnGetReward.gameObject).onClick = OnClickGetReward;
		
		//footer
		tabPosGo = KUtil.FindGameObjectByName(gameObject , "pos_tab_bot" , true);
		for( int	i = 0;i < 2;i++ )
		{
			int		index = i+1;
			m_tabs[i] = KUtil.FindComponentByName<UIButton>( gameObject, KString.Format( "tab{0}", index ) );
			UIEventListener.Get(m_tabs[i].gameObject).onClick = OnClickBottomTab;
			m_tabs[i].name = i.ToString();
		}
		
		// The preset view is visible first, which matches bottom tab 0.
		m_goPresetView.SetActive(true);
		m_goRewardView.SetActive(false);
		
		//help
		tabPosGo = KUtil.FindGameObjectByName(gameObject , "btn_help" , true);
		UIEventListener.Get(tabPosGo).onClick = OnClickHelp;
		
		m_rankType = eRANK_TYPE.RANK_CHALLENGE;
		return true;
	}
	
	public override void Complete ()
	{
		// Tutorial 9 is the challenge tutorial, the same one OnClickHelp loads.
		KMonoSingletonGeneratable<KTutorialManager>.Instance.CheckCompleteTutorial(9);//챌린지
	}
	
	private void CreateRtt( int width, int height )
	{
		// Each of the three pieces is created only while its field is null. Repeated calls reuse
		// the existing camera, texture and mannequin until Release clears the fields.
		if( m_camera == null )
		{
			m_goCamera = new GameObject("rtt camera");
			m_goCamera.transform.position = new Vector3( RTT_POSITION_X, RTT_POSITION_Y, RTT_POSITION_Z );
			m_goCamera.transform.rotation = Quaternion.Euler( 0, -45, 0 );

			m_camera = m_goCamera.AddComponent<Camera>();
			// The camera renders only objects on the "RTT" layer and fills the background with a
			// solid dark grey.
			m_camera.cullingMask = 1<<LayerMask.NameToLayer("RTT");
			m_camera.clearFlags = CameraClearFlags.SolidColor;
			m_camera.backgroundColor = KUtil.ConvertColorA(41, 41, 41, 255);
			m_camera.fieldOfView = 30f;
		}
		
		if( m_rtt == null )
		{
			// The texture is four times the widget size. For example, a 200×300 widget gets an
			// 800×1200 ARGB32 texture with a 16-bit depth buffer.
			int	w = width*4;
			int h = height*4;
			int depth = 16;
			
			m_rtt = new RenderTexture(w, h, depth, RenderTextureFormat.ARGB32);
			
			// Assigning the target before Render draws one frame into the new texture at once.
			m_camera.targetTexture = m_rtt;
			m_camera.Render();
		}
		
		if (m_mannequin == null) {
			// The mannequin goes 4 units along the camera's forward direction, flattened to y = 0.
			// The camera's yaw is -45 and the mannequin's is 135, which differ by 180 degrees, so
			// the mannequin faces the camera.
			Vector3 v = m_camera.transform.position + m_camera.transform.forward*4;
			v.y = 0;

			m_mannequin = KMonoSingletonGeneratable<KActorManager>.Instance.CreateDefenceMannequin(v, Quaternion.Euler(0,135,0));
			m_mannequin.Avatar.SetAnimation("stand", true, 1, 0.08f);
		}
	}
	
	public override void UpdateWindow ()
	{
		UpdateRank();
	}
	
	/// <summary>
	/// Destroys the preview camera and removes the mannequin through the actor manager; the render
	/// texture is destroyed here.
	/// </summary>
	public override void Release ()
	{
		// The camera is detached from the texture before the texture is destroyed.
		if( m_camera != null )
			m_camera.targetTexture = null;
		if( m_rtt != null )
			UnityEngine.Object.Destroy(m_rtt);
		NGUITools.Destroy(m_goCamera);
		// The mannequin is removed through the actor manager rather than through m_mannequin.
		KMonoSingletonGeneratable<KActorManager>.Instance.RemoveManneguin();
		
		// Nulling the fields lets a later CreateRtt rebuild everything, since it checks each one
		// for null.
		m_rttCharacter = null;
		m_rtt = null;
		m_goCamera = null;
		m_camera = null;
		m_mannequin = null;
	}
	
	private void UpdateRank()
	{
		KRankInfo	myRankInfo = KMonoSingletonGeneratable<KRankManager>.Instance.GetMyRankInfo(m_rankType);
		
		m_sprMyLeague.spriteName = KRankManager.GetLeaguIconName(myRankInfo.m_rank);
		
		// Rank 0 is treated as unranked: the row shows "-" and hides the league icon.
		if( myRankInfo.m_rank == 0 )
		{
			m_labMyRank.text = KString.Format("-");
			m_sprMyLeague.gameObject.SetActive(false);
		}else
		{
			m_sprMyLeague.gameObject.SetActive(true);
			// Language settings 3 and 4 get their own rank formats. Rank 12 shows as "第 12名" for
			// 3, "12位" for 4 and "12" otherwise.
			switch(KMonoSingletonGeneratable<KSettingManager>.Instance.Language) 
			{
			case 3://cn
				m_labMyRank.text = KString.Format("第 {0}名", myRankInfo.m_rank);
				break;
			case 4:
				m_labMyRank.text = KString.Format("{0}位", myRankInfo.m_rank);
				break;
			default:
				m_labMyRank.text = KString.Format("{0}", myRankInfo.m_rank);
				break;
			}
		}
			
		m_labMyLevel.text = KString.Format("Level {0}", myRankInfo.m_level);
		m_labMyNick.text = myRankInfo.m_nickName;
		
		m_labChallengeTicketCount.text = KString.Format("{0}", KMonoSingletonGeneratable<KMy>.Instance.User.m_pvpCurrentInfo.m_ticketCount);
		
		// Old rows are destroyed before rebuilding, so repeated updates don't stack duplicate
		// cells.
		NGUITools.DestroyChildren( m_grid.transform );
		
		//순위순으로 Sort하자
		KMonoSingletonGeneratable<KRankManager>.Instance.Sort();
		
		List<KRankInfo>	rankList = KMonoSingletonGeneratable<KRankManager>.Instance.GetRankList(m_rankType);
			
		// If the manager has no list for this type, the grid stays empty.
		if( rankList != null )
		{
			for( int	i = 0;i<rankList.Count;i++ )
			{
				KRankInfo	info = rankList[i];
				AddRankInfo(info);
			}
		}

		// The current ranking shows Ready. The previous ranking shows the reward button only when
		// m_pvpInfo exists and its m_rewardFlag is 0.
		if( m_rankType == eRANK_TYPE.RANK_CHALLENGE )
		{
			m_btnReady.gameObject.SetActive(true);
			m_btnGetReward.gameObject.SetActive(false);
		}else
		{
			m_btnReady.gameObject.SetActive(false);
			
			if( KMonoSingletonGeneratable<KMy>.Instance.User.m_pvpInfo != null &&  
				KMonoSingletonGeneratable<KMy>.Instance.User.m_pvpInfo.m_rewardFlag == 0 )
			{
				m_btnGetReward.gameObject.SetActive(true);
			}else
			{
				m_btnGetReward.gameObject.SetActive(false);
			}
		}
		
		// The scroll view and grid are reset after the children change, so the new rows are laid
		// out from the top.
		m_scrollView.ResetPosition();
		m_grid.Reposition();   		
	}
	
	private void AddRankInfo( KRankInfo info )
	{
		// Each row is a fresh clone of the rank cell prefab, attached under the grid so that
		// Reposition lays it out.
		GameObject addGo = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "gui/cell_rank_pvp" );
		UILabel		rank = KUtil.FindComponentByName<UILabel>( addGo, "rank" );
		UISprite	icon = KUtil.FindComponentByName<UISprite>( addGo, "icon" );
		UILabel		level = KUtil.FindComponentByName<UILabel>( addGo, "level" );
		UILabel		nick = KUtil.FindComponentByName<UILabel>( addGo, "nick" );
		
		rank.text = info.m_rank.ToString();
		icon.spriteName = KRankManager.GetLeaguIconName(info.m_rank);
		nick.text = info.m_nickName;
		level.text = KString.Format("Level {0}", info.m_level);
		
		KUtil.AttachNodeIdentity(m_grid.gameObject, addGo);
	}
	
	private void		UpdateRewardList()
	{
		// The reward grid is cleared and refilled with one cell per reward table row, in table
		// order.
		NGUITools.DestroyChildren(m_gridReward.transform);
		
		for( int i = 0;i < KMonoSingletonGeneratable<KDataManager>.Instance.m_challengeRewardTable.Count;i++ )
		{
			KChallengeRewardData	info = KMonoSingletonGeneratable<KDataManager>.Instance.m_challengeRewardTable[i];
			AddRewardInfo(info);
		}
		
		m_svReward.ResetPosition();
		m_gridReward.Reposition();
	}
	
	private void AddRewardInfo( KChallengeRewardData info )
	{
		GameObject addGo = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "gui/cell_tower_reward" );
		UILabel		rank = KUtil.FindComponentByName<UILabel>( addGo, "rank" );
		
		// Rank label formats: "5 ~ 10" for a range, "11 ~" when m_endRank is 0, and "3" when begin
		// equals end.
		if( info.m_beginRank != info.m_endRank )
		{
			if( info.m_endRank == 0 )
				rank.text = KString.Format("{0} ~", info.m_beginRank);
			else
				rank.text = KString.Format("{0} ~ {1}", info.m_beginRank, info.m_endRank);
		}else
			rank.text = KString.Format("{0}", info.m_beginRank);
		
		// Four slots, item_1 to item_4, read entries 0 to 3 of m_itemIndexs and m_itemCounts.
		// Slots with a count of 0 or less are hidden.
		for( int i = 0;i<4;i++ )
		{
			GameObject	bonusGo = KUtil.FindGameObjectByName( addGo, KString.Format("item_{0}", i+1), true );
			UITexture	icon = KUtil.FindComponentByName<UITexture>(bonusGo, "bonus_img");
			UILabel		count = KUtil.FindComponentByName<UILabel>(bonusGo, "bonus_count");
			int			itemid = info.m_itemIndexs[i];
			int			itemcount = info.m_itemCounts[i];
			
			if(itemcount >0)
			{
				bonusGo.SetActive(true);
				KItemData	item = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemid);
				// The icon is loaded from Resources at texture/icon/ followed by the item's
				// m_image.
				icon.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", item.m_image)) as Texture;
				count.text = KString.Format("x {0}", itemcount);
			}else
			{
				bonusGo.SetActive(false);
			}
		}
		
		KUtil.AttachNodeIdentity(m_gridReward.gameObject, addGo);
	}
	
	#region event
	public void OnClickTab(GameObject go)
	{
		// The go.name parsed here is the enum member name set in Init. This handler only stores
		// the type and sends the request, and UpdateRank reads m_rankType when it draws.
		m_rankType = (eRANK_TYPE)Enum.Parse(typeof(eRANK_TYPE), go.name);
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RANK(m_rankType, 1);
	}
	
	public void OnClickBottomTab(GameObject go)
	{
		// The button name is parsed as an int: 0 shows the preset view, and 1 shows the reward
		// view and rebuilds it each time. Other values are ignored.
		int 	tabIndex = System.Int32.Parse(go.name);
		switch(tabIndex)
		{
		case 0:
			m_goPresetView.SetActive(true);
			m_goRewardView.SetActive(false);
			break;
		case 1:
			m_goPresetView.SetActive(false);
			m_goRewardView.SetActive(true);
			UpdateRewardList();
			break;
		}
	}
	
	public void OnClickPreset1(GameObject go)
	{
		// Clicking the preset that is already the default sends nothing. Otherwise the parsed
		// 1-based index is passed as both arguments.
		int presetIndex = int.Parse(go.name);
		if( KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challegeDefPreset == presetIndex )
			return;
		
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CHALLENGE_PRESET(presetIndex, presetIndex);
	}
	
	public void OnClickReady(GameObject go)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CHALLENGE_READY();
	}
	
	public void OnClickGetReward(GameObject go)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_REWARD_PVP();
	}
	
	public void OnClickHelp(GameObject go)
	{
		KMonoSingletonGeneratable<KTutorialManager>.Instance.Load(9);
	}
	#endregion
}
