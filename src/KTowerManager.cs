/*
 * Runs a tower game mode as a state machine with READY, PLAY, CLEAR, FAIL and END handlers, built
 * on the enter, update and exit delegates. ChangeUpdate applies a pending state: it rebuilds the
 * three delegates with Ktl.ConfigureDelegate from the state and an ENTER, UPDATE or EXIT tag.
 * Tick, run once per frame, applies any pending state and then runs the update delegate.
 * CoCreateEverything builds the map, tower, champion, pet and first monster batch while moving the
 * loading bar forward. PLAY spawns waves of monsters at rising levels and steers the champion's
 * whirlwind from input; CLEAR and FAIL wait, then move to END.
 */
using UnityEngine;
using System.Collections;
using System;


public class KTowerManager : KMonoSingletonGeneratable<KTowerManager>
{
	eTOWER_STATE m_currentState;	// 현재 상태
	/// <summary>
	/// Pending state, applied by ChangeUpdate only when it differs from m_currentState.
	/// </summary>
	eTOWER_STATE m_nextState;		// 상태 변경 예약 변수
	Vector3 m_controlDirection;
	/// <summary>
	/// Level of the spawned monsters, seeded from the champion's level in CoCreateEverything and
	/// raised with each wave in PLAY_UPDATE.
	/// </summary>
	int		m_towerMonsterLevel = 1;
	int 	m_wave = 1;
	
	/// <summary>
	/// These start as empty actions, so Tick and the first ChangeUpdate can call them before any
	/// state has been configured.
	/// </summary>
	public System.Action DoFsmEnter = () => {};
	public System.Action DoFsmUpdate = () => {};
	public System.Action DoFsmExit = () => {};







	public Vector3 ControlDirection {
		set {
			m_controlDirection = value;
		}
	}
	public int Wave {
		get {return m_wave;}
	}
	//	---------------------------------------------------
	//	Method   : Init / Tick /Exit
	//	DeScription : 초기화, 프레임 단위 실행, 종료시 실행
	//	Argument : NONE
	//	---------------------------------------------------
	public bool Init ()
	{
		return true;
	}

	public void Tick ()
	{
		// The pending state is applied before the update runs, so a new state's enter and update
		// both run in the same frame.
		ChangeUpdate();
		DoFsmUpdate();
	}
	//	---------------------------------------------------
	//	Method   : Create
	//	DeScription : 맵생성
	//	Argument : NONE
	//	---------------------------------------------------	
	public IEnumerator CoCreateEverything ()
	{
		// Environment and tower must exist before the agent zone is fetched and filled.
		yield return StartCoroutine(KMapManager.Instance.CreateEnvironment(false));
		yield return StartCoroutine(KMapManager.Instance.CoCreateTower());
		
		KGUI.Instance.LoadingWindow.SetLoadingPercent(40.0f);
		
		KAgentZone		az = KMapManager.Instance.GetCurrentAgentZone();
		yield return StartCoroutine(az.CreateChampion());
		KActorManager.Instance.Chamion.Init();
		KActorManager.Instance.Chamion.InitAbility(1);
		
		KActorManager.Instance.Chamion.Avatar.gameObject.transform.localPosition = new Vector3(0,-3,0);
		KActorManager.Instance.Chamion.Shadow.gameObject.SetActive(false);
		KActorManager.Instance.Chamion.AutoAction = true;
		KActorManager.Instance.Chamion.TM.rotation = Quaternion.Euler(0, 135, 0);
		
		KGUI.Instance.LoadingWindow.SetLoadingPercent(60.0f);
		
		// Levels above 10 are rounded down to a multiple of ten. For example, 27 gives gap 7 and a
		// monster level of 20. Levels of 10 or below are kept as they are, so 7 stays 7.
		int level = KMy.Instance.ChampInfo.m_level;
		int gap = 0;
		if(level > 10) {
			gap = level % 10;
		}
		m_towerMonsterLevel = level - gap;
		
		
		// 펫 생성
		yield return StartCoroutine(az.CreatePet());
	
		KBattlePet battlePet = KActorManager.Instance.GetEquipBattlePet();
		if(null != battlePet) {
			battlePet.SetAttackAbility(m_towerMonsterLevel,true);
		}
	
		m_wave = 1;
		yield return StartCoroutine(az.CreateTowerMonstersEx(m_towerMonsterLevel));
		KUnit aboss = KActorManager.Instance.m_units[KActorManager.Instance.m_units.Count-1];
	

		KGUI.Instance.LoadingWindow.SetLoadingPercent(80.0f);
		
		yield return null;
	}
	
