/*
 * Runs the tower-challenge scene's lifecycle: OnEnter loads and shows it, Tick drives its managers
 * each frame, and OnExit tears it down. m_active links them: it is set at the end of OnEnter and
 * cleared in OnExit, so Tick does no work while loading or after leaving. InitUI and RemoveUI
 * create and remove the same game window and input.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class KTowerScene : KScene
{
    public KTowerScene() : base()
    {
    }

	/// <summary>
	/// Clears leftover sound, resource and damage-font state, swaps to the EMPTY scene and collects
	/// memory before building the tower. It then builds the world and UI behind the loading window
	/// and waits for that window to report complete. Finally it frees memory again, sets the tower
	/// to READY and enables Tick.
	/// </summary>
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

		yield return StartCoroutine(KMonoSingletonGeneratable<KTowerManager>.Instance.CoCreateEverything());
		
		yield return StartCoroutine(InitUI());

        KMonoSingletonGeneratable<KCameraManager>.Instance.InitGame();

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("kblack_and_white_1");
        KMonoSingletonGeneratable<KCameraManager>.Instance.SetCameraState(eCAMERA_STATE.GAME);
        KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(100);

        // Polls once per frame, so OnEnter stalls until the loading window reports complete.
        while (KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.IsComplete() == false)
            yield return null;
        yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());

        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KLoadingWindow));

        yield return null;

        yield return Resources.UnloadUnusedAssets();
        System.GC.Collect();
        yield return null;

        yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());

        KMonoSingletonGeneratable<KTowerManager>.Instance.ChangeUpdateImmediate(eTOWER_STATE.READY);

        m_active = true;
    }

    /// <summary>
    /// Runs the tower, actor, judge and attack managers in that fixed order each frame once entry
    /// has finished.
    /// </summary>
    public override void Tick()
    {
        if (m_active == false)
            return;

        KMonoSingletonGeneratable<KTowerManager>.Instance.Tick();
        KMonoSingletonGeneratable<KActorManager>.Instance.Tick();
        KMonoSingletonGeneratable<KJudgeManager>.Instance.Tick();
        KMonoSingletonGeneratable<KAttackManager>.Instance.Tick();
    }

    /// <summary>
    /// Stops the music and runs the on-screen curtain before clearing anything. It then resets the
    /// champion to READY while the actor manager still holds it, and only after that clears the
    /// managers and UI.
    /// </summary>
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

		yield return null;
	}

	IEnumerator InitUI()
    {
        yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoGame());		

        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetChallengeTower(true);
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetTowerPoint(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_towerPoint);
        yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoInput());

        // UI input is left blocked when setup ends.
        KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
    }

    void RemoveUI()
    {
        KMonoSingletonGeneratable<KGUI>.Instance.RemoveWindow(KMonoSingletonGeneratable<KGUI>.Instance.GameWindow);
        KMonoSingletonGeneratable<KGUI>.Instance.RemoveInput();
    }
}
