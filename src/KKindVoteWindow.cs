/*
 * Collects a nickname and sends it with REQ_KIND_PLAYER when OK is clicked. Cancel asks for
 * confirmation before popping the window. Submitting the input replaces its text with the result
 * of KUtil.GetValidationString. Init starts a coroutine that attaches the OK and Cancel handlers
 * only after one second, so clicks before then do nothing here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KKindVoteWindow : KWindow
{
	private UIInput m_input;
	
	public override bool Init ()
	{
		base.Init ();
		
		m_input = KUtil.FindComponentByName<UIInput>(gameObject, "input");
		
		EventDelegate.Add(m_input.onSubmit, new EventDelegate.Callback(OnInputSubmit));
		
		// Attaches the button handlers later through CoWaiting rather than here.
		StartCoroutine(CoWaiting());
		
		return true;
	}
	
	public void OnClickOK(GameObject go)
	{
		// Reads the label's displayed text, not m_input.value. If that text equals the fixed
		// prompt string below, the method returns without a message.
		string nick = m_input.label.text;
		if(nick.Equals("친절한 유저의 닉네임을 입력하세요."))
			return;
		
		// An empty nickname shows message 29 under title 200, and nothing is sent.
		if(string.IsNullOrEmpty(nick))
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, 
			                                                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), 
			                                                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(29), null);
			return;
		}
		
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_KIND_PLAYER(nick);
	}
	
	public void OnClickCancel(GameObject go)
	{
		// The OK callback pops this window by its type. Cancel passes null, so the window stays
		// open.
		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, 
		                                                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), 
		                                                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(30),
		                                                        
		                                                        delegate(GameObject sender){
																	KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(this.GetType());																												
																	},
		                                                        
																null
		                                                        );
	}
	
	private void OnInputSubmit()
	{
		// Returns on empty input. Otherwise it writes the filtered string back into the input.
		string nick = m_input.value;
		if(string.IsNullOrEmpty(nick))
			return;
		
		string filtered = KUtil.GetValidationString(nick);
		
		m_input.value = filtered;
	}
	
	private void OnInputChange()
	{
		string nick = m_input.value;
		if(string.IsNullOrEmpty(nick))
			return;
		
		string filtered = KUtil.GetValidationString(nick);
		
		m_input.value = filtered;
	}
	
	private IEnumerator CoWaiting()
	{
		// The wait is in scaled time, one second after Init.
		yield return new WaitForSeconds(1);
		GameObject go = KUtil.FindGameObjectByName(gameObject, "btn_0", true);
		UIEventListener.Get(go).onClick = OnClickOK;
		go = KUtil.FindGameObjectByName(gameObject, "btn_1", true);
		UIEventListener.Get(go).onClick = OnClickCancel;
	}
}
