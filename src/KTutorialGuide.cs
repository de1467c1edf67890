/*
 * Step that shows the guide panel with localized text for m_dialogIdx and forces touch on,
 * overriding the base setting. OnExit hides the guide but leaves touch unchanged.
 */
using UnityEngine;

public class KTutorialGuide : KTutorialData
{
	public int m_dialogIdx;

	public KTutorialGuide()
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		KMonoSingletonGeneratable<KGUI>.Instance.SetActiveGuide(true);
		KMonoSingletonGeneratable<KGUI>.Instance.SetActiveTouch(true);
		KMonoSingletonGeneratable<KGUI>.Instance.SetGuideText(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetTutorialText(m_dialogIdx));

		OnSkip();
	}

	public override void OnExit()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.SetActiveGuide(false);
	}
}
