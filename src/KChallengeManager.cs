/*
 * Drives a one-on-one challenge match as a state machine whose handlers are found by name.
 * ChangeUpdate binds the methods named {STATE}_ENTER, _UPDATE and _EXIT through
 * Ktl.ConfigureDelegate, and Tick applies any pending state change before running the current
 * UPDATE. CoCreateEverything builds the arena, both champions and both pets from EnemyInfo, which
 * must be filled first. READY waits for the champion to leave GEN and READY, and PLAY watches for
 * a death. CLEAR or FAIL shows a message, waits four seconds and moves to END, reporting the
 * result to the server on exit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KChallengeManager : KMonoSingletonGeneratable<KChallengeManager>
{
	eCHALLENGE_STATE m_currentState;
	eCHALLENGE_STATE m_nextState;

	List<TypeDefine.W2PvPMatchingUserInfo> m_matchingUserInfos;
	/// <summary>
	/// Callers fill this through EnemyInfo, which returns this same instance; Clear leaves it
	/// untouched.
	/// </summary>
	KChampionInfo m_enemyInfo;

	/// <summary>
	/// These start as no-ops, so Tick is harmless before the first state change.
	/// </summary>
	public System.Action DoFsmEnter;
	public System.Action DoFsmUpdate;
	public System.Action DoFsmExit;

	public KChallengeManager ()
	{
		m_matchingUserInfos = new List<TypeDefine.W2PvPMatchingUserInfo> ();
		m_enemyInfo = new KChampionInfo ();

		DoFsmEnter = Ktl.DoNothing;
		DoFsmUpdate = Ktl.DoNothing;
		DoFsmExit = Ktl.DoNothing;
	}

	public KChampionInfo EnemyInfo {
		get { return m_enemyInfo; }
	}

	public bool Init ()
	{
		return true;
	}

	public void Clear ()
	{
		m_matchingUserInfos.Clear ();
	}

	public void Tick ()
	{
		// Applying the change first lets a newly entered state run its UPDATE in the same Tick; a
		// state set during UPDATE takes effect on the next Tick.
		ChangeUpdate ();

		DoFsmUpdate ();
	}

	public void AddMatchingUserInfo (TypeDefine.W2PvPMatchingUserInfo info)
	{
		m_matchingUserInfos.Add (info);
	}

	public void SortMatchingList ()
	{
	}

	public List<TypeDefine.W2PvPMatchingUserInfo> GetMatchingUserInfos ()
	{
		return m_matchingUserInfos;
	}

	public IEnumerator CoCreateEverything ()
	{
		yield return StartCoroutine (KMonoSingletonGeneratable<KMapManager>.Instance.CreateEnvironment (false));

		yield return StartCoroutine (KMonoSingletonGeneratable<KMapManager>.Instance.CoCreateArena ());

		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent (40.0f);

		KAgentZone az = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone ();
		yield return StartCoroutine (az.CreateChampion ());

		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Init ();
			
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility (1);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.gameObject.transform.localPosition = new Vector3 (0.0f, -3.0f, 0.0f);

		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Shadow.gameObject.SetActive(false);
		
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction = true;
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.TM.rotation = Quaternion.Euler (0.0f, 135.0f, 0.0f);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoSkill = true;

		yield return StartCoroutine (az.CreatePet ());
		var battlePet = KMonoSingletonGeneratable<KActorManager>.Instance.GetEquipBattlePet ();
		if (null != battlePet) {
			// The player's battle pet is given the enemy's level through SetAttackAbility.
			battlePet.SetAttackAbility (m_enemyInfo.m_level, false);
		}

		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent (60.0f);

		yield return StartCoroutine (az.CreateEnemyChampion (m_enemyInfo));
		yield return StartCoroutine (az.CreateEnermyPet (m_enemyInfo));

		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent (80.0f);

		yield return null;
	}

	public void SetNextState (eCHALLENGE_STATE state)
	{
		m_nextState = state;
	}

	public void ChangeUpdate ()
	{
		// Setting the same state again does nothing, so ENTER never re-runs for the current state.
		if (this.m_nextState == m_currentState)
			return;
		
		m_currentState = m_nextState;
		// DoFsmExit still points at the previous state's EXIT here, so it must run before
		// rebinding; going from PLAY to CLEAR runs PLAY_EXIT, then CLEAR_ENTER. States with no
		// matching method get DoNothing.
		DoFsmExit ();
		DoFsmEnter = Ktl.ConfigureDelegate<System.Action, KChallengeManager, eCHALLENGE_STATE> ("ENTER", this, Ktl.DoNothing, m_currentState);	
		DoFsmUpdate = Ktl.ConfigureDelegate<System.Action, KChallengeManager, eCHALLENGE_STATE> ("UPDATE", this, Ktl.DoNothing, m_currentState);	
		DoFsmExit = Ktl.ConfigureDelegate<System.Action, KChallengeManager, eCHALLENGE_STATE> ("EXIT", this, Ktl.DoNothing, m_currentState);	
		DoFsmEnter ();
	}

	/// <summary>
	/// Changes state now instead of waiting for the next Tick.
	/// </summary>
	public void ChangeUpdateImmediate (eCHALLENGE_STATE state)
	{
		SetNextState (state);
		ChangeUpdate ();
	}

	protected virtual void READY_ENTER ()
	{
		KMonoSingletonGeneratable<KActorManager>.Instance.SetNextStateAllUnit (eUNIT_STATE.GEN);
		// The coroutine is started by name, so it must stay a method of this class called
		// CoStartFX.
		StartCoroutine ("CoStartFX");
	}

	protected virtual void READY_UPDATE ()
	{
	}

	protected virtual void READY_EXIT ()
	{
	}

	IEnumerator CoStartFX ()
	{
		yield return new WaitForSeconds (1.0f);
		
		// Polls every frame until the champion has left both GEN and READY.
		while (true) {
			if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState != eUNIT_STATE.GEN &&
			    KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState != eUNIT_STATE.READY)
				break;

			yield return null;
		}

		SetNextState (eCHALLENGE_STATE.PLAY);
	}

	protected virtual void PLAY_ENTER ()
	{
	}
	protected virtual void PLAY_UPDATE ()
	{
		// Death is checked first, so if the champion and the last enemy die in the same frame the
		// result is FAIL.
		if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie ()) {
			SetNextState (eCHALLENGE_STATE.FAIL);
		} else if (KMonoSingletonGeneratable<KActorManager>.Instance.IsAllDieEnemy ()) {
			SetNextState (eCHALLENGE_STATE.CLEAR);
		}
	}
	protected virtual void PLAY_EXIT ()
	{
	}

	protected virtual void CLEAR_ENTER ()
	{
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		champ.AutoAction = false;

		KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage (string.Empty, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText (255));

		// CoWait moves to END after four seconds, and leaving CLEAR then sends the result.
		StartCoroutine ("CoWait");
	}
	protected virtual void CLEAR_UPDATE ()
	{
	}
	protected virtual void CLEAR_EXIT ()
	{
		// Sends 1 with the enemy ID when leaving CLEAR; FAIL_EXIT sends 0 for the same request.
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PVP_END (1, (ulong)m_enemyInfo.m_ID);
	}

	IEnumerator CoWait ()
	{
		yield return new WaitForSeconds (4.0f);

		SetNextState (eCHALLENGE_STATE.END);
	}

	protected virtual void FAIL_ENTER ()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage (string.Empty, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText (256));

		StartCoroutine ("CoWait");
	}
	protected virtual void FAIL_UPDATE ()
	{
	}
	protected virtual void FAIL_EXIT ()
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PVP_END (0, (ulong)m_enemyInfo.m_ID);
	}
}
