/*
 * Runs the challenge mode as a scene. OnEnter clears the sound, resource and damage-font managers
 * and swaps to an empty scene so unused assets can be unloaded. It then builds the mode behind a
 * loading window and curtain, sets the challenge manager to READY and turns on m_active. Tick
 * drives the challenge, actor, judge and attack managers each frame, but only once m_active is
 * set. OnExit fades the music, draws the curtain, resets the champion, clears the gameplay
 * managers and game UI, then clears m_active so Tick goes idle.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class KChallengeScene : KScene
{
	//씬 초기화
	public override IEnumerator OnEnter()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.Clear();
		KMonoSingletonGeneratable<KResourceManager>.Instance.Clear();
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.Clear();
		
		yield return null;
		// LoadScene defaults to single mode, so the previous scene's objects go away once the
		// empty scene takes effect, leaving more for the following UnloadUnusedAssets to release.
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
		yield return StartCoroutine(KMonoSingletonGeneratable<KChallengeManager>.Instance.CoCreateEverything());
		
		yield return StartCoroutine( InitUI() );
		KMonoSingletonGeneratable<KCameraManager>.Instance.InitGame();
		
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("kblack_and_white_1") ;
		KMonoSingletonGeneratable<KCameraManager>.Instance.SetCameraState(eCAMERA_STATE.GAME);
		
		// Setting 100% does not end loading at once. The loop below yields one frame at a time
		// until the window reports complete, so if it never does, OnEnter never reaches READY and
		// Tick stays idle.
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(100) ;
		
		while(!KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.IsComplete())
		{
			yield return null;
		}
		
		//로딩 ui 제거
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KLoadingWindow));
		
		yield return null;
		
		//불필요한 리소스는 언로드하여 메모리를 확보하고 가비지 컬렉팅
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return null;
		
		// Both auto-potion buffs are dropped after the mode is built and before READY, so the
		// champion starts the challenge without them.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AgentBuff.ReleaseBuff(eBUFF_TYPE.AutoHpPotion); //버프 지우기
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AgentBuff.ReleaseBuff(eBUFF_TYPE.AutoMpPotion);
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
		
		KMonoSingletonGeneratable<KChallengeManager>.Instance.ChangeUpdateImmediate(eCHALLENGE_STATE.READY);
		m_active = true;
		yield return null;
	}
	
	//씬 업데이트
	public override void Tick()
	{
		if(!m_active)
			return;
		
		KMonoSingletonGeneratable<KChallengeManager>.Instance.Tick();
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
		
		// The champion is reset to READY before the actor manager is cleared, while it can still
		// be reached through Chamion.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ChangeUpdateImmediate(eUNIT_STATE.READY);
		KMonoSingletonGeneratable<KAttackManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KActorManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KMapManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KJudgeManager>.Instance.Clear() ;
		
		RemoveUI() ;
		
		m_active = false;
		yield return null;
	}
	
	IEnumerator InitUI()
	{
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoGame() ) ;
		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetChallenge(true) ;
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true) ;
	}
	
	void RemoveUI()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveWindow(KMonoSingletonGeneratable<KGUI>.Instance.GameWindow) ;
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveInput();
	}
}
