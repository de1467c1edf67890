/*
 * A terms-agreement window starts with its confirm button disabled and enables it only while the
 * agreement toggle is checked. On init it switches the language to index 1 and refreshes its
 * labels. Closing without agreement quits the app. Closing with agreement sends the agreement
 * request.
 */
using UnityEngine;

public class KAgreementWindow : KWindow
{
	UIToggle m_tglCheckAgree;
	KButton m_btnOk;

	public override bool Init()
	{
		base.Init();

		m_tglCheckAgree = KUtil.FindComponentByName<UIToggle>(gameObject, "tgl_check");

		GameObject btn = KUtil.FindGameObjectByName(gameObject, "btn_help");
		UIEventListener.Get(btn).onClick = OnClickHelp;

		m_btnOk = KUtil.FindComponentByName<KButton>(gameObject, "btn_close");
		m_btnOk.SetEnableButton(false);

		EventDelegate.Add(m_tglCheckAgree.onChange, OnChangeAgree);

		KMonoSingletonGeneratable<KLanguageManager>.Instance.SetLanguage(1);

		KUILabel labDesc = KUtil.FindComponentByName<KUILabel>(gameObject, "lab_desc");
		labDesc.UpdateLanguage();

		labDesc = KUtil.FindComponentByName<KUILabel>(gameObject, "lab_info");
		labDesc.UpdateLanguage();

		labDesc = KUtil.FindComponentByName<KUILabel>(gameObject, "lab_ok");
		labDesc.UpdateLanguage();

		return true;
	}

	void OnClickHelp(GameObject go)
	{
		// Opens the terms page in the external browser.
		Application.OpenURL("http://terms.example/provision/provision.php?lang=en");
	}
		
	void OnChangeAgree()
	{
		m_btnOk.SetEnableButton(m_tglCheckAgree.value);
	}

	public override void OnClickClose(GameObject go)
	{
		bool agree = m_tglCheckAgree.value;

		if (false == agree)
		{
			KMonoSingleton<KApp>.Instance.Quit();
		}
		else
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_AGREEMENT();
		}

		// The window is closed in both branches, after the quit or the request.
		base.OnClickClose(go);
	}
}
