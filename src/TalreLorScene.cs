/*
 * Runs the TalreLorManager mode. OnEnter clears the shared managers and loads an empty scene to
 * release assets, then builds everything behind a loading window. Before setting READY and turning
 * on m_active, it blocks notifications, sets the heavenly flag on the GUI from the champion info
 * and lifts the curtain. Floors other than 0 and 1 lose the portal button and get a message. Tick
 * advances the TalreLorManager, actor, judge and attack managers while m_active is true. OnExit
 * turns power saving off, clears the managers and UI, and resets the floor to 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TalreLorScene : KScene
{
	//씬 초기화
	public override IEnumerator OnEnter()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.Clear(); // 모든 클립 할당 해제
		KMonoSingletonGeneratable<KResourceManager>.Instance.Clear();
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.Clear();
		
		yield return null;
		SceneManager.LoadScene("EMPTY") ;
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		yield return null;
		// 유저 구입목록 ui제거 - 아이템박스 코드
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemBoastWindow));
		
		//로딩 ui 로드
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUILoading();
		
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
		
		//이곳에서 생성할 모든 것들을 생성한다.
		yield return StartCoroutine(KMonoSingletonGeneratable<TalreLorManager>.Instance.CoCreateEverything());
		
		yield return StartCoroutine( InitUI() );
		KMonoSingletonGeneratable<KCameraManager>.Instance.InitGame();
		
		KMonoSingletonGeneratable<KSoundManager>.Instance.Load("sound/bgm/kblack_and_white_1");
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("kblack_and_white") ;
		KMonoSingletonGeneratable<KCameraManager>.Instance.SetCameraState(eCAMERA_STATE.GAME);
		
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(100) ;
		
		while(!KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.IsComplete())
		{
			yield return null;
		}
		
		//페이드 아웃
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
		
		//로딩 ui 제거
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KLoadingWindow));
		// Notifications are blocked once the loading window is gone and before the curtain lifts.
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockNotify(true);
		yield return null;
		
		//불필요한 리소스는 언로드하여 메모리를 확보하고 가비지 컬렉팅
		yield return Resources.UnloadUnusedAssets(); 
		System.GC.Collect();
		yield return null;
		
		//아이템 파괴 국기가 있다면 그에 맞게 변경합니다.
		KMonoSingletonGeneratable<KGUI>.Instance.SetHeavenly( KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsHeavenlyDungeon() );
		
		//투명한 커튼 제거
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
		
		
		KMonoSingletonGeneratable<TalreLorManager>.Instance.ChangeUpdateImmediate(eGAME_STATE.READY);
		m_active = true;
		
		//첫 층이 아니면 포탈을 사용할 수 없다는 메세지 알림
		if((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor != 0 && (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor != 1)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetActivePortalButton(false);
			KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(149), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(136)) ;
		}
	}
	
	//씬 업데이트
	public override void Tick()
	{
		if(!m_active)
			return;
		
		KMonoSingletonGeneratable<TalreLorManager>.Instance.Tick();
		KMonoSingletonGeneratable<KActorManager>.Instance.Tick();
		KMonoSingletonGeneratable<KJudgeManager>.Instance.Tick();
		KMonoSingletonGeneratable<KAttackManager>.Instance.Tick();
	}
	
	//씬 종료
	public override IEnumerator OnExit()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM(2);
		
		//페이드 아웃
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
		
		// Power saving is switched off behind the curtain before the managers are cleared, so it
		// does not carry into the next scene.
		KMonoSingletonGeneratable<KSettingManager>.Instance.SetActivePowerSavingMode(false);
		
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ChangeUpdateImmediate(eUNIT_STATE.READY);
		KMonoSingletonGeneratable<KAttackManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KActorManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KMapManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KJudgeManager>.Instance.Clear() ;
		
		RemoveUI() ;
		
		m_active = false;
		// The floor is reset after m_active is cleared, so the next OnEnter sees floor 0 unless it
		// is set again first.
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor = 0;
		yield return null;
	}
	
	IEnumerator InitUI()
	{
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoGame() ) ;
		// This setup leaves the portal button alone; only the floor check in OnEnter hides it.
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoInput() ) ;
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true) ;
	}
	
	void RemoveUI()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveWindow(KMonoSingletonGeneratable<KGUI>.Instance.GameWindow) ;
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveInput();
	}
}