	void UpdateControll()
	{
		KChampion chamion = KActorManager.Instance.Chamion;
		// Outside whirlwind, a press starts the skill only when MP reaches the required amount.
		// During whirlwind, a release cancels the skill and a drag steers it.
		if (!chamion.IsPossibleControl()) {
			return;
		}

		if (!chamion.IsWhirlwind()) {
			if (KInputSystem.Instance.IsDown)	// 누른 상태라면
			{
				if(chamion.Ablility.m_MP < DEFINE.REQUIRE_WHIRLWIND_MP)	{
					return;
				}
				chamion.IsManualControl = true;				
				chamion.SetNextState(eUNIT_STATE.SKILL);
			}
		}
		else {
			if(KInputSystem.Instance.IsDown) {
				chamion.CancelAutoSkill();				
				chamion.IsManualControl = true;
				chamion.SkillMoveOffset = KInputSystem.Instance.Offset;
			}
			if(!KInputSystem.Instance.IsDown) {
				chamion.CancelSkill();
				chamion.IsManualControl = false;
				chamion.SkillMoveOffset = KInputSystem.Instance.Offset;
			}
			else if( KInputSystem.Instance.IsDrag) {
				chamion.CancelAutoSkill();				
				chamion.IsManualControl = true;	
				
				Vector3 camFwdVec = KCameraManager.Instance.GCam.transform.forward;
				// Zeroing y keeps the direction on the ground, so LookRotation turns the input by
				// the camera's yaw only.
				camFwdVec.y = 0;
				Quaternion lookRot = Quaternion.LookRotation(camFwdVec);
				m_controlDirection = lookRot * KInputSystem.Instance.Direction;
				m_controlDirection.Normalize();
				
				chamion.SkillMoveDirection = m_controlDirection;
				chamion.SkillMoveOffset = KInputSystem.Instance.Offset;
			}
		}
	}
	
	public void Pause()
	{
		KGUI.Instance.GameWindow.Pause();
	}
	
	public void DestoryEnemy()
	{
		// m_getTowerPoint counts points from this run and is reset in READY_ENTER. m_towerPoint
		// keeps accumulating.
		KMy.Instance.ChampInfo.m_towerPoint++;
		KMy.Instance.ChampInfo.m_getTowerPoint++;
		
		KGUI.Instance.GameWindow.SetTowerPoint(KMy.Instance.ChampInfo.m_towerPoint);
	}
	//	---------------------------------------------------
	//	Method   : Set / Get State Method
	//	DeScription : 현재상태 & 변경될 다음 상태
	//	Argument : NONE
	//	---------------------------------------------------
	public void SetNextState (eTOWER_STATE state)
	{
		m_nextState = state;
	}
	public void ChangeUpdate ()
	{
		//현재 상태와 다음 상태가 같으면
		if(m_nextState == m_currentState)
			return;
		
		//--현재 상태를 저장--
		m_currentState = m_nextState;
		
		// DoFsmExit still holds the previous state's handler here, so it has to run before the
		// delegates are reassigned.
		DoFsmExit();
		DoFsmEnter = Ktl.ConfigureDelegate<System.Action, KTowerManager, eTOWER_STATE> (
			"ENTER",
			this,
			() => {},
			m_currentState
			);
		DoFsmUpdate = Ktl.ConfigureDelegate<System.Action, KTowerManager, eTOWER_STATE> (
			"UPDATE",
			this,
			() => {},
			m_currentState
			);
		DoFsmExit = Ktl.ConfigureDelegate<System.Action, KTowerManager, eTOWER_STATE> (
			"EXIT",
			this,
			() => {},
			m_currentState
			);
				
		DoFsmEnter();
	}
	//	---------------------------------------------------
	//	Method   : SetNextState_Immediate
	//	DeScription : 강제로 다음상태를 실행
	//	Argument : NONE
	//	---------------------------------------------------
	public void ChangeUpdateImmediate (eTOWER_STATE state)
	{
		// If the state already equals the current one, ChangeUpdate returns and nothing runs.
		SetNextState(state);
		ChangeUpdate();
	}

	//	---------------------------------------------------
	//	Method   : READY_ENTER / UPDATE / EXIT
	//	DeScription : 초기화, 프레임 단위 실행, 종료시 실행
	//	Argument : NONE
	//	---------------------------------------------------
	protected virtual void READY_ENTER( )
	{
		KMy.Instance.ChampInfo.m_getTowerPoint = 0;
		KActorManager.Instance.Chamion.SetNextState(eUNIT_STATE.GEN);
		// These coroutines are started by name, so the strings must match the method names.
		StartCoroutine("CoStartFX");
		StartCoroutine("CoPetGen");
	}
	protected virtual void READY_UPDATE( )	{}
	protected virtual void READY_EXIT( )	{}
	
	IEnumerator CoStartFX()
	{
		yield return new WaitForSeconds(1.0f);
		
		// Waits until the champion has left both GEN and READY, then queues PLAY.
		while(true) {
			eUNIT_STATE state = KActorManager.Instance.Chamion.CurrentState;
			if(eUNIT_STATE.GEN != state) {
				if(eUNIT_STATE.READY != state) {
					break;
				}
			}
			yield return null;
		}
		
		SetNextState(eTOWER_STATE.PLAY);
	}
	
