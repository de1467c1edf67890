/*
 * Defines tutorial steps that finish at once. Each OnEnter override runs the base OnEnter, applies
 * one effect and then calls OnSkip, so the step completes right after it starts. The effects are
 * hiding or showing a UI object, toggling input, closing a window, or changing pickup range or
 * invincibility. Wait and Skip apply no effect.
 */
using UnityEngine;

public class KTutorialWait : KTutorialData
{

	public override void OnEnter()
	{
		base.OnEnter();
		OnSkip();
	}
}

public class KTutorialHide : KTutorialData
{
	public string m_parent;
	public string m_name;

	public override void OnEnter()
	{
		base.OnEnter();
		// The search finds m_parent under the GUI root, then m_name inside it. If either is
		// missing, a null is passed on and SetActive throws.
		GameObject go = KUtil.FindGameObjectByName(KMonoSingletonGeneratable<KGUI>.Instance.RootGameObject, m_parent, true);
		GameObject child = KUtil.FindGameObjectByName(go, m_name, true);
		child.SetActive(false);
		OnSkip();
	}
}

public class KTutorialShow : KTutorialData
{
	public string m_parent;
	public string m_name;

	public override void OnEnter()
	{
		base.OnEnter();
		GameObject go = KUtil.FindGameObjectByName(KMonoSingletonGeneratable<KGUI>.Instance.RootGameObject, m_parent, true);
		GameObject child = KUtil.FindGameObjectByName(go, m_name, true);
		child.SetActive(true);
		OnSkip();
	}
}

public class KTutorialSkip : KTutorialData
{

	public override void OnEnter()
	{
		base.OnEnter();
		OnSkip();
	}
}

public class KTutorialInput : KTutorialData
{
	public bool m_isBlock;

	public override void OnEnter()
	{
		base.OnEnter();
		// Blocking turns off game input and blocks UI input, and false restores both.
		KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(!m_isBlock);
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(m_isBlock);
		OnSkip();
	}
}

public class KTutorialClose : KTutorialData
{
	public string m_name;

	public override void OnEnter()
	{
		base.OnEnter();
		GameObject go = KUtil.FindGameObjectByName(KMonoSingletonGeneratable<KGUI>.Instance.RootGameObject, m_name, true);
		// GetComponent returns null when the named object has no KWindow.
		KWindow window = go.GetComponent<KWindow>();
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(window);
		OnSkip();
	}
}

public class KTutorialPick : KTutorialData
{
	public bool m_isMagnet;

	public override void OnEnter()
	{
		base.OnEnter();
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		if (null != champ)
		{
			// With magnet on, the pickup distance becomes 10000; with it off, the distance is
			// restored from the config.
			if (m_isMagnet)
				champ.Ablility.m_pickupDistance = 10000.0f;
			else
				champ.Ablility.m_pickupDistance = KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_pickupDistance;
		}
		OnSkip();
	}
}

public class KTutorialInvincible : KTutorialData
{
	public bool m_isInvincible;

	public override void OnEnter()
	{
		base.OnEnter();
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		if (null != champ)
		{
			champ.Invincible = m_isInvincible;
		}
		OnSkip();
	}
}
