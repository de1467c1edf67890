/*
 * Runs the dragon-world stage as a delegate-driven state machine on top of scene setup.
 * CoCreateEverything builds the map, champion, pets and monsters while advancing the loading bar,
 * and sets the enemy budget to 200. Each Tick applies any pending state change and then calls the
 * current state's update delegate. State methods only request changes through SetNextState, so
 * those changes take effect on the next Tick. The flow here is READY to PLAY after one second,
 * then CLEAR or FAIL, each waiting six seconds before END; both CLEAR and FAIL send a leave
 * request on exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KDragonWorldManager : KMonoSingletonGeneratable<KDragonWorldManager>
{
	/// <summary>
	/// Both states start at the enum's default value, so ChangeUpdate does nothing until
	/// SetNextState picks a different state.
	/// </summary>
	private eDRAGONWORLD_STATE		m_currentState;
	private eDRAGONWORLD_STATE		m_nextState;

	/// <summary>
	/// Queue of monster infos: AddMonsterInfo appends and PopMonsterInfo takes from the front.
	/// </summary>
	private List<TypeDefine.W2MonsterInfo> m_monsterInfos;

	/// <summary>
	/// Kills remaining before PLAY moves to CLEAR; set to 200 in CoCreateEverything and lowered by
	/// DestoryEnemy.
	/// </summary>
	private int						m_enemyCount;

	private Vector3					m_controlDirection;
	private ulong					m_instanceWorldID;

	/// <summary>
	/// Remembers only one entered instance world; queries for any other ID report not entered and a
	/// count of 0.
	/// </summary>
	private ulong m_enteredInstanceWorldID;
	private int m_enteredCount;

	/// <summary>
	/// These hold Ktl.DoNothing until ChangeUpdate replaces them for the first state.
	/// </summary>
	public System.Action			DoFsmEnter = Ktl.DoNothing;
	public System.Action			DoFsmUpdate = Ktl.DoNothing;
	public System.Action			DoFsmExit = Ktl.DoNothing;

	public KDragonWorldManager()
	{
		m_monsterInfos = new List<TypeDefine.W2MonsterInfo>();
	}

	public Vector3 ControlDirection { set { m_controlDirection = value; } }

	public bool Init()
	{
		return true;
	}

	public bool IsEnteredInstanceWorld(ulong ID)
	{
		if (m_enteredInstanceWorldID == ID)
			return true;

		return false;
	}

	public int GetEnteredCount(ulong ID)
	{
		if (m_enteredInstanceWorldID == ID)
			return m_enteredCount;

		return 0;
	}

	public void SetEnteredInstanceWorldID(ulong ID, int enteredCount)
	{
		m_enteredInstanceWorldID = ID;
		m_enteredCount = enteredCount;
	}
	
	public void SetInstanceWorldID(ulong ID)
	{
		m_instanceWorldID = ID;
	}

	public void ClearMonsterInfo() { m_monsterInfos.Clear(); }
	public void AddMonsterInfo(TypeDefine.W2MonsterInfo info) { m_monsterInfos.Add(info); }

	/// <summary>
	/// Returns null when empty. Remove scans from index 0, so it drops the front entry that was
	/// just read.
	/// </summary>
	public TypeDefine.W2MonsterInfo PopMonsterInfo()
	{
		if (1 > m_monsterInfos.Count)
			return null;

		TypeDefine.W2MonsterInfo info = m_monsterInfos[0];
		m_monsterInfos.Remove(info);

		return info;
	}

	/// <summary>
	/// Transition comes first, so a state requested during the previous update gets its ENTER and
	/// its first UPDATE in the same Tick.
	/// </summary>
	public void	Tick()
	{
		ChangeUpdate();

		DoFsmUpdate();
	}

	public int	GetEnemeyCount() { return m_enemyCount; }
	public void	DestoryEnemy() { m_enemyCount--; }

	/// <summary>
	/// floor is the champion's level and feeds the battle pet's attack ability. Each creation step
	/// is awaited so that later steps find the champion, pets and zone ready, and the loading bar
	/// moves to 40, 60 and then 80 percent.
	/// </summary>
	public IEnumerator CoCreateEverything()
	{
		int floor = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level;
		m_enemyCount = 200;

		yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CreateEnvironment(false));
		yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CoCraeteDragonWorld());

		// loading
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(40.0f);

		KAgentZone az = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
		yield return StartCoroutine(az.CreateChampion());
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Init();
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(1);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.gameObject.transform.localPosition = Vector3.zero;
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Shadow.gameObject.SetActive(false);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction = false;
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.TM.rotation = Quaternion.Euler(0, 135f, 0);

		yield return StartCoroutine(az.CreatePet());
		KBattlePet battlePet = KMonoSingletonGeneratable<KActorManager>.Instance.GetEquipBattlePet();
		if (null != battlePet)
		{
			battlePet.Avatar.gameObject.transform.localPosition = Vector3.zero;
			battlePet.SetAttackAbility(floor, true);
		}
		KPet cat = KMonoSingletonGeneratable<KActorManager>.Instance.GetCat();
		if (null != cat)
		{
			cat.Avatar.gameObject.transform.localPosition = Vector3.zero;
		}

		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(60.0f);

		// The zone needs its monster and boss indexes before LoadMonster and CreateDragons run.
		az.AddMonsterIndex(401001);
		az.AddMonsterIndex(402001);
		az.AddMonsterIndex(403001);
		az.AddBossMonsterIndex(404001);

		yield return StartCoroutine(az.LoadMonster());
		yield return	StartCoroutine(az.CreateDragons());

		// loading
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(80.0f);

		yield return	null;
	}

	/// <summary>
	/// Input handling for the whirlwind skill. Outside whirlwind, a press starts the SKILL state if
	/// MP reaches DEFINE.REQUIRE_WHIRLWIND_MP. During whirlwind, releasing cancels the skill and
	/// hands control back, while pressing or dragging keeps manual control and updates the move
	/// offset.
	/// </summary>
	private void UpdateControll()
	{
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		if (champ.IsPossibleControl() == false)	return;

		if (false == champ.IsWhirlwind())
		{
			if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown == true)
			{
				if ((float)champ.Ablility.m_MP < DEFINE.REQUIRE_WHIRLWIND_MP)	return;

				champ.IsManualControl = true;
				champ.SetNextState(eUNIT_STATE.SKILL);
			}
		}
		else
		{
			if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown == true)
			{
				champ.CancelAutoSkill();
				champ.IsManualControl = true;
				champ.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
			}

			if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown == false)
			{
				champ.CancelSkill();
				champ.IsManualControl = false;
				champ.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
			}
			else if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDrag == true)
			{
				champ.CancelAutoSkill();
				champ.IsManualControl = true;

				Quaternion qt = Quaternion.Euler(new Vector3(1, 0, -1));
				Vector3 fwd = KMonoSingletonGeneratable<KCameraManager>.Instance.GCam.transform.forward;
				// Flattening the camera forward vector limits the rotation to the vertical axis,
				// so input directions are turned by the camera's yaw. For example, a camera facing
				// +X turns input (0,0,1) into (1,0,0).
				fwd.y = 0;
				Quaternion qt2 = Quaternion.LookRotation(fwd);

				m_controlDirection = qt2 * KMonoSingletonGeneratable<KInputSystem>.Instance.Direction;
				m_controlDirection.Normalize();

				champ.SkillMoveDirection = m_controlDirection;
				champ.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
			}
		}
	}

	public void Pause()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.Pause();
	}

	public void SetNextState(eDRAGONWORLD_STATE state) { m_nextState = state; }

	/// <summary>
	/// m_currentState is updated before the old EXIT runs, so EXIT handlers already see the new
	/// state. The three delegates are then rebuilt for the new state through Ktl.ConfigureDelegate,
	/// with Ktl.DoNothing passed as the fallback, and ENTER runs once.
	/// </summary>
	public void ChangeUpdate()
	{
		if (m_nextState == m_currentState)
			return;

		m_currentState = m_nextState;

		DoFsmExit();
		DoFsmEnter = Ktl.ConfigureDelegate<System.Action, KDragonWorldManager, eDRAGONWORLD_STATE>("ENTER", this, Ktl.DoNothing, m_currentState);
		DoFsmUpdate = Ktl.ConfigureDelegate<System.Action, KDragonWorldManager, eDRAGONWORLD_STATE>("UPDATE", this, Ktl.DoNothing, m_currentState);
		DoFsmExit = Ktl.ConfigureDelegate<System.Action, KDragonWorldManager, eDRAGONWORLD_STATE>("EXIT", this, Ktl.DoNothing, m_currentState);
		DoFsmEnter();
	}

	/// <summary>
	/// Applies a state at once instead of waiting for the next Tick.
	/// </summary>
	public void ChangeUpdateImmediate(eDRAGONWORLD_STATE state)
	{
		SetNextState(state);
		ChangeUpdate();
	}

	/// <summary>
	/// Tells the server the player is ready, idles the champion and switches mercenaries to
	/// automatic. One second later, CoStartFX turns on the champion's auto action and requests
	/// PLAY.
	/// </summary>
	protected virtual void READY_ENTER()
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_READY_SECRETDUNGEON(m_instanceWorldID);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState(eUNIT_STATE.STAND);
		

		for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i)
		{
			KUnit pet = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
			pet.AutoAction = true;
			pet.SetNextState(eUNIT_STATE.STAND);
		}

		StartCoroutine("CoStartFX");
	}
	protected virtual void READY_UPDATE()
	{
	}
	protected virtual void READY_EXIT()
	{
	}

	IEnumerator CoStartFX()
	{
		yield return new WaitForSeconds(1f);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction = true;
		SetNextState(eDRAGONWORLD_STATE.PLAY);
	}

	/// <summary>
	/// Puts mercenaries into STAND one at a time, one second apart, after an initial one-second
	/// wait.
	/// </summary>
	IEnumerator CoPetGen()
	{
		yield return new WaitForSeconds(1f);
		for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i)
		{
			KUnit pet = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
			pet.SetNextState(eUNIT_STATE.STAND);
			yield return new WaitForSeconds(1f);
		}
	}

	protected virtual void PLAY_ENTER()
	{
		KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(true);
	}
	/// <summary>
	/// When no enemies remain, it requests CLEAR and returns early. Otherwise a defeated wave
	/// spawns the next dragons and reports to the server unless the zone is clear, and a dead
	/// champion requests FAIL and disables input.
	/// </summary>
	protected virtual void	PLAY_UPDATE()
	{
		UpdateControll();

		if (m_enemyCount < 1)
		{
			SetNextState(eDRAGONWORLD_STATE.CLEAR);
			return;
		}

		if (KMonoSingletonGeneratable<KActorManager>.Instance.IsAllDieEnemy())
		{
			KAgentZone az = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
			if (false == az.IsClear())
			{
				StartCoroutine(az.CreateDragons());
				KMonoSingletonGeneratable<KNetwork>.Instance.SND_SECRETDUNGEON_INFO();
			}
		}

		if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie())
		{
			SetNextState(eDRAGONWORLD_STATE.FAIL);
			KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);
		}

	}
	protected virtual void	PLAY_EXIT()
	{
	}

	protected virtual void	END_ENTER()
	{
	}
	protected virtual void	END_UPDATE()
	{
	}
	protected virtual void	END_EXIT()
	{
	}
	
	/// <summary>
	/// Control stays live during the six-second wait, so CLEAR_UPDATE keeps reading input until
	/// CoWait disables it and moves to END.
	/// </summary>
	protected virtual void CLEAR_ENTER()
	{
		StartCoroutine("CoWait");
	}
	protected virtual void CLEAR_UPDATE()
	{
		UpdateControll();
	}
	/// <summary>
	/// The leave request is sent on exit, which happens when CoWait moves the state to END.
	/// </summary>
	protected virtual void CLEAR_EXIT() { KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LEAVE_SECRETDUNGEON(m_instanceWorldID); }
	
	/// <summary>
	/// Shared by CLEAR and FAIL: after six seconds it ends any whirlwind, stops the champion's auto
	/// action and requests END.
	/// </summary>
	IEnumerator CoWait()
	{
		yield return new WaitForSeconds(6f);

		// 이기고 나서 조작할 수 없게 설정
		KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		if(champ.IsWhirlwind() == true)
			champ.CancelSkill();
		champ.AutoAction = false;

		SetNextState(eDRAGONWORLD_STATE.END);
	}

	protected virtual void	FAIL_ENTER()	{ StartCoroutine("CoWait"); }
	protected virtual void	FAIL_UPDATE() {}
	protected virtual void	FAIL_EXIT() { KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LEAVE_SECRETDUNGEON(m_instanceWorldID); }

}
