/*
 * Runs the level dungeon mode. OnEnter clears the shared managers, swaps to an empty scene to free
 * assets, and builds the dungeon behind a loading window and curtain. It then puts the manager in
 * READY and turns on m_active. It also blocks notifications after the loading window closes and,
 * on any floor other than 0, hides the portal button and shows a message. Tick drives the level
 * dungeon, actor, judge and attack managers once m_active is set. OnExit clears the gameplay
 * managers and UI and resets the current floor to 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class KLevelDungeonScene : KScene
{
	#region Scene Functions
	public override IEnumerator OnEnter()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.Clear(); // 모든 클립 할당 해제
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
		
		//이곳에서 생성할 모든 것들을 생성한다.
		yield return StartCoroutine(KMonoSingletonGeneratable<KLevelDungeonManager>.Instance.CoCreateEverything());
		
		yield return StartCoroutine(InitUI());
		KMonoSingletonGeneratable<KCameraManager>.Instance.InitGame();
		
		KMonoSingletonGeneratable<KSoundManager>.Instance.Load("sound/bgm/kblack_and_white_1");
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("kblack_and_white");
		KMonoSingletonGeneratable<KCameraManager>.Instance.SetCameraState(eCAMERA_STATE.GAME);
		
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(100);
		
		while (!KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.IsComplete())
		{
			yield return null;
		}
		
		//로딩 ui 제거
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KLoadingWindow));
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockNotify(true);
		yield return null;
		
		//불필요한 리소스는 언로드하여 메모리를 확보하고 가비지 컬렉팅
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return null;
		
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
		
		KMonoSingletonGeneratable<KLevelDungeonManager>.Instance.ChangeUpdateImmediate(eGAME_STATE.READY);
		m_active = true;

		// The floor is cast to int and compared with 0, so floor 0 keeps the portal button. For
		// example, floor 3 hides it and posts language texts 149 and 136. InitUI already hid the
		// button, so this call repeats that for floors other than 0.
		if ((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor != 0)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetActivePortalButton(false);
			KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(149), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(136));
		}
	}
	
	public override void Tick()
	{
		if (!m_active) return;
		
		KMonoSingletonGeneratable<KLevelDungeonManager>.Instance.Tick();
		KMonoSingletonGeneratable<KActorManager>.Instance.Tick();
		KMonoSingletonGeneratable<KJudgeManager>.Instance.Tick();
		KMonoSingletonGeneratable<KAttackManager>.Instance.Tick();
	}
	
	public override IEnumerator OnExit()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM(2);

		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
		
		// The champion is set to READY before the actor manager clears, while Chamion still
		// resolves.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ChangeUpdateImmediate(eUNIT_STATE.READY);
		KMonoSingletonGeneratable<KAttackManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KActorManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KMapManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KJudgeManager>.Instance.Clear() ;
		
		RemoveUI() ;
		
		m_active = false;
		// Resetting the floor to 0 after clearing means the next entry starts at floor 0 unless
		// something sets it before OnEnter runs again.
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor = 0;

		yield return null;
	}
	#endregion
	
	IEnumerator InitUI()
	{
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoGame());
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoInput());

		// The portal button is hidden during UI setup on every entry, and OnEnter hides it again
		// for floors other than 0.
		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetActivePortalButton(false) ; // 포탈버튼 제거.
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true) ;
	}
	
	void RemoveUI()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveWindow(KMonoSingletonGeneratable<KGUI>.Instance.GameWindow) ;
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveInput();
	}
}
