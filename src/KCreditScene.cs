/*
 * Shows the credits. OnEnter clears the sound clips and blocks UI input while the credit window
 * and title music come up. It then lifts the curtain, unblocks input and only then allows a scene
 * change. Tick sends the player to the lobby on a left mouse click, and OnExit fades the music,
 * closes the curtain and removes the credit window.
 */
using System.Collections;

public class KCreditScene : KScene
{
	private bool m_isPossibleChangeScene;
	
	//씬 초기화
	public override IEnumerator OnEnter()
	{
		m_isPossibleChangeScene = false;
		
		KMonoSingletonGeneratable<KSoundManager>.Instance.Clear(); // 모든 클립 할당 해제
		
		yield return null;

		yield return null;
		

		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUICredit() ;
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("ktitle");
		
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
		
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
		m_isPossibleChangeScene = true;
		yield return null;

	}
	
	//씬 업데이트
	public override void Tick()
	{
		// Clicks during the enter sequence are ignored because the flag is still false.
		if(!m_isPossibleChangeScene)
			return;
		
		// 로비 진입
		if( UnityEngine.Input.GetMouseButtonDown(0) )
		{
			KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
		}
	}
	
	//씬 종료
	public override IEnumerator OnExit()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM(2);
		
		//페이드 아웃
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());

		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KCreditWindow));
		
		yield return null;
	}
}
