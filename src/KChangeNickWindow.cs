/*
 * Collects a new nickname. OK checks the label text and sends a change request, Cancel pops the
 * window, and submitting the input replaces its value with KUtil.GetValidationString's result.
 */
using System;
using UnityEngine;

public class KChangeNickWindow : KWindow
{
	private UIInput 	m_input;
	
	public KChangeNickWindow() : base()
	{
	}
	
	public override bool Init ()
	{
		base.Init ();
		
		m_input = KUtil.FindComponentByName<UIInput>( gameObject, "input" );
		EventDelegate.Add(m_input.onSubmit, OnInputSubmit);
		GameObject go = KUtil.FindGameObjectByName( gameObject, "btn_ok", true );
		UIEventListener.Get(go).onClick = OnClickOK;
		go = KUtil.FindGameObjectByName( gameObject, "btn_cancel", true );
		UIEventListener.Get(go).onClick = OnClickCancel;
		return true;
	}

	#region event
	
	public void OnClickCancel(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(this);
	}
	
	public void OnClickOK(GameObject go)
	{
		// Reads the label's text rather than m_input.value. Nothing is sent while it equals UI
		// text 6.
		string	src = m_input.label.text;
		
		if( src.Equals(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(6)) )
			return ;
		
		// A name found by IsSlangID shows an OK message box and stops before any request is sent.
		if( KMonoSingletonGeneratable<KDataManager>.Instance.IsSlangID(src) == true )
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
			                                                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
			                                                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(1));
			return ;
		}
		
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CHANGE_NICK(src);
	}
	
	private void OnInputSubmit()
	{
		string	text = m_input.value;
		
		// Empty input is left as is. Otherwise the value is replaced by its validated form.
		if( string.IsNullOrEmpty(text) == true )
			return;
		
		string inputValideteString = KUtil.GetValidationString(text);
		
		m_input.value = inputValideteString;
	}
	
	private void OnInputChange()
	{
		string	text = m_input.value;
		
		if( string.IsNullOrEmpty(text) == true )
			return;
		
		string	inputValideteString = KUtil.GetValidationString(text);
		
		m_input.value = inputValideteString;
	}
	
	#endregion
}
