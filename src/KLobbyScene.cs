/*
 * Runs the lobby scene for the scene manager. OnEnter clears the previous scene's sound, resources
 * and damage fonts and loads the EMPTY Unity scene. It then builds the lobby UI, town map,
 * champion and equipped pets behind a loading window whose percentage moves from 10 to 100. Tick
 * does nothing until OnEnter sets m_active near the end of loading. After loading, a chain of
 * checks may open the inventory, a resume-dungeon prompt or a vote window. MovePortal walks the
 * party into the portal and asks KSceneManager for the game or level-dungeon scene, and OnExit
 * clears the actors and lobby window.
 */
using UnityEngine;
using System.Collections;

public class KLobbyScene : KScene
{	
	public override IEnumerator OnEnter()
	{
		KMonoSingletonGeneratable<KSettingManager>.Instance.SetActivePowerSavingMode(false);

        // Time.timeScale is reset to 1 because the WaitForSeconds(1) near the end of OnEnter runs
        // on scaled time, and a scale of 0 left by another scene would stall it there.
        Time.timeScale = 1f;
		// Keeps Tick idle while loading; it becomes true again only after the second curtain, BGM
		// and cat steps below.
		m_active = false;
		
		// Shared managers are cleared before the EMPTY scene load, so the UnloadUnusedAssets call
		// that follows can free assets they no longer reference.
		KMonoSingletonGeneratable<KSoundManager>.Instance.Clear();
		KMonoSingletonGeneratable<KResourceManager>.Instance.Clear();
        KMonoSingletonGeneratable<KDamageFontManager>.Instance.Clear();
		
		yield return null;
		
        // SceneManager.LoadScene takes effect on the next frame, which is why a frame is yielded
        // before unused assets are unloaded.
        UnityEngine.SceneManagement.SceneManager.LoadScene("EMPTY");
		KMonoSingletonGeneratable<KIOSystem>.Instance.CurrentMap = 0;

		yield return null;
		// Yielding the AsyncOperation waits for the unload to finish before the forced garbage
		// collection.
		yield return Resources.UnloadUnusedAssets();
        KMonoSingletonGeneratable<KMy>.Instance.User.UpdateAssistBuff();
		System.GC.Collect();
		yield return null;

        // The loading window is created before the curtain and before any SetLoadingPercent call
        // below, which all go through it.
        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemBoastWindow));
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUILoading();

		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());

		yield return StartCoroutine(InitUI());

		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(10);
        yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CreateEnvironment(false));
        yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CoCreateTown());

		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(40);
		
		Vector3 pos = Vector3.zero;
		// The champion is spawned at the world origin, turned 135 degrees around the Y axis.
		KMonoSingletonGeneratable<KActorManager>.Instance.CreateChampion(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo, pos, Quaternion.Euler(new Vector3(0f, 135f, 0f)));
		
		yield return null;
		
		// The champion waits in the WAIT state with hidden HP/MP bars and no automatic actions,
		// following the map's balloon transform, the same transform the camera targets later.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Init();
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ChangeUpdateImmediate(eUNIT_STATE.WAIT);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.SetVisibleHpBar(false);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.SetVisibelMpBar(false);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction = false;
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetFollow(KMonoSingletonGeneratable<KMapManager>.Instance.GetBallonTransform());
		
		yield return null;

		// One pet actor is made per equipped mercenary, placed at the map transform for its
		// m_equipSlot; an empty list makes none. AutoAction is off so the pets stay put.
		var petList = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipMercenaryList();
		for(int ii = 0; ii < petList.Count; ++ii)
		{
			var pet = petList[ii];
			Transform t = KMonoSingletonGeneratable<KMapManager>.Instance.GetPetTransform(pet.m_equipSlot);
			KPet petActor = KMonoSingletonGeneratable<KActorManager>.Instance.CreatePet (pet, t.position, t.rotation);
			petActor.AutoAction = false;
		}

		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(60);
        // Waits frame by frame while the user's warehouse update flag is set; if it never clears,
        // loading stays at 60 percent.
        while (KMonoSingletonGeneratable<KMy>.Instance.User.m_updateWarehouse)
        {
            yield return null;
        }

		// The camera starts in LOBBY_READY and only switches to LOBBY after the one-second wait at
		// the end.
		KMonoSingletonGeneratable<KCameraManager>.Instance.InitGame();
		KMonoSingletonGeneratable<KCameraManager>.Instance.SetCameraState (eCAMERA_STATE.LOBBY_READY);
		KMonoSingletonGeneratable<KCameraManager>.Instance.SetCameraTarget(KMonoSingletonGeneratable<KMapManager>.Instance.GetBallonTransform());
		KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateWindow();

		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(100);

		// The curtain only runs once the loading window reports it has completed its 100 percent
		// target.
		while(!KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.IsComplete()) 
		{
			yield return null;
		}

		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());

		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KLoadingWindow));
        // UI blocking is switched on for the cleanup and prompts that follow; the only release in
        // OnEnter is SetBlockUIInput(false) after the final one-second wait.
        KMonoSingletonGeneratable<KGUI>.Instance.SetAllBlock(true);

		yield return null;
		// A second unload and collection frees assets left unreferenced after the lobby was built.
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return null;
        KMonoSingletonGeneratable<KGUI>.Instance.SetHeavenly(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsHeavenlyDungeonClear());
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("ktavern_loop");
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.EquipCat();
		// From here Tick advances the actor manager every frame.
		m_active = true;

		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());

        KMonoSingletonGeneratable<KBillingSystem>.Instance.CheckPurchase();
        // If tutorial 1 is incomplete: on floor 0 a non-empty inventory opens the inventory window
        // and an empty one runs the CheckReview chain; on any other floor a message box offers to
        // resume. Both of its callbacks call EnterDungeon with the current floor, so with
        // m_currentFloor 5 either button enters floor 5. With tutorial 1 complete none of this
        // runs.
        if (!KMonoSingletonGeneratable<KTutorialManager>.Instance.CheckCompleteTutorial(1))
        {
            if ((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor == 0)
            {
                if (((KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count) > 0))
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.CreateUIInventory();
                }
                else {
    				CheckReview();
                }
            }
            else {
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(114), (go) => KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.EnterDungeon((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor), (go) => KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.EnterDungeon((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor), false);
            }
        }
        
		// Input release and the LOBBY camera state come one scaled-time second after the lobby is
		// shown.
		yield return new WaitForSeconds(1);
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
		KMonoSingletonGeneratable<KCameraManager>.Instance.SetCameraState(eCAMERA_STATE.LOBBY);

		// Only paying users may enable auto skill; for others both flags are forced off, so an
		// AutoSkill value left on earlier is also cleared.
		if(true == KMonoSingletonGeneratable<KMy>.Instance.User.m_paymentUser)
		{
			KMonoSingletonGeneratable<KSettingManager>.Instance.AutoSkillEnable = true;
		}
		else
		{
			KMonoSingletonGeneratable<KSettingManager>.Instance.AutoSkillEnable = false;
			KMonoSingletonGeneratable<KSettingManager>.Instance.AutoSkill = false;
		}

		// Arms the idle-motion countdown read by UpdateChampionMotion with a delay of 10 to 15
		// seconds.
		m_specialMotionTime = Random.Range(10f, 15f);
        KMonoSingletonGeneratable<KDamageFontManager>.Instance.SetVisible(KMonoSingletonGeneratable<KSettingManager>.Instance.VisibleDamageFont);

        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.SetLockBag(false);
	}

	public override void Tick()
	{
		if(false == m_active)
			return;

		KMonoSingletonGeneratable<KActorManager>.Instance.Tick();

		// The Unity object check skips this when there is no champion or it was destroyed; the
		// bars are hidden again every frame rather than only once in OnEnter.
		if(KMonoSingletonGeneratable<KActorManager>.Instance.Chamion)
		{
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.SetVisibleHpBar(false);
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.SetVisibelMpBar(false);
		}
	}

	public override IEnumerator OnExit()
	{
		// Music is stopped before the curtain coroutine; actors and the lobby window are removed
		// only after the curtain has run.
		KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM(2f);

		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());

		KMonoSingletonGeneratable<KActorManager>.Instance.Clear();
		RemoveUI();

		yield return null;
	}

	/// <summary>
	/// Creates the lobby, small chat, quest and notice windows, then yields one frame; OnEnter
	/// waits for this before building the map.
	/// </summary>
	private IEnumerator InitUI()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUILobby();
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUISmallChatting();
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIQuest();
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUINotice();
		yield return null;
	}

	private void RemoveUI()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveWindow(KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow);
	}

	private float m_specialMotionTime;
	/// <summary>
	/// Counts m_specialMotionTime down by KTime.deltaTime; when it drops below zero it plays
	/// "stand_s" and draws a new 10 to 15 second delay. A value of zero or less stops the
	/// countdown. Starting at 12.2 with 0.5-second steps, the 25th call reaches -0.3 and triggers
	/// the motion.
	/// </summary>
	void UpdateChampionMotion()
	{
		if(m_specialMotionTime <= 0)
			return;

		m_specialMotionTime -= KTime.deltaTime;
		if(0 > m_specialMotionTime)
		{
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.SetAnimation("stand_s");
			m_specialMotionTime = Random.Range(10f, 15f);
		}
	}

	public void CheckReview()
	{
        // Looks up the current quest's data; both outcomes continue the chain to CheckNewbiReward.
        var quest = KMonoSingletonGeneratable<KDataManager>.Instance.GetQuestData (KMonoSingletonGeneratable<KQuestManager>.Instance.CurrentQuestIndex);
        if(null != quest)
        {
            CheckNewbiReward();
        }
        else {
            CheckNewbiReward();
        }

    }

    public void CheckNewbiReward()
    {
        // The lobby checks run in a chain (review, newcomer reward, kind vote); nothing else starts the vote.
        CheckKindUserVote();
    }

    public void CheckKindUserVote()
    {
        // The vote window opens only when the champion's clear floor number is at least 300 and
        // the user's vote flag is 0; 299, or a flag of 1, opens nothing.
        if((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber >= 300 && (int)KMonoSingletonGeneratable<KMy>.Instance.User.m_kindPlayerVoteFlag == 0)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.CreateUIKindVote();
        }
    }

	public void MovePortal(bool isLevelDungeon = false)
	{
		// UI input is blocked before the walk and not released in this scene, since the coroutine
		// ends with a scene change; isLevelDungeon picks LEVELDUNGEON over GAME.
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
		StartCoroutine(CoMovePortal(isLevelDungeon));
	}
	
	IEnumerator CoMovePortal(bool isLevelDungeon = false)
	{
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		// Dropping the balloon follow lets the coroutine move the champion's transform directly.
		champ.SetFollow(null);
		champ.Avatar.SetAnimation("run", true, 1.0f, 0.08f);
		
		Transform portal = KMonoSingletonGeneratable<KMapManager>.Instance.GetPortalTransform();
		
		Vector3 start = champ.TM.position;
		Vector3 direction = portal.position - champ.TM.position;
		direction.Normalize();
		
		// t = accumTime / moveTime, so the walk lasts moveTime (1 second) of KTime.deltaTime; at
		// 0.02 seconds per frame t is 0.5 after 25 frames, and the loop ends on the first frame
		// where t reaches 1.
		float accumTime = 0;
		float moveTime = 1.0f;
		
		float t = 0f;
		
		champ.TM.rotation = Quaternion.LookRotation(direction);
		
		// petStarts is filled in m_mercenarys order and read back by the same index, so the
		// mercenary list must not change during the walk.
		var petStarts = new System.Collections.Generic.List<Vector3>();
		for(int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i)
		{
			var mercenary = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
			mercenary.Avatar.SetAnimation("run", true, 1.0f, 0.08f, true);
			Vector3 petStart = mercenary.TM.position;
			petStarts.Add(petStart);
			
			Vector3 petDirection = portal.position - mercenary.TM.position;
			mercenary.TM.rotation = Quaternion.LookRotation(petDirection);
		}
		
		while (t < 1f) 
		{
			accumTime += KTime.deltaTime;
			t = accumTime / moveTime;
			
			// Vector3.Lerp clamps t to 1, so the last frame's overshoot still lands on the portal;
			// the position is also set exactly after the loop.
			champ.TM.position = Vector3.Lerp(start, portal.position, t);
			
			for(int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i)
			{
				var mercenary = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
				mercenary.TM.position = Vector3.Lerp(petStarts[i], portal.position, t);
			}
			
			yield return null;
		}
		
		champ.TM.position = portal.position;
		champ.Avatar.SetAnimation("resurrection");
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(champ.gameObject, "vfx/kvfx_MagicPillarBlastBlue", string.Empty, portal.position, 1, 1, 0, true);
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_portal");
		
		for(int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i)
		{
			var mercenary = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
			mercenary.Avatar.SetAnimation("stand", true, 1.0f, 0.08f);
		}
		
		// One frame passes after the arrival effect before the champion and pets are hidden, then
		// one second before the scene change.
		yield return null;
		
		champ.SetVisibleAvatar(false);
		for(int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i)
		{
			var mercenary = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
			mercenary.SetVisibleAvatar(false);
		}
		
		yield return new WaitForSeconds(1);
		
        if(false == isLevelDungeon)
        {
		    KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.GAME);
        }
        else
        {
            KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LEVELDUNGEON);
        }
	}
}
