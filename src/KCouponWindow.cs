/*
 * Sends the text typed in the coupon input to the server when the OK button is clicked. The OK
 * handler is attached only after a one-second coroutine delay, so clicks during that first second
 * do nothing. Text equal to a fixed placeholder string is not sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KCouponWindow : KWindow
{
	private UIInput m_input;

	public KCouponWindow()
		: base()
	{ }

	#region Public Method
	public override bool Init()
	{
		base.Init();
		
		m_input = KUtil.FindComponentByName<UIInput>(gameObject, "input");

		m_input.label.maxLineCount = 1;

		StartCoroutine(CoWaiting());

		return true;
	}

	#endregion

	#region Event Handler
	public void OnClickOK(GameObject go)
	{
		// Reads the label's shown text rather than the input value, which is why the placeholder
		// text has to be filtered out.
		string coupon = m_input.label.text;

		if (coupon.Equals("쿠폰코드를 입력해 주세요."))
			return;

		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_COUPON(coupon);
	}

	private IEnumerator CoWaiting()
	{
		yield return new WaitForSeconds(1.0f);

		GameObject go = KUtil.FindGameObjectByName(gameObject, "btn_0", true);
		UIEventListener.Get(go).onClick = OnClickOK;
	}
	#endregion
}
