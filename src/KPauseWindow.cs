/// <summary>
/// Pause overlay. Clicking btn_excute pops this window, and Release then calls KApp.Execute and
/// resumes the game window when one exists. UpdateWindow re-enables the collider on the small chat
/// window's btn_chat whenever that window exists.
/// </summary>
public class KPauseWindow : KWindow
{
	public KPauseWindow()
	{
	}

	public override bool Init()
	{
		base.Init();
		UnityEngine.GameObject go = KUtil.FindGameObjectByName(base.gameObject, "btn_excute", true);
		UIEventListener.Get(go).onClick = new UIEventListener.VoidDelegate(this.OnClickExcute);
		return true;
	}

	public override void UpdateWindow()
	{
		if (KMonoSingletonGeneratable<KGUI>.Instance.SmallChattingWindow)
		{
			UnityEngine.BoxCollider boxCollider = KUtil.FindComponentByName<UnityEngine.BoxCollider>(KMonoSingletonGeneratable<KGUI>.Instance.SmallChattingWindow.gameObject, "btn_chat");
			boxCollider.enabled = true;
		}
	}

	public override void Release()
	{
		KMonoSingleton<KApp>.Instance.Execute();
		if (KMonoSingletonGeneratable<KGUI>.Instance.GameWindow)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.Play();
		}
	}

	private void OnClickExcute(UnityEngine.GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(this);
	}
}
