/*
 * Lets the player enter a nickname. Submitted input is replaced with the result of
 * KUtil.GetValidationString. The OK handler is attached to btn_0 only one second after Init, by a
 * coroutine. On click, it rejects text equal to UI text 6 and any text the data manager flags as
 * slang, and otherwise starts InitNewViTask with the text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KNicknameWindow : KWindow
{
	UIInput m_input;
	
	public KNicknameWindow()
	{		
	}
	
	public override bool Init()
	{
		base.Init();
		m_input = KUtil.FindComponentByName<UIInput>(gameObject, "input");
		EventDelegate.Add(m_input.onSubmit, this.OnInputSubmit);
	
		StartCoroutine(CoWaiting());
		return true;
	}
	public void OnClickOK(GameObject go)
	{
		// Reads the displayed label text, not m_input.value, so a label still showing UI text 6 is
		// rejected below.
		string text = m_input.label.text;
		
		if(text.Equals(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(6)))
		{
			return;
		}
		
		if(KMonoSingletonGeneratable<KDataManager>.Instance.IsSlangID(text))
		{
			// Slang shows an OK message box and stops; no task is started.
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(1), null, null);
			return;
		}
		
		new PelveVio.InitNewViTask(1, text);
	}

	void OnInputSubmit()
	{
		string nickName = m_input.value;
		if(string.IsNullOrEmpty(nickName))
		{
			return;
		}
		string retString = KUtil.GetValidationString(nickName);
		// Writing the filtered string back replaces whatever the player submitted.
		m_input.value = retString;
	}
	void OnInputChange()
	{
		string nickName = m_input.value;
		if(string.IsNullOrEmpty(nickName))
		{
			return;
		}
		string retString = KUtil.GetValidationString(nickName);
		m_input.value = retString;
	}

	IEnumerator CoWaiting()
	{
		// Until this wait ends, this code sets no click handler on btn_0.
		yield return new WaitForSeconds(1);
		GameObject go = KUtil.FindGameObjectByName(gameObject, "btn_0");

		UIEventListener.Get(go).onClick = this.OnClickOK;
	}
}