	IEnumerator CoPetGen()
	{
		yield return new WaitForSeconds(1.0f);
		
		// Gives each mercenary its GEN state, spaced one second apart after an initial one-second
		// delay.
		for(int i=0 ; i<KActorManager.Instance.m_mercenarys.Count ; i++) {
			KUnit pet = KActorManager.Instance.m_mercenarys[i];
			pet.SetNextState(eUNIT_STATE.GEN);
			
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	
	//	---------------------------------------------------
	protected virtual void PLAY_ENTER( )
	{
		KInputSystem.Instance.SetActive(true);
		m_genTime = 0.0f;
		m_sendTime = 0.0f;
	}
	//실시간으로 몬스터를 소환한다.
	float 	m_genTime;
	float 	m_sendTime;
	protected virtual void PLAY_UPDATE( )
	{
		UpdateControll();
		
		KChampion champ = KActorManager.Instance.Chamion;
		if( champ.IsDie() ) {
			SetNextState(eTOWER_STATE.FAIL);
		}
		else {
			m_sendTime += KTime.deltaTime;
			// Tower info is sent every 10 seconds of game time.
			if(m_sendTime >= 10.0f) {
				m_sendTime = 0.0f;
				KNetwork.Instance.SND_TOWER_INFO();
			}
			
			m_genTime += KTime.deltaTime;
			// A wave spawns while fewer than 30 monsters exist and either 2.5 s have passed or all
			// enemies are dead. Because m_genTime keeps growing while the cap is reached, the next
			// wave fires as soon as the count drops below 30.
			if(KActorManager.Instance.GetMonsterCount() < 30) {
				if(m_genTime >= 2.5f || KActorManager.Instance.IsAllDieEnemy()) {
					m_genTime = 0.0f;
					// Level 1 jumps to 10, after which levels step 10, 20, 30, so later waves fall
					// on multiples of ten. The level is capped at DUGEON_MAX_FLOOR.
					if(m_towerMonsterLevel==1)
						m_towerMonsterLevel += 9;
					else	
						m_towerMonsterLevel += 10;
					
					m_wave = m_wave+1;
					if(DEFINE.DUGEON_MAX_FLOOR < m_towerMonsterLevel) {
						m_towerMonsterLevel = DEFINE.DUGEON_MAX_FLOOR;
					}
					KAgentZone		az = KMapManager.Instance.GetCurrentAgentZone();
					// This coroutine is not awaited, so spawning runs over later frames while PLAY
					// keeps updating.
					StartCoroutine(az.CreateTowerMonstersEx(m_towerMonsterLevel));
					
					KBattlePet battlePet = KActorManager.Instance.GetEquipBattlePet();
					if(null != battlePet) {
						// The pet's attack is rescaled to each new monster level.
						battlePet.SetAttackAbility(m_towerMonsterLevel,true);
					}
				}
			}
		}
	}
	protected virtual void PLAY_EXIT( )		{
		KInputSystem.Instance.SetActive(false);
	}
	protected virtual void END_ENTER( )	
	{	
		
	}
	protected virtual void END_UPDATE( )	{	}
	protected virtual void END_EXIT( )		
	{	
		
	}
	protected virtual void CLEAR_ENTER( )	
	{	
		KChampion champ = KActorManager.Instance.Chamion;
		// An active whirlwind is cancelled before auto action is turned off.
		if( champ.IsWhirlwind() ) {
			champ.CancelSkill();
		}
		
		champ.AutoAction = false;
		KGUI.Instance.AddSimpleMessage(KLanguageManager.Instance.GetText(257), KLanguageManager.Instance.GetText(258));
		StartCoroutine("CoWait");		
	}
	protected virtual void CLEAR_UPDATE( )	{	}
	protected virtual void CLEAR_EXIT( )		
	{	
		// Reached when CoWait moves the state to END, so the leave request goes out once the
		// 4-second message wait ends.
		KNetwork.Instance.REQ_LEAVE_TOWER();
	}
	IEnumerator CoWait()
	{
		yield return new WaitForSeconds(4.0f);
		SetNextState(eTOWER_STATE.END);
	}
	
	protected virtual void FAIL_ENTER( )	{	
		KGUI.Instance.AddSimpleMessage(string.Empty, KLanguageManager.Instance.GetText(259));
		StartCoroutine("CoWait");		
	}
	protected virtual void FAIL_UPDATE( )	{	}
	protected virtual void FAIL_EXIT( )		{	
		// Like CLEAR_EXIT, this requests leaving the tower when CoWait moves the state on to END.
		KNetwork.Instance.REQ_LEAVE_TOWER();
	}
}
