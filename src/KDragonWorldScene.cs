/*
 * Runs the dragon world mode. OnEnter clears the sound, resource and damage-font managers and
 * swaps to an empty scene to unload assets. It then builds the world behind a loading window and
 * finally sets the manager to READY and turns on m_active. Tick updates the dragon world, actor,
 * judge and attack managers in that order each frame after m_active is set. OnExit fades the
 * music, draws the curtain and resets the champion. It then clears the attack, actor, visual
 * effect and map managers before removing the game UI.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class KDragonWorldScene : KScene
{
	//씬 초기화
	public override IEnumerator OnEnter()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.Clear();
		KMonoSingletonGeneratable<KResourceManager>.Instance.Clear();
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.Clear();
		
		yield return null;
		SceneManager.LoadScene("EMPTY") ;
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		yield return null;
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemBoastWindow));
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUILoading();
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
		
		// The secret dungeon level is forced to 1 before CoCreateEverything runs, so creation sees
		// 1 on every entry whatever the previous value was.
		KMonoSingletonGeneratable<KMy>.Instance.m_secretDugenLevel = 1;
		yield return StartCoroutine(KMonoSingletonGeneratable<KDragonWorldManager>.Instance.CoCreateEverything());
		
		yield return StartCoroutine( InitUI() );
		KMonoSingletonGeneratable<KCameraManager>.Instance.InitGame();
		
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("espionage_1_LOOP_A_FULL") ;
		KMonoSingletonGeneratable<KCameraManager>.Instance.SetCameraState(eCAMERA_STATE.GAME);
		
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(100) ;
		
		while(!KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.IsComplete())
		{
			yield return null;
		}
		
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KLoadingWindow));
		
		yield return null;
		
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return null;
		
		// This is a second curtain cycle. The curtain went on to hide the loading window's removal
		// and the asset unload, and taking it off here reveals the built world just before READY.
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
		
		KMonoSingletonGeneratable<KDragonWorldManager>.Instance.ChangeUpdateImmediate(eDRAGONWORLD_STATE.READY);
		m_active = true;
	}
	
	//씬 업데이트
	public override void Tick()
	{
		if(!m_active)
			return;
		
		KMonoSingletonGeneratable<KDragonWorldManager>.Instance.Tick();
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
		
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ChangeUpdateImmediate(eUNIT_STATE.READY);
		KMonoSingletonGeneratable<KAttackManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KActorManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.Clear() ;
		KMonoSingletonGeneratable<KMapManager>.Instance.Clear() ;
		
		RemoveUI() ;
		
		m_active = false;
		yield return null;
	}
	
	IEnumerator InitUI()
	{
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoGame() ) ;
		// The game window is switched to its dragon world layout only after CoGame has finished,
		// and input setup follows through CoInput.
		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetDragonWorld() ;
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoInput() ) ;
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true) ;
	}
	
	void RemoveUI()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveWindow(KMonoSingletonGeneratable<KGUI>.Instance.GameWindow) ;
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveInput();
	}
}
