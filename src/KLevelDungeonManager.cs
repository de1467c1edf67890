/*
 * Runs the level dungeon mode. A coroutine builds the map, champion, pet and monsters. A state
 * machine then drives the floor from start through play, and it ends either with a clear and
 * teleport or with a death and leave. Each Tick applies any requested state change and then runs
 * the current state's update delegate. State code asks for the next state through SetNextState,
 * and the switch happens at the start of a later Tick. m_enemyCount is set during creation and
 * lowered by DestoryEnemy, and it decides when play ends; both endings finish with a leave request
 * to KNetwork.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//==================================================================
/// <summary>
/// K level dungeon manager.
/// </summary>
public class KLevelDungeonManager : KMonoSingletonGeneratable<KLevelDungeonManager> {

	//------------------------------------------------------------------
	private eGAME_STATE m_currentState;
	/// <summary>
	/// Holds the state requested by SetNextState; ChangeUpdate copies it into m_currentState. Both
	/// start at the enum's default value, so no handler runs until a different state is requested.
	/// </summary>
	private eGAME_STATE m_nextState;

	/// <summary>
	/// Queue of monster entries: AddMonsterInfo appends to the back and PopMonsterInfo takes from
	/// the front.
	/// </summary>
	private List<TypeDefine.W2MonsterInfo> m_monsterInfos = new List<TypeDefine.W2MonsterInfo>();

	//------------------------------------------------------------------
	//------------------------------------------------------------------
	private int m_enemyCount;
	//------------------------------------------------------------------

	//------------------------------------------------------------------
	private Vector3 m_controlDirection;
	/// <summary>
	/// Only settable from outside; UpdateControll overwrites the stored value on every drag while
	/// the champion is whirlwinding.
	/// </summary>
	public Vector3 ControlDirection { set { m_controlDirection = value; } }
	//------------------------------------------------------------------

	//==================================================================
	//==================================================================
	public Action DoFsmEnter = Ktl.DoNothing;
	/// <summary>
	/// The three handlers start as Ktl.DoNothing, so Tick and the first ChangeUpdate are harmless
	/// before any state has been entered.
	/// </summary>
	public Action DoFsmUpdate = Ktl.DoNothing;
	public Action DoFsmExit = Ktl.DoNothing;

	//==================================================================
	//==================================================================
	public bool Init()
	{
		return true;
	}

	public void ClearMonsterInfo()
	{
		m_monsterInfos.Clear();
	}

	public void AddMonsterInfo(TypeDefine.W2MonsterInfo info)
	{
		m_monsterInfos.Add(info);
	}

	public TypeDefine.W2MonsterInfo PopMonsterInfo()
	{
		// Returns null on an empty queue. Otherwise it removes and returns the oldest entry, so
		// entries come out in the order they were added.
		if (0 >= m_monsterInfos.Count) return null;
		TypeDefine.W2MonsterInfo info = m_monsterInfos[0];

		m_monsterInfos.Remove(info);

		return info;
	}

	//==================================================================
	//==================================================================
	public void Tick()
	{
		// The state change is applied first, so the update delegate that runs in this Tick already
		// belongs to the new state.
		ChangeUpdate();
		
		DoFsmUpdate();
	}

	public int GetEnemeyCount()
	{
		return m_enemyCount;
	}

	public void DestoryEnemy()
	{
		// Each call counts one defeated enemy. FLOOR_PLAY_UPDATE moves to FLOOR_TELEPORT once the
		// count drops below 1, which takes 200 calls after CoCreateEverything.
		m_enemyCount--;
	}

	//==================================================================
	public IEnumerator CoCreateEverything()
	{
		// The floor is read once here and reused for both the pet's attack ability and monster
		// creation.
		int floor = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_levelDugeon;

		m_enemyCount = 200;
		
		// Each build step waits for the previous coroutine: first the environment and dungeon map,
		// then the champion, pet and monsters. The loading bar is raised to 40, 60 and 80 percent
		// between them.
		yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CreateEnvironment(false));
		yield return StartCoroutine(KMapManager.Instance.CoCreateLevelDungeon());
		
		
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(40.0f);
		
		// The zone is fetched only after the map exists, and this same reference is then used for
		// the champion, the pet and the monsters.
		KAgentZone az = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
		
		yield return StartCoroutine( az.CreateChampion() );
		
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Init();
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(1);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.gameObject.transform.localPosition = new Vector3(0.0f, -3.0f, 0.0f);	// 원래 y축 0.0f인데, 플레이 들어가서 y소트하면서 캐릭터가 타 캐릭터에 비해 앞에 그려지는거 방지
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Shadow.gameObject.SetActive(false);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction = true;
		// Turns the champion 135 degrees about the vertical axis.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.TM.rotation = Quaternion.Euler(0.0f, 135.0f, 0.0f); ;

		yield return StartCoroutine(az.CreatePet());
		KBattlePet battlePet = KMonoSingletonGeneratable<KActorManager>.Instance.GetEquipBattlePet();
		// The equipped battle pet may be absent, in which case no attack ability is set.
		if (null != battlePet) {
			battlePet.SetAttackAbility(floor, true);
		}
		
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(60.0f);
		
		KMonoSingletonGeneratable<KMapManager>.Instance.InitAgentZone();

		az.AddMonsterIndex(800011);
		az.AddMonsterIndex(800021);
		az.AddMonsterIndex(800031);
		az.AddMonsterIndex(900011);
		az.AddMonsterIndex(400006);

		// The monster count given to the zone is the same 200 that the kill counter starts from.
		az.SetMonsterCount(m_enemyCount);
		yield return StartCoroutine(az.LoadMonster());

		yield return StartCoroutine(az.CreateMonstersLevelDungeon( floor ));

		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(80.0f);
		
		yield return null;
	}

	void UpdateControll()
	{
		KChampion champion = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;

		// Input is ignored entirely while the champion reports that it cannot be controlled.
		if (false == champion.IsPossibleControl()) return;

		//
		//
		//
		if (false == champion.IsWhirlwind()) {
			// Outside whirlwind, a press starts the skill only when current MP is at least
			// DEFINE.REQUIRE_WHIRLWIND_MP; with less MP the press is dropped.
			if (KInputSystem.Instance.IsDown) {
				if (DEFINE.REQUIRE_WHIRLWIND_MP > (float)champion.Ablility.m_MP) return;

				champion.IsManualControl = true;
				champion.SetNextState(eUNIT_STATE.SKILL);
			}
		}
		//
		//
		//
		else {
			// During whirlwind, a held press runs both this block and the else branch below on
			// every frame, which keeps manual control on. Releasing the press cancels the skill
			// and hands control back.
			if (KInputSystem.Instance.IsDown) {
				champion.CancelAutoSkill();

				champion.IsManualControl = true;
				champion.SkillMoveOffset = KInputSystem.Instance.Offset;
			}

			if (false == KInputSystem.Instance.IsDown) {
				champion.CancelSkill();

				champion.IsManualControl = false;
				champion.SkillMoveOffset = KInputSystem.Instance.Offset;
			}
			else {		
				if (KInputSystem.Instance.IsDrag) {
					champion.CancelAutoSkill();

					champion.IsManualControl = true;

					// The camera forward is flattened to the horizontal plane, so the input
					// direction is rotated only by the camera's yaw. For example, with a camera
					// facing world +X, an input direction of (0,0,1) becomes (1,0,0) before
					// normalising.
					Vector3 forward = KCameraManager.Instance.GCam.transform.forward;
					forward.y = 0;
					Quaternion directionRot = Quaternion.LookRotation(forward);
					m_controlDirection = directionRot * KInputSystem.Instance.Direction;
					m_controlDirection.Normalize();
					champion.SkillMoveDirection = m_controlDirection;

					
					
					
					champion.SkillMoveOffset = KInputSystem.Instance.Offset;
				}
			}
		}
	}

	public void Pause()
	{
		// Opens the game window's pause only in the play, wait and teleport states; in any other
		// state the call does nothing.
		if (m_currentState == eGAME_STATE.FLOOR_PLAY
			|| m_currentState == eGAME_STATE.FLOOR_WAIT
			|| m_currentState == eGAME_STATE.FLOOR_TELEPORT) {
			KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.Pause();
		}
	}

	//==================================================================
	//
	//==================================================================
	public void SetNextState(eGAME_STATE state)
	{
		m_nextState = state;
	}

	//==================================================================
	public void ChangeUpdate()
	{
		// Nothing happens when the requested state equals the current one, so repeated
		// SetNextState calls with the same value are harmless.
		if (m_nextState == m_currentState) return;

		// apply state
		m_currentState = m_nextState;

		// At this point the exit delegate still belongs to the old state, so it must run before
		// the delegates are rebuilt. Swapping the order would run the new state's exit instead.
		DoFsmExit();

		// Each delegate is rebuilt from Ktl.ConfigureDelegate with an ENTER, UPDATE or EXIT tag
		// and the new state, and Ktl.DoNothing is passed as the default. The handler methods below
		// are named in that state-and-tag form.
		DoFsmEnter = Ktl.ConfigureDelegate<Action, KLevelDungeonManager, eGAME_STATE>("ENTER", this, Ktl.DoNothing, m_currentState);
		DoFsmUpdate = Ktl.ConfigureDelegate<Action, KLevelDungeonManager, eGAME_STATE>("UPDATE", this, Ktl.DoNothing, m_currentState);
		DoFsmExit = Ktl.ConfigureDelegate<Action, KLevelDungeonManager, eGAME_STATE>("EXIT", this, Ktl.DoNothing, m_currentState);

		// A SetNextState call made inside an enter handler is applied at the next ChangeUpdate,
		// not within this one.
		DoFsmEnter();
	}

	public void ChangeUpdateImmediate(eGAME_STATE state)
	{
		// Unlike SetNextState on its own, this applies the change now instead of waiting for the
		// next Tick.
		SetNextState(state);

		ChangeUpdate();
	}

	//==================================================================
	//==================================================================
	//==================================================================
	//
	//==================================================================
	//
	protected virtual void READY_ENTER()
	{
		// UI input stays blocked from here until CoUIInputActive clears it one second after play
		// starts; FLOOR_CLEAR_ENTER blocks it again.
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);

		KAgentZone az = KMapManager.Instance.GetCurrentAgentZone();
		az.ActiveGenerate();

		// For example, this request makes the next Tick run READY_EXIT and then FLOOR_START_ENTER.
		SetNextState(eGAME_STATE.FLOOR_START);
	}
	protected virtual void READY_UPDATE() {}
	protected virtual void READY_EXIT() {}
	//
	//
	protected virtual void FLOOR_START_ENTER() {
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearMonsterKillInfo();
		
		//------
		//------
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState(eUNIT_STATE.GEN);
				
		// Both coroutines are started by name and run alongside each other.
		StartCoroutine("CoStartFX");

		StartCoroutine("CoPetGen");
	}
	protected virtual void FLOOR_START_UPDATE() {}
	protected virtual void FLOOR_START_EXIT() {}

	private IEnumerator CoStartFX()
	{
		// After a one-second delay, waits frame by frame until the champion has left both GEN and
		// READY, then asks for FLOOR_PLAY.
		yield return new WaitForSeconds(1.0f);

		while (true) {
			if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState != eUNIT_STATE.GEN
				&& KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState != eUNIT_STATE.READY) break;

			yield return null;
		}
				
		SetNextState(eGAME_STATE.FLOOR_PLAY);	

		// Three frames pass before the auto-portal check. The champion is sent to RETURN only when
		// AutoPortal is on, no item can be picked up and the current floor is 0.
		yield return null;
		yield return null;
		yield return null;
		
		if (KMonoSingletonGeneratable<KSettingManager>.Instance.AutoPortal && false == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsPossiblePickupItem()
			&& 0 == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor) {
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState(eUNIT_STATE.RETURN);
		}
	}

	private IEnumerator CoPetGen()
	{
		yield return new WaitForSeconds(1.0f);

		// After an initial one-second wait, one mercenary is generated per second, so with three
		// mercenaries the last one starts at three seconds. The count is read again on each pass.
		for (int index = 0; index < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; index++) {
			KUnit pet = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[index];
			
			pet.SetNextState(eUNIT_STATE.GEN);

			yield return new WaitForSeconds(1.0f);
		}
	}

	//
	//
	protected virtual void FLOOR_PLAY_ENTER()
	{
		KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(true);

		// Input is enabled at once, but this coroutine lifts the UI block only a second later.
		StartCoroutine("CoUIInputActive");

		// A champion that is already standing, attacking or using a skill is left alone; any other
		// state is forced to STAND.
		if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState == eUNIT_STATE.STAND
		|| KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState == eUNIT_STATE.ATTACK
		|| KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState == eUNIT_STATE.SKILL) return;
		
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState(eUNIT_STATE.STAND);
	}

	protected virtual void FLOOR_PLAY_UPDATE()
	{
		UpdateControll();

		// The early return skips the wave and death checks in the frame where the kill target is
		// reached.
		if (m_enemyCount < 1) {
			SetNextState(eGAME_STATE.FLOOR_TELEPORT);
			return;
		}

		// When every live enemy is dead but the zone is not yet cleared, another wave is created
		// for the current floor.
		if (KMonoSingletonGeneratable<KActorManager>.Instance.IsAllDieEnemy()) {
			KAgentZone az = KMapManager.Instance.GetCurrentAgentZone();

			if (false == az.IsClear()) {
				StartCoroutine(az.CreateMonstersLevelDungeon(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_levelDugeon));
			}
		}

		// Death is checked last, so FLOOR_WAIT overrides any earlier request made in the same
		// frame.
		if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie()) {
			SetNextState(eGAME_STATE.FLOOR_WAIT);
		}
	}
	protected virtual void FLOOR_PLAY_EXIT()
	{
		KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);
	}

	private IEnumerator CoUIInputActive()
	{
		yield return new WaitForSeconds(1.0f);

		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
	}

	//
	//
	protected virtual void FLOOR_WAIT_ENTER() {
		KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);

		// On the death path the dungeon is left with argument 0 after three seconds, while
		// CoTeleport leaves with 1.
		StartCoroutine("CoGoHome");
	}
	protected virtual void FLOOR_WAIT_UPDATE() {}
	protected virtual void FLOOR_WAIT_EXIT() {}
	private IEnumerator CoGoHome()
	{
		yield return new WaitForSeconds(3.0f);
		
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LEAVE_LEVELDUNGEON(0);
	}

	//
	//
	protected virtual void FLOOR_TELEPORT_ENTER() {
		KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(true);

		//
		if (KMonoSingletonGeneratable<KSoundManager>.Instance.IsPlayBGM("kblack_and_white_1")) {
			KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM(0.0f);
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("kblack_and_white");
		}
	}
	protected virtual void FLOOR_TELEPORT_UPDATE() {
		// Control stays active while the champion reaches the exit. Reaching SUCCESS disables
		// input and moves the game to FLOOR_CLEAR.
		UpdateControll();

		if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState == eUNIT_STATE.SUCCESS) {
			KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);

			SetNextState(eGAME_STATE.FLOOR_CLEAR);
		}

		// If the champion succeeds and dies in the same frame, this later request wins and the
		// floor ends in FLOOR_WAIT.
		if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie()) {
			SetNextState(eGAME_STATE.FLOOR_WAIT);
		}
	}
	protected virtual void FLOOR_TELEPORT_EXIT() {
		KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);
	}
	protected virtual void FLOOR_CLEAR_ENTER()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);

		//
		for (int index = 0; index < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; index++) {
			KUnit pet = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[index];
			
			pet.SetNextState(eUNIT_STATE.SUCCESS);
		}

		StartCoroutine("CoTeleport");
	}
	protected virtual void FLOOR_CLEAR_UPDATE() {}
	protected virtual void FLOOR_CLEAR_EXIT() {}

	private IEnumerator CoTeleport()
	{
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		champ.Avatar.SetAnimation("resurrection");
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(champ.gameObject, "vfx/kvfx_resurrection_0001", string.Empty, champ.TM.position);
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_resurrection_0001");

		yield return new WaitForSeconds(1.0f);

		// After the effect and a one-second pause, the champion sinks 3 units straight down over
		// teleportTime seconds. With frame times of 0.4, t runs 0.4, 0.8 and 1.2; Vector3.Lerp
		// clamps t to 1, so the last frame lands exactly on teleportPos.
		float accumTime = 0.0f;
		float t = 0.0f;
		Vector3 start = champ.TM.position;
		Vector3 teleportPos = start;
		teleportPos.y -= 3.0f;
		float teleportTime = 1.0f;
		while (t < 1.0f) {
			accumTime += KTime.deltaTime;
			t = accumTime / teleportTime;

			champ.TM.position = Vector3.Lerp(start, teleportPos, t);

			yield return null;
		}

		// The clear path leaves with argument 1, unlike the 0 used in CoGoHome.
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LEAVE_LEVELDUNGEON(1);
	}

	//
	//
	protected virtual void PORTAL_ENTER()
	{
	}
	protected virtual void PORTAL_UPDATE()
	{
	}
	protected virtual void PORTAL_EXIT()
	{
	}

	//
	//
	protected virtual void FAIL_ENTER()
	{
	}
	/// <summary>
	/// These handlers and the PORTAL ones are empty, so switching to FAIL or PORTAL only runs the
	/// old state's exit and swaps the delegates.
	/// </summary>
	protected virtual void FAIL_UPDATE()
	{
	}
	protected virtual void FAIL_EXIT()
	{
	}
	//==================================================================
}
