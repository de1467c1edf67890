/*
 * Step that sets GUI escape blocking from m_isBlock, then may skip ahead.
 */
using UnityEngine;

public class KTutorialEsc : KTutorialData
{
	public bool m_isBlock;

	public KTutorialEsc()
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockEsc(m_isBlock);

		OnSkip();
	}
}
