/*
 * Drives a test scene. Each Tick polls keyboard shortcuts that open a test window or rebuild the
 * champion, then turns touch input into manual whirlwind control. CoCreateEverything builds the
 * test scene step by step as a coroutine and reports progress to the loading window. All game
 * state lives in other managers reached through their singletons; the only field here is the last
 * computed control direction.
 */
using UnityEngine;
using System.Collections;

public class KTestManager : KMonoSingletonGeneratable<KTestManager>
{
	private Vector3 m_controlDirection;

	#region Function.
	public bool Init()
    {
        return true;
    }

	/// <summary>
	/// GetKeyDown is true only on the frame a key goes down, so Tick has to run every frame for F3
	/// and F4 to register.
	/// </summary>
	public void Tick()
	{
		if (Input.GetKeyDown(KeyCode.F3))
        {
            // F3 creates the test window on first use and reopens the existing one after that.
            if (null == KMonoSingletonGeneratable<KGUI>.Instance.TestWindow) KMonoSingletonGeneratable<KGUI>.Instance.CreateUITest();
            else KMonoSingletonGeneratable<KGUI>.Instance.TestWindow.ReOpen();
		}
		if(Input.GetKeyDown(KeyCode.F4))
		{
			// F4 clears these four managers first, then rebuilds the champion at the current
			// zone's start gate. The new champion is initialized with normal ability and put into
			// the resurrection state.
			KMonoSingletonGeneratable<KAttackManager>.Instance.Clear();
			KMonoSingletonGeneratable<KActorManager>.Instance.Clear();
			KMonoSingletonGeneratable<KVisualFxManager>.Instance.Clear();
			KMonoSingletonGeneratable<KJudgeManager>.Instance.Clear();
			
			KAgentZone currentZone = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
            KMonoSingletonGeneratable<KActorManager>.Instance.CreateChampion(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo, currentZone.GetStartGate().transform.position, Quaternion.identity);
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Init();
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(INITABILITY_TYPE.INITABILITY_NORMAL);
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState(eUNIT_STATE.RESURRECTION);
		}

		UpdateControll();
	}

	public IEnumerator CoCreateEverything()
	{
		// Each StartCoroutine is awaited with yield return, so the environment and test map are
		// fully built before GetCurrentAgentZone is read.
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearDamageList();

		yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CreateEnvironment(false));

		yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CoCreateTestMap());

		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(40.0f);
        KAgentZone az = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();

		yield return StartCoroutine(az.CreateChampion());
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Init();
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(INITABILITY_TYPE.INITABILITY_NORMAL);
		// After creation the champion is set up for the test scene: the avatar is lowered 3 units
		// below its root, the shadow is hidden, auto action is on, it faces yaw 135 degrees, and
		// its end position is the origin.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.gameObject.transform.localPosition = new Vector3(0.0f, -3.0f, 0.0f);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Shadow.gameObject.SetActive(false);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction = true;
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.TM.rotation = Quaternion.Euler( 0.0f, 135.0f, 0.0f);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetEndPosition(Vector3.zero);

		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(60.0f);

		KMonoSingletonGeneratable<KMapManager>.Instance.InitAgentZone();

		yield return StartCoroutine(az.CreatePet());

		KBattlePet battlePet = KMonoSingletonGeneratable<KActorManager>.Instance.GetEquipBattlePet();
		// An equipped battle pet may be absent. AI attack is enabled only when one exists.
		if (null != battlePet)
			battlePet.SetAttackAbility(UBS_TYPE.AI, true);

		KUnit unit = KMonoSingletonGeneratable<KActorManager>.Instance.m_units[KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count - 1];

        // Loading progress steps through 40, 60 and 80. This coroutine never sets it to 100.
        KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(80.0f);
	
		yield return null;
	}

	void UpdateControll()
	{
		KChampion champion = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		
		// Nothing happens while the champion cannot be controlled. Outside a whirlwind, a touch
		// starts the skill only if current MP is at least REQUIRE_WHIRLWIND_MP. During a
		// whirlwind, holding a touch keeps manual control, and releasing it cancels the skill.
		if(champion.IsPossibleControl() == false)
		{
			return;
		}
			
		if (false == champion.IsWhirlwind())
		{
			if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown)
			{
				if ( champion.Ablility.m_MP < DEFINE.REQUIRE_WHIRLWIND_MP )
				{
					return;
				}
				champion.IsManualControl = true;
				champion.SetNextState(eUNIT_STATE.SKILL);
			}
		}
		else
		{
			// 스킬사용모드 ( 터치로 휠윈드 )
			if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown)
			{
				champion.CancelAutoSkill();
				champion.IsManualControl = true;
				champion.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
			}

			if (false == KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown)
			{
				// When the touch is released, the whirlwind is cancelled, manual control is
				// cleared, and the latest input offset is still copied over.
				champion.CancelSkill();
				champion.IsManualControl = false;
				champion.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
			}
			else
			{
				if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDrag)
				{
					champion.CancelAutoSkill();
					champion.IsManualControl = true;
					
					Quaternion rot = Quaternion.Euler(new Vector3(1.0f, 0.0f, -1.0f));
					
					// The input direction is rotated by the camera's yaw only, because forward is
					// flattened to y = 0 before LookRotation. Example: camera forward (1, -1, 0)
					// flattens to (1, 0, 0), a 90 degree yaw, so input (0, 0, 1) becomes (1, 0,
					// 0).
					Vector3 camForward = KMonoSingletonGeneratable<KCameraManager>.Instance.GCam.transform.forward;
					camForward.y = 0.0f;
					Quaternion camRotation = Quaternion.LookRotation(camForward);

					m_controlDirection = camRotation * KMonoSingletonGeneratable<KInputSystem>.Instance.Direction;
					// Normalizing strips the input's magnitude, so SkillMoveDirection carries
					// direction only. The offset is passed separately.
					m_controlDirection = m_controlDirection.normalized;

					champion.SkillMoveDirection = m_controlDirection;
					champion.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
				}
			}
		}
	}
	
    /// <summary>
    /// Yields one frame and ends without doing anything else.
    /// </summary>
    public IEnumerator CoCreate()
    {
        yield return null;
    }
	#endregion
}
