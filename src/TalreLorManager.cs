/*
 * Runs one dungeon run as a finite state machine. Callers queue a state with SetNextState, and
 * each Tick first applies any pending change (the old state's EXIT, then the new state's ENTER)
 * and then runs the current state's UPDATE. The handlers below are named by state plus ENTER,
 * UPDATE or EXIT. A floor moves from READY through FLOOR_START and FLOOR_PLAY to FLOOR_TELEPORT
 * and FLOOR_CLEAR, goes to FLOOR_WAIT when the champion dies, and is rebuilt in FLOOR_NEXT.
 * CoCreateEverything and CoNext both load a floor and reset the shared enemy and resurrection
 * counters that the play and wait states read, and coroutines advance most states from later
 * frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TalreLorManager : KMonoSingletonGeneratable< TalreLorManager >
{
	/// <summary>
	/// The state whose handlers are installed. ChangeUpdate copies m_nextState into it only when
	/// the two differ, so requesting the current state again does not re-run its ENTER.
	/// </summary>
	eGAME_STATE						m_currentState;				
	/// <summary>
	/// Pending state written by SetNextState. Several writes before the next Tick collapse to the
	/// last one.
	/// </summary>
	eGAME_STATE						m_nextState;				
	/// <summary>
	/// First-in, first-out queue: AddMonsterInfo appends and PopMonsterInfo takes from the front.
	/// </summary>
	List< TypeDefine.W2MonsterInfo >	m_monsterInfos;				
	/// <summary>
	/// Enemies left on the current floor. It is set when a floor loads and lowered by DestoryEnemy,
	/// and FLOOR_PLAY_UPDATE treats any value below 1, including negatives, as cleared.
	/// </summary>
	int								m_enemyCount;						 				
	/// <summary>
	/// Camera-relative unit vector built by UpdateControll during a drag. The write-only
	/// ControlDirection property can overwrite it from outside.
	/// </summary>
	Vector3							m_controlDirection;			 	
	/// <summary>
	/// Deaths that may still offer revival: 1 above floor 3500, otherwise -1. FLOOR_WAIT_ENTER
	/// treats a negative value as unlimited and zero as none left.
	/// </summary>
	int								m_resurrectionCount;
	
	#region target function
	/// <summary>
	/// Handlers of the current state, swapped as a set by ChangeUpdate. They are public, so outside
	/// code can call or replace them.
	/// </summary>
	public System.Action DoFsmEnter;
	public System.Action DoFsmUpdate;
	public System.Action DoFsmExit;
	#endregion target function

	/// <summary>
	/// True while CoNextFloorWating is counting down, so FLOOR_TELEPORT_UPDATE does not start it a
	/// second time.
	/// </summary>
	bool							m_isNextFloorWating;
	bool							m_isCompleteNext;
	
	#region property
	//		프로퍼티
	//		프로퍼티
	//		프로퍼티
	//		프로퍼티
	public Vector3 ControlDirection
	{
		set
		{ 
			m_controlDirection 	= value; 
		}
	}
	#endregion

	public TalreLorManager()
	{
		m_monsterInfos = new List<TypeDefine.W2MonsterInfo>();

		// Starting with DoNothing lets Tick invoke all three delegates before the first state
		// change without hitting a null delegate.
		DoFsmEnter	= Ktl.DoNothing;
		DoFsmUpdate = Ktl.DoNothing;
		DoFsmExit	= Ktl.DoNothing;
	}
	
	// 초기화
	// 초기화
	// 초기화
	// 초기화
	public bool Init()
	{
		// Performs no setup and always reports success.
		return true;
	}
	
	public void ClearMonsterInfo()
	{
		m_monsterInfos.Clear();
	}
	
	public void AddMonsterInfo( TypeDefine.W2MonsterInfo info )
	{
		m_monsterInfos.Add( info );
	}
	
	public TypeDefine.W2MonsterInfo PopMonsterInfo()
	{
		// An empty queue yields null instead of throwing.
		if( 1 > m_monsterInfos.Count ) 
			return null;

		TypeDefine.W2MonsterInfo info	= m_monsterInfos[ 0 ];
		// Remove drops the first entry equal to info, which is index 0 here, so every later entry
		// moves forward by one.
		m_monsterInfos.Remove( info );
		return info;
	}
	
	public void Tick()
	{
		// The pending change is applied before the update. A state requested during last frame's
		// UPDATE therefore gets its ENTER and its first UPDATE in the same Tick. For example, once
		// FLOOR_PLAY_UPDATE asks for FLOOR_TELEPORT, the next Tick exits PLAY, enters TELEPORT and
		// runs FLOOR_TELEPORT_UPDATE.
		ChangeUpdate();		// fsm
		DoFsmUpdate();
	}

	public int GetEnemeyCount()
	{
		return m_enemyCount;
	}

	public void DestoryEnemy()
	{
		// There is no lower bound: extra calls push the count below zero, and that still reads as
		// cleared.
		--m_enemyCount;
	}
	// 상태 관리
	// 상태 관리
	// 상태 관리
	// 상태 관리
	// 상태 관리
	// LOAD 상태------
	#region CreateEverything
	public IEnumerator CoCreateEverything()
	{
		// Loads the current floor behind the loading window, raising it to 40, 60 and 80 percent
		// as the environment, champion and monsters come up. Each step yields on its coroutine, so
		// the next step sees the objects the previous one made.
		int floor 						= ( int ) KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearDamageList();
		m_resurrectionCount = floor > 3500 ? 1 : -1;
		/////////////////////////////////////////////
		KMapData data					= KMonoSingletonGeneratable<KDataManager>.Instance.GetMapData( floor );
		// For a map with m_count 10 and m_bossCount 1 this starts at 11. With three bonus bosses
		// on a floor above the best cleared one, it becomes 14.
		m_enemyCount					= data.m_count + data.m_bossCount;

		// Bonus bosses only count toward the floor's enemy total while this floor is above the
		// best cleared floor. Once the floor has been cleared they are left out. CoNext adds them
		// the same way.
		if ( ( int ) KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber < ( int ) KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber && null != data.m_bonusBossIndexs )
		{
			m_enemyCount				+= data.m_bonusBossIndexs.Count;
		}
		/////////////////////////////////////////////
		yield return StartCoroutine( KMonoSingletonGeneratable<KMapManager>.Instance.CreateEnvironment( false ) );	//환경 셋팅 함수. 맵 데이터에 따라 환경을 셋팅해준다
		yield return StartCoroutine( KMonoSingletonGeneratable<KMapManager>.Instance.CoCreateDugeon() );	// 맵 셋팅, 에이젼트를 생성한다
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent( 40.0f );

		// az is fetched after CoCreateDugeon has finished, so it is the zone of the newly built
		// dungeon.
		KAgentZone			az			= KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();

		yield return StartCoroutine( az.CreateChampion() );	// 챔피언 생성
		// Init and InitAbility run only on this first load; CoNext places its champion without
		// them.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Init();	// 챔피언 초기화
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility( 1 );	// 챔피언 능력치 초기화

		// The avatar starts 3 units below its root, with its shadow hidden and a yaw of 135
		// degrees. AutoAction stays off until FLOOR_PLAY_ENTER turns it on.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.gameObject.transform.localPosition = new Vector3( 0.0f, -3.0f, 0.0f );
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Shadow.gameObject.SetActive( false );
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction	= false;

		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.TM.rotation	= Quaternion.Euler( 0.0f, 135.0f, 0.0f );
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent( 60.0f );

		KMonoSingletonGeneratable<KMapManager>.Instance.InitAgentZone();
		// m_existData chooses SetMonsterIndexs2 over SetMonsterIndexs. This runs after
		// InitAgentZone and before LoadMonster, the same order CoNext uses.
		if ( true == data.m_existData )
		{
			KMonoSingletonGeneratable<KMapManager>.Instance.SetMonsterIndexs2( data );
		}
		else
		{
			KMonoSingletonGeneratable<KMapManager>.Instance.SetMonsterIndexs( data );
		}
		
		yield return StartCoroutine( az.LoadMonster() );	// 몬스터 로드
		yield return StartCoroutine( az.CreateMonsters() );	// 몬스터 생성	
		yield return StartCoroutine( az.CreatePet() );	// 펫 생성

		// The equipped battle pet, if any, has its attack set from the floor number once the pets
		// exist.
		KBattlePet battlePet = KMonoSingletonGeneratable<KActorManager>.Instance.GetEquipBattlePet();
		if( null != battlePet )
		{
			battlePet.SetAttackAbility( floor, true );
		}

		KUnit				unit		= KMonoSingletonGeneratable<KActorManager>.Instance.m_units[ KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count - 1 ];
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent( 80.0f );
		yield return null;
	}
	#endregion CreateEverything

	#region controll
	/// <summary>
	/// Turns touch input into the champion's whirlwind skill. A press starts the skill when MP
	/// allows; while it spins, holding steers it and releasing cancels it. Nothing happens while
	/// the champion cannot be controlled.
	/// </summary>
	void UpdateControll()
	{
		KChampion			agent		= KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;	// 챔프 액터

		if ( false == agent.IsPossibleControl() )
			return;
		
		if ( false == agent.IsWhirlwind() )
		{
			// MP가 부족하면 회오리 버튼을 눌러도 스킬을 발사하지 않는다
			if ( KMonoSingletonGeneratable< KInputSystem >.Instance.IsDown )
			{
				// Only MP strictly below the requirement blocks the press; MP exactly equal to it
				// still fires the skill.
				if ( DEFINE.REQUIRE_WHIRLWIND_MP > ( float ) agent.Ablility.m_MP )	// 마나 보유분이 회오리에 필요한 마나 이하라면
				{
					return;
				}

				agent.IsManualControl		= true;
				agent.SetNextState( eUNIT_STATE.SKILL );	// skill 로 간다
			}
		}
		else
		{
			if ( KMonoSingletonGeneratable< KInputSystem >.Instance.IsDown )
			{
				// While the skill is active, a press cancels the automatic skill and takes manual
				// control. The checks below then choose between release and drag in the same call.
				agent.CancelAutoSkill();
				agent.IsManualControl		= true;	
				agent.SkillMoveOffset		= KMonoSingletonGeneratable< KInputSystem >.Instance.Offset;
			}
			if ( false == KMonoSingletonGeneratable< KInputSystem >.Instance.IsDown )
			{
				// Releasing the input ends the skill and hands the champion back to automatic
				// control.
				agent.CancelSkill();
				agent.IsManualControl		= false;
				agent.SkillMoveOffset		= KMonoSingletonGeneratable< KInputSystem >.Instance.Offset;
			}
			else if ( KMonoSingletonGeneratable< KInputSystem >.Instance.IsDrag )
			{
				agent.CancelAutoSkill();
				agent.IsManualControl		= true;

				// 카메라 회전에 따른 벡터 보정
				Quaternion tempRotation		= Quaternion.Euler( new Vector3( 1, 0, -1 ) );
				Vector3 fwd					= KMonoSingletonGeneratable<KCameraManager>.Instance.GCam.transform.forward;		// 시선 벡터
				// Flattening forward onto the ground plane keeps camera pitch out of the yaw.
				// Example: forward (1, -0.5, 1) becomes (1, 0, 1), a 45 degree yaw, so an input
				// Direction of (0, 0, 1) becomes about (0.707, 0, 0.707) after the rotation and
				// Normalize.
				fwd.y						= 0.0f;
				Quaternion quatenion		= Quaternion.LookRotation( fwd );
				m_controlDirection			= quatenion  * KMonoSingletonGeneratable< KInputSystem >.Instance.Direction;
				m_controlDirection.Normalize();

				agent.SkillMoveDirection 	= m_controlDirection;
				agent.SkillMoveOffset		= KMonoSingletonGeneratable< KInputSystem >.Instance.Offset;
			}
		}
	}
	#endregion controll

	#region Pause
	public void Pause()
	{
		// The pause is passed to the game window only in play, wait and teleport; in any other
		// state the call does nothing.
		if ( m_currentState == eGAME_STATE.FLOOR_PLAY 
		|| m_currentState == eGAME_STATE.FLOOR_WAIT 
		|| m_currentState == eGAME_STATE.FLOOR_TELEPORT )
		{
			KMonoSingletonGeneratable< KGUI >.Instance.GameWindow.Pause();
		}
	}
	#endregion Pause

	#region functions
	// 함수
	// 함수
	// 함수
	// 함수
	// 함수
	public void SetNextState( eGAME_STATE state )
	{
		// Only records the request. Nothing changes until ChangeUpdate runs, normally from the
		// next Tick.
		m_nextState				= state;
	}

	public void ChangeUpdate()
	{
		// Equal states mean no transition, so any repeated call in one frame after the first does
		// nothing.
		if ( m_nextState == m_currentState )
		{
			return;
		}
		
		// 한 프레임에서 여러 번 호출될 수 있으니 pass
		m_currentState = m_nextState;
		// 이전 상태의 exit
		DoFsmExit();
		
		// DoFsmExit above still pointed at the old state's handler, because it ran before these
		// reassignments even though m_currentState already holds the new state. Each delegate is
		// built from a suffix, this instance, a DoNothing fallback and the new state, matching the
		// STATE_SUFFIX handler names below.
		DoFsmEnter	= Ktl.ConfigureDelegate< System.Action, TalreLorManager, eGAME_STATE >	// 다음 상태의 enter
		(
			"ENTER"
		,	this
		,	Ktl.DoNothing
		,	m_currentState
		);

		DoFsmUpdate	= Ktl.ConfigureDelegate< System.Action, TalreLorManager, eGAME_STATE >	// 다음 상태의 loop
		(
			"UPDATE"
		,	this
		,	Ktl.DoNothing
		,	m_currentState
		);

		DoFsmExit 	= Ktl.ConfigureDelegate< System.Action, TalreLorManager, eGAME_STATE >	// 다음 상태의 exit
		(
			"EXIT"
		,	this
		,	Ktl.DoNothing
		,	m_currentState
		);

		// ENTER runs last, once all three delegates point at the new state. If ENTER calls
		// SetNextState, it only queues the following change for a later Tick.
		DoFsmEnter();
	}
	
	public void ChangeUpdateImmediate( eGAME_STATE state )
	{
		// Transitions within this call instead of waiting for Tick. The new state's UPDATE still
		// waits for the next Tick.
		SetNextState( state );
		ChangeUpdate();
	}
	#endregion functions
	
	#region fsm functions
	// fsm 함수
	// fsm 함수
	// fsm 함수

	// READY
	protected virtual void READY_ENTER()
	{
		// Starts generation in the current zone and hides the champion and every mercenary.
		// FLOOR_START then brings them back out through the GEN state.
		KAgentZone		az			= KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
									az.ActiveGenerate();

		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetVisibleAvatar( false );

		for ( int i=0; i<KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i )
		{
			KUnit					pet			= KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[ i ];

			pet.SetVisibleAvatar( false );
		}
		
		SetNextState( eGAME_STATE.FLOOR_START );	// 다음 게임 상태가 FLOOR_START 라는 의미
	}

	// FLOOR_START
	protected virtual void FLOOR_START_ENTER()
	{
		// 운영 데이터 : 보상(아이템) 카운트 초기화
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearMonsterKillInfo();

		// Every unit is sent to GEN, and CoStartFX waits for the champion to leave it before play
		// begins.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState( eUNIT_STATE.GEN );
		for ( int i=0; i<KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i )
		{
			KUnit					pet			= KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[ i ];

			pet.SetNextState( eUNIT_STATE.GEN );
		}

		StartCoroutine( "CoStartFX" );
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.ActiveGetItemFont();
	}

	protected virtual void FLOOR_START_UPDATE()
	{

	}

	protected virtual void FLOOR_START_EXIT()
	{
		
	}

	IEnumerator CoStartFX()
	{
		// After one second, polls once per frame until the champion has left both GEN and READY,
		// then queues FLOOR_PLAY.
		yield return new WaitForSeconds( 1.0f );

		while ( true )
		{
			if ( eUNIT_STATE.GEN != KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState
			&& eUNIT_STATE.READY != KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState )
			{
				break;
			}
			
			yield return null;
		}
		
		SetNextState( eGAME_STATE.FLOOR_PLAY );
	}

	IEnumerator CoPetGen()
	{
		yield return new WaitForSeconds( 1.0f );

		for ( int i=0; i<KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i )
		{
			KUnit					pet			= KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[ i ];

			pet.SetNextState( eUNIT_STATE.GEN );
			yield return new WaitForSeconds( 1.0f );
		}
	}

	// FLOOR_PLAY
	protected virtual void FLOOR_PLAY_ENTER()
	{
		// Turns on input and automatic action. CoUIInputActive lets UICamera events through again
		// one second later.
		KMonoSingletonGeneratable<KTutorialManager>.Instance.NextStep();
		KMonoSingletonGeneratable< KInputSystem >.Instance.SetActive( true );		// 움직이는 ui의 조작을 가능하게 한다

		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction	= true;
		StartCoroutine( "CoUIInputActive" );

		// A champion that is already standing, attacking or casting keeps its state. Only a
		// champion in some other state, such as just after GEN, is given a new one below.
		if ( eUNIT_STATE.STAND == KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState 
		|| eUNIT_STATE.ATTACK == KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState 
		|| eUNIT_STATE.SKILL == KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState )
		{
			// 전투 중간에 Start됨
			return;
		}
		
		if ( true == KMonoSingletonGeneratable<KSettingManager>.Instance.AutoPortal )
		{
			// With AutoPortal on, a champion with nothing to pick up and m_currentFloor at 0
			// (FLOOR_NEXT_ENTER sets it to 0) is sent to RETURN. Every other case goes to STAND.
			if ( false == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsPossiblePickupItem()
			&& 0 == ( int ) KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor )
			{
				KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState( eUNIT_STATE.RETURN );
			}
			else
			{
				KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState( eUNIT_STATE.STAND );
			}
		}
		else
		{
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState( eUNIT_STATE.STAND );
		}
	}

	protected virtual void FLOOR_PLAY_UPDATE()
	{
		UpdateControll();
		if ( KMonoSingletonGeneratable<KGUI>.Instance.GameWindow )
			KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateDemageMeter();

		// The cleared check comes before the death check. In a frame where the last enemy falls
		// and the champion dies, the floor still goes to FLOOR_TELEPORT.
		if ( 1 > m_enemyCount )
		{
			SetNextState( eGAME_STATE.FLOOR_TELEPORT );
			return;
		}

		// When every present enemy is dead but the zone does not report itself clear, more
		// monsters are spawned without yielding. m_enemyCount, not this check, decides when the
		// floor is done.
		if ( true == KMonoSingletonGeneratable<KActorManager>.Instance.IsAllDieEnemy() )
		{
			KAgentZone						az			= KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
			KMonoSingletonGeneratable<KTutorialManager>.Instance.NextStep();

			if ( false == az.IsClear() )
			{
				StartCoroutine( az.CreateMonsters() );
			}
		}

		if ( true == KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie() )
		{
			SetNextState( eGAME_STATE.FLOOR_WAIT );		
			return;
		}
	}

	protected virtual void FLOOR_PLAY_EXIT()
	{
		KMonoSingletonGeneratable< KInputSystem >.Instance.SetActive( false );	// 움직이는 ui의 조작을 불가능하게 한다
	}

	IEnumerator CoUIInputActive()
	{
		yield return new WaitForSeconds( 1.0f );
		UICamera.ignoreAllEvents	= false;
	}

	// FLOOR_WAIT
	protected virtual void FLOOR_WAIT_ENTER()
	{
		KMonoSingletonGeneratable< KInputSystem >.Instance.SetActive( false );		// 움직이는 UI의 조작을 불가능하게 한다

		// Example above floor 3500: the count starts at 1, so the first death lowers it to 0 and
		// offers revival, and the second death goes home. Below that floor the count stays -1, so
		// every death offers revival.
		if ( 0 > m_resurrectionCount )
		{
			StartCoroutine( "CoResurrectionMsg" );
		}
		else if ( 0 < m_resurrectionCount )
		{
			--m_resurrectionCount;
			StartCoroutine( "CoResurrectionMsg" );
		}
		else
		{
			StartCoroutine( CoGoHome() );
		}
	}

	protected virtual void FLOOR_WAIT_UPDATE()
	{
		
	}

	protected virtual void FLOOR_WAIT_EXIT()
	{
		
	}
	
	IEnumerator CoResurrectionMsg()
	{		
		yield return new WaitForSeconds( 2 );
		
		// Holding item 900009 comes first. With UseAutoApple on, revival is requested at once;
		// otherwise a prompt passes 1 where the diamond branch passes the configured cost. Without
		// the item, the diamond balance is checked against that cost.
		int					itemCount	= KMonoSingletonGeneratable<KMy>.Instance.User.GetItemCountByIndex( 900009 );
		if ( 0 < itemCount )	// 보유한 경우
		{
			if ( true == KMonoSingletonGeneratable<KSettingManager>.Instance.UseAutoApple )
			{
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RESURRECTION();	// 다시 시작하는요청 보냄
			}
			else
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBoxEx 
				(
				eMASSEGE_TYPE.OK_CANCEL
				,	KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText( 200 )	// 다이아몬드 부족
				,	KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText( 126 ) // 부활하시겠습니까?
				,	"inven_004"																									// Icon 이미지
				,	1
				,	( GameObject sender ) =>
					{
					KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RESURRECTION();	// 다시 시작하는요청 보냄
					}
				,	( GameObject sender ) =>
					{
					StartCoroutine( CoGoHome() );																// 홈으로 돌아가는 코루틴 실행
					}
				);
			}
		}
		else
		{
			// With too few diamonds, only OK is offered, and it returns to the lobby; yield break
			// ends the coroutine there.
			if ( KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond < KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_resurrectionCont ) 	// 보유 다이아가 부활에 필요한 다이아 보다 적다면
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox
				(
					eMASSEGE_TYPE.OK
				, 	KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText( 200 ) 								// 다이아몬드 부족
				,	KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText( 17 )									// 부활을 위해서는 다이아몬드가 필요합니다!
				,	( GameObject sender ) =>
					{
					KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RETURN_LOBBY();	// 메뉴로 돌아가고
					}
				,	null
				,	false
				);
				yield break;
			}
			else
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBoxEx 
				(
					eMASSEGE_TYPE.OK_CANCEL
				,	KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText( 200 )	// 다이아몬드 부족
				,	KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText( 126 ) // 부활하시겠습니까?
				,	"inven_003"	// Icon 이미지
				,	KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_resurrectionCont
				,	( GameObject sender ) =>
					{
					KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RESURRECTION();	// 다시 시작하는요청 보냄
					}
				,	( GameObject sender ) =>
					{
					StartCoroutine( CoGoHome() );																// 홈으로 돌아가는 코루틴 실행
					}
				);
			}
		}
	}

	IEnumerator CoGoHome()
	{
		// Waits one second, then sends the lobby return request.
		yield return new WaitForSeconds( 1.0f );
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RETURN_LOBBY();	// 메뉴로 돌아가라
	}

	// FLOOR_TELEPORT
	protected virtual void FLOOR_TELEPORT_ENTER()
	{
		KMonoSingletonGeneratable<KTutorialManager>.Instance.NextStep();
		// The flag is reset on every entry, since FLOOR_TELEPORT_EXIT stops the countdown but
		// leaves the flag as it was.
		m_isNextFloorWating				= false;
		
		KMonoSingletonGeneratable< KInputSystem >.Instance.SetActive( true );

		if ( null != KMonoSingletonGeneratable<KActorManager>.Instance.Chamion )
		{
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetActiveSlowDistance( true );
		}

		// If kblack_and_white_1, the track CoNext loads, is playing, it is stopped and replaced by
		// kblack_and_white.
		if ( true == KMonoSingletonGeneratable< KSoundManager >.Instance.IsPlayBGM( "kblack_and_white_1" ) )
		{
			KMonoSingletonGeneratable< KSoundManager >.Instance.StopBGM( 0.0f );
			KMonoSingletonGeneratable< KSoundManager >.Instance.PlayBGM( "kblack_and_white" );
		}
	}

	protected virtual void FLOOR_TELEPORT_UPDATE()
	{
		if ( null != KMonoSingletonGeneratable<KActorManager>.Instance.Chamion 
		&& false == KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie() )
		{
			// Within 4 units of the portal, the five second countdown starts once. Stepping out
			// stops it and clears the flag, so coming back restarts the full five seconds.
			if ( true == KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsInsidePortal( 4.0f ) )
			{
				if ( false == m_isNextFloorWating )
				{
					// Unity runs a started coroutine up to its first yield at once.
					// CoNextFloorWating therefore sets m_isNextFloorWating before this call
					// returns, and the next frame does not start a second copy.
					StartCoroutine( "CoNextFloorWating" );
				}
			}
			else
			{
				StopCoroutine( "CoNextFloorWating" );
				m_isNextFloorWating		= false;
			}
		}

		// SUCCESS, set by CoNextFloorWating, ends the teleport. A death goes to FLOOR_WAIT
		// instead, but UpdateControll still runs for this frame.
		if ( eUNIT_STATE.SUCCESS == KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState )
		{
			KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive( false );
			SetNextState( eGAME_STATE.FLOOR_CLEAR );
			return;
		}
		else if ( KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie() )
		{
			SetNextState( eGAME_STATE.FLOOR_WAIT );		
		}

		UpdateControll();
	}

	protected virtual void FLOOR_TELEPORT_EXIT()
	{
		KMonoSingletonGeneratable< KInputSystem >.Instance.SetActive( false );		// 움직이는 ui의 조작을 불가능하게 한다

		if ( null != KMonoSingletonGeneratable<KActorManager>.Instance.Chamion )
		{
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetActiveSlowDistance( false );
		}

		// Stopping by name matches the string start in FLOOR_TELEPORT_UPDATE. A coroutine started
		// from an IEnumerator would not stop this way.
		StopCoroutine( "CoNextFloorWating" );
	}

	IEnumerator CoNextFloorWating()
	{
		m_isNextFloorWating				= true;
		// The champion is checked again after the wait, so dying during the countdown never grants
		// SUCCESS.
		yield return new WaitForSeconds( 5.0f );
		if ( null != KMonoSingletonGeneratable<KActorManager>.Instance.Chamion 
		&& false == KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie() )
		{
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState( eUNIT_STATE.SUCCESS );
		}
	}

	// FLOOR_CLEAR
	protected virtual void FLOOR_CLEAR_ENTER()
	{
		// Blocks UI input, clears the champion's debuffs, sets every mercenary to SUCCESS and
		// plays the teleport. This class never leaves FLOOR_CLEAR on its own, so a caller has to
		// set the next state.
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput( true );

		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AgentBuff.ReleaseAllDebuff();


		for ( int i=0; i<KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i )
		{
			KUnit					pet			= KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[ i ];
			pet.SetNextState( eUNIT_STATE.SUCCESS );
		}
		StartCoroutine( "CoTeleport" );
	}

	protected virtual void FLOOR_CLEAR_UPDATE()
	{
		
	}

	protected virtual void FLOOR_CLEAR_EXIT()
	{
		
	}

	IEnumerator CoTeleport()
	{

		KChampion				champ		= KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		champ.Avatar.SetAnimation( "resurrection" );

		KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx
		(
			champ.gameObject
		,	"vfx/kvfx_MagicPillarBlastBlue"
		, 	string.Empty
		, 	champ.TM.position
		, 	1.0f
		, 	1.0f
		, 	0.0f
		, 	true
		);

		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx( "kfx_portal" );
		
		// One frame passes after the effect and sound start before the avatar is hidden, then one
		// second before the request is sent.
		yield return null;
		champ.SetVisibleAvatar( false );
		yield return new WaitForSeconds( 1.0f );
		// At or beyond DUGEON_MAX_FLOOR the whole dungeon is reported cleared; below it, only the
		// end of the floor is sent.
		if ( (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber >= DEFINE.DUGEON_MAX_FLOOR )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CLEAR_DUNGEON();
		}
		else{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_END_FLOOR();
		}
	}

	// FLOOR_NEXT
	protected virtual void FLOOR_NEXT_ENTER()
	{
		// FLOOR_PLAY_ENTER's AutoPortal check reads this zero on the next floor.
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor	= 0;	// 죽고난 후 다음 층에 간다

		m_isCompleteNext				= false;
		StartCoroutine( "CoNext" );
	}

	protected virtual void FLOOR_NEXT_UPDATE()
	{
		if ( false == m_isCompleteNext )
		{
			return;
		}
	}

	protected virtual void FLOOR_NEXT_EXIT()
	{
		
	}

	IEnumerator CoNext()
	{
		// Rebuilds the dungeon for the floor in m_floorNumber behind a screen curtain and ends by
		// queuing READY. Unlike CoCreateEverything, it first clears the previous floor's managers,
		// and it skips the environment, the champion's Init and the loading percentages.
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain() );
		
		////// 맵 데이터 셋팅
		int					prevFloorNumber	= ( int ) KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;
		// The previous floor is clamped to at least 1, and heavy cleanup runs when it is a
		// multiple of 100. Example: m_floorNumber 101 gives 100, remainder 0, so the sound,
		// resource and damage font managers are cleared. 100 gives 99 and skips it; 1 gives 0,
		// clamped to 1, also skipped.
		prevFloorNumber						-= 1;
		if ( 1 > prevFloorNumber )
		{
			prevFloorNumber					= 1;
		}
		
		int					result			= prevFloorNumber % 100;
		if ( 0 == result )
		{
			KMonoSingletonGeneratable<KSoundManager>.Instance.Clear();
			KMonoSingletonGeneratable<KResourceManager>.Instance.Clear();
			KMonoSingletonGeneratable<KDamageFontManager>.Instance.Clear();
			yield return Resources.UnloadUnusedAssets();
			GC.Collect();
			yield return null;
		}
		// These managers are cleared on every floor change, before AddChampion adds the champion
		// back.
		KMonoSingletonGeneratable<KAttackManager>.Instance.Clear();
		KMonoSingletonGeneratable<KActorManager>.Instance.Clear();
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.Clear();
		KMonoSingletonGeneratable<KMapManager>.Instance.Clear();

		KMonoSingletonGeneratable<KActorManager>.Instance.AddChampion();

		int					floor			= ( int ) KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;
		// The counters are reset as in CoCreateEverything, including the bonus boss rule, before
		// any monster is created.
		m_resurrectionCount = floor > 3500 ? 1 : -1;
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearDamageList();
		KMapData			data			= KMonoSingletonGeneratable<KDataManager>.Instance.GetMapData( floor );
		m_enemyCount						= data.m_count + data.m_bossCount;
		if ( ( int ) KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber < floor && null != data.m_bonusBossIndexs )
		{
			m_enemyCount					+= data.m_bonusBossIndexs.Count;
		}
		
		yield return StartCoroutine( KMonoSingletonGeneratable<KMapManager>.Instance.CoCreateDugeon() );	// 맵 셋팅, 에이젼트를 생성한다

		KAgentZone			az				= KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
		
		yield return StartCoroutine( az.CreateChampion() );	// 챔피언 생성

		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.gameObject.transform.localPosition = new Vector3( 0.0f, -3.0f, 0.0f );
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Shadow.gameObject.SetActive( false );

		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.TM.rotation	= Quaternion.Euler( 0.0f, 135.0f, 0.0f );
		
		// The package gold and exp multipliers are refreshed on each new floor.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_packageMultipleGold = KMonoSingletonGeneratable< KPackageManager>.Instance.GetGoldBuffValueByAdventureKing();
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_packageMultipleExpGold 	 = KMonoSingletonGeneratable< KPackageManager>.Instance.GetBuffValueByClimbingKing();
		

		KMonoSingletonGeneratable<KMapManager>.Instance.InitAgentZone();
		
		if ( true == data.m_existData )
		{
			KMonoSingletonGeneratable<KMapManager>.Instance.SetMonsterIndexs2( data );
		}
		else
		{
			KMonoSingletonGeneratable<KMapManager>.Instance.SetMonsterIndexs( data );
		}
		
		if ( KMonoSingletonGeneratable<KGUI>.Instance.GameWindow )
			KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetActivePortalButton( true );

		yield return StartCoroutine( az.LoadMonster() );	// 몬스터 로드
		yield return StartCoroutine( az.CreateMonsters() );	// 몬스터 생성	

		KMonoSingletonGeneratable<KSoundManager>.Instance.Load( "sound/bgm/kblack_and_white_1" );	

		yield return StartCoroutine( az.CreatePet() );	// 펫 생성
		
		KBattlePet battlePet = KMonoSingletonGeneratable<KActorManager>.Instance.GetEquipBattlePet();
		if( null != battlePet )
		{
			battlePet.SetAttackAbility( floor, true );
		}
		
		KUnit				unit		= KMonoSingletonGeneratable<KActorManager>.Instance.m_units[ KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count - 1 ];
		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateStage();

		// Unused assets are unloaded and the garbage collector runs on every floor, on top of the
		// 100-floor cleanup above.
		yield return Resources.UnloadUnusedAssets();
		GC.Collect();
		yield return null;
		
		KMonoSingletonGeneratable<KGUI>.Instance.SetHeavenly( KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsHeavenlyDungeon() );
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain() );
		yield return null;

		// READY restarts the floor cycle: READY_ENTER hides the units and FLOOR_START generates
		// them again.
		SetNextState( eGAME_STATE.READY );
	}

	// PORTAL
	protected virtual void PORTAL_ENTER()
	{

	}

	/// <summary>
	/// The PORTAL, FAIL, LOBBY and GAME handlers are empty. Entering those states only installs
	/// no-op handlers, and since none of them queues another state, the machine stays there until a
	/// caller moves it.
	/// </summary>
	protected virtual void PORTAL_UPDATE()
	{
		
	}

	protected virtual void PORTAL_EXIT()
	{
		
	}
	// FAIL
	protected virtual void FAIL_ENTER()
	{

	}

	protected virtual void FAIL_UPDATE()
	{
		
	}

	protected virtual void FAIL_EXIT()
	{
		
	}
	
	// LOBBY
	protected virtual void LOBBY_ENTER()
	{
		
	}
	
	protected virtual void LOBBY_UPDATE()
	{
		
	}
	
	protected virtual void LOBBY_EXIT()
	{
		
	}

	// GAME
	protected virtual void GAME_ENTER()
	{
		
	}
	
	/// <summary>
	/// Being protected virtual, these empty handlers can be overridden by a subclass to give GAME
	/// its own behaviour.
	/// </summary>
	protected virtual void GAME_UPDATE()
	{
		
	}
	
	protected virtual void GAME_EXIT()
	{
		
	}
	#endregion
}
