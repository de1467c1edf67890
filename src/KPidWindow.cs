/*
 * Asks for a player ID of up to 12 characters. On btn_0, it stores the ID in PlayerPrefs under
 * TEMP_PID_KEY, on the user and in the config, then closes itself.
 */
using UnityEngine;

public class KPidWindow : KWindow
{
	private UILabel m_labCaption;

	private UIInput m_input;

	public KPidWindow()
	{
	}

	public override bool Init()
	{
		base.Init();
		this.m_labCaption = KUtil.FindComponentByName<UILabel>(base.gameObject, "caption");
		this.m_input = KUtil.FindComponentByName<UIInput>(base.gameObject, "input");
		this.m_input.characterLimit = 12;
		this.m_labCaption.text = "아이디 입력";
		GameObject go = KUtil.FindGameObjectByName(base.gameObject, "btn_0", true);
		UIEventListener.Get(go).onClick = new UIEventListener.VoidDelegate(this.OnClickOK);
		return true;
	}

	public void OnClickOK(GameObject go)
	{
		// Reads the label's displayed text, not UIInput.value.
		string text = this.m_input.label.text;
		// If the label still holds this fixed text, nothing is saved and the window stays open.
		if (text.Equals("터치하세요."))
		{
			return;
		}
		PlayerPrefs.SetString("TEMP_PID_KEY", text);
		KMonoSingletonGeneratable<KMy>.Instance.User.m_PID = text;
		KMonoSingletonGeneratable<KConfig>.Instance.m_PID = text;
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KPidWindow));
	}
}
