/*
 * Combat scene built by KTestManager. OnEnter clears shared managers, loads the EMPTY scene and
 * sets up the game UI and camera behind a loading window. It then puts the champion and
 * mercenaries in GEN and enables input. Tick runs only after that, advancing the test, actor,
 * judge and attack managers; Space toggles the champion's AutoAction and F5 applies a FEAR crowd
 * control. OnExit clears those managers and resets the current floor to 0.
 */
using UnityEngine;
using System.Collections;

public class KTestScene : KScene {
	public override IEnumerator OnEnter()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.Clear();
		KMonoSingletonGeneratable<KResourceManager>.Instance.Clear();
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.Clear();

		yield return null;
        
		UnityEngine.SceneManagement.SceneManager.LoadScene("EMPTY");
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return null;

        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemBoastWindow));
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUILoading();


		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
		yield return StartCoroutine(KMonoSingletonGeneratable<KTestManager>.Instance.CoCreateEverything());
		yield return StartCoroutine(InitUI());

        // Camera and music start before the curtain; the clip is loaded from its resource path
        // before PlayBGM is called.
        KMonoSingletonGeneratable<KCameraManager>.Instance.InitGame();
		KMonoSingletonGeneratable<KSoundManager>.Instance.Load ("sound/bgm/kblack_and_white_1");
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("kblack_and_white");

		KMonoSingletonGeneratable<KCameraManager>.Instance.SetCameraState (eCAMERA_STATE.GAME);
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(100);

		while(!KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.IsComplete()) 
		{
			yield return null;
		}

		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());

		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KLoadingWindow));
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockNotify(true);

		yield return null;
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return null;

		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());

		// Units go to GEN only after the final curtain, and m_active is set right after so Tick
		// starts advancing them.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState(eUNIT_STATE.GEN);
		for(int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i)
		{
			var mercenary = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
			mercenary.SetNextState(eUNIT_STATE.GEN);
		}

		m_active = true;

		KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(true);

		// On any nonzero floor the portal button is hidden and a message is shown.
		if((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor != 0)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetActivePortalButton(false);
			KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(149), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(136));
		}
	}

	public override void Tick()
	{
		if(false == m_active)
			return;

		KMonoSingletonGeneratable<KTestManager>.Instance.Tick();
		KMonoSingletonGeneratable<KActorManager>.Instance.Tick();
		KMonoSingletonGeneratable<KJudgeManager>.Instance.Tick();
		KMonoSingletonGeneratable<KAttackManager>.Instance.Tick();

		if(Input.GetKeyDown(KeyCode.Space))
		{
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction = !KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction;
		}

		if(Input.GetKeyDown(KeyCode.F5))
		{
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetCrowdControl(5, eCROWD_CONTROL_TYPE.FEAR);
		}
	}

	public override IEnumerator OnExit()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM(2f);

		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());

		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ChangeUpdateImmediate(eUNIT_STATE.READY);
		KMonoSingletonGeneratable<KAttackManager>.Instance.Clear();
		KMonoSingletonGeneratable<KActorManager>.Instance.Clear();
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.Clear();
		KMonoSingletonGeneratable<KMapManager>.Instance.Clear();
		KMonoSingletonGeneratable<KJudgeManager>.Instance.Clear();
		RemoveUI();

		m_active = false;
		// Resetting m_currentFloor to 0 means a later OnEnter of this scene keeps the portal
		// button unless the floor is set again.
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor = 0;

		yield return null;
	}
	
	private IEnumerator InitUI()
	{
		// Builds the game and input UI, blocks UI input, then hides four named children of the
		// game window; each name must exist, since the lookup result is used without a null check.
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoGame());
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoInput());
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);

		GameObject goWin = KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.gameObject;
		GameObject go = null;
		
		go = KUtil.FindGameObjectByName(goWin, "buffpos");
		go.SetActive(false);
		
		go = KUtil.FindGameObjectByName(goWin, "btn_cafe");
		go.SetActive(false);
		
		go = KUtil.FindGameObjectByName(goWin, "extract_pos");
		go.SetActive(false);
		
		go = KUtil.FindGameObjectByName(goWin, "get_pos");
		go.SetActive(false);
	}
	
	private void RemoveUI()
	{
		// Removes the game window and the input UI that InitUI created.
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveWindow(KMonoSingletonGeneratable<KGUI>.Instance.GameWindow);
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveInput();
	}
}
