/*
 * Runs the guild dungeon mode. OnEnter clears the sound, resource and damage-font managers and
 * loads an empty scene so unused assets can be unloaded and collected. It then raises a loading
 * window, builds the dungeon through the guild dungeon manager and sets up camera, music and UI.
 * Once the loading window completes, it is removed behind the curtain, memory is released again,
 * and the curtain lifts before the manager enters READY and m_active turns on. Tick advances the
 * guild dungeon, actor, judge and attack managers only while m_active is true, and OnExit clears
 * the gameplay managers and game UI.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class KGuildDungeonScene : KScene
{
	#region Scene Functions
	public override IEnumerator OnEnter()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.Clear();
		KMonoSingletonGeneratable<KResourceManager>.Instance.Clear();
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.Clear();
		
		yield return null;
		SceneManager.LoadScene("EMPTY");
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		yield return null;

		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemBoastWindow));
		
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUILoading();
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
		
		yield return StartCoroutine(KMonoSingletonGeneratable<KGuildDungeonManager>.Instance.CoCreateEverything());
		
		yield return StartCoroutine(InitUI());
		KMonoSingletonGeneratable<KCameraManager>.Instance.InitGame();
		
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("espionage_1_LOOP_A_FULL");
		KMonoSingletonGeneratable<KCameraManager>.Instance.SetCameraState(eCAMERA_STATE.GAME);
		
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(100);
		
		// Waits frame by frame for the loading window to report completion after the percentage
		// was set to 100. Nothing after this, including READY, runs until it does.
		while (!KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.IsComplete())
		{
			yield return null;
		}
		
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KLoadingWindow));
		
		yield return null;
		
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();

		yield return null;

		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
		
		KMonoSingletonGeneratable<KGuildDungeonManager>.Instance.ChangeUpdateImmediate(eGUILDDUNGEON_STATE.READY);
		m_active = true;
	}
	
	public override void Tick()
	{
		if (!m_active) return;
		
		KMonoSingletonGeneratable<KGuildDungeonManager>.Instance.Tick();
		KMonoSingletonGeneratable<KActorManager>.Instance.Tick();
		KMonoSingletonGeneratable<KJudgeManager>.Instance.Tick();
		KMonoSingletonGeneratable<KAttackManager>.Instance.Tick();
	}
	
	public override IEnumerator OnExit()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM(2);

		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
		
		// The champion goes to READY before the actor manager clears, while Chamion can still be
		// reached.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ChangeUpdateImmediate(eUNIT_STATE.READY);
		KMonoSingletonGeneratable<KAttackManager>.Instance.Clear();
		KMonoSingletonGeneratable<KActorManager>.Instance.Clear();
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.Clear();
		KMonoSingletonGeneratable<KMapManager>.Instance.Clear();
		
		RemoveUI();

		m_active = false;

		yield return null;
	}
	#endregion
	
	IEnumerator InitUI()
	{
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoGame());
		
		// The game window is given the dragon world layout call for this mode, after CoGame has
		// built it.
		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetDragonWorld();
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoInput());
		
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
	}
	
	void RemoveUI()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveWindow(KMonoSingletonGeneratable<KGUI>.Instance.GameWindow);
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveInput();
	}
}
