// Small working replacement for NGUI's UIButton: runs its onClick list when clicked while enabled; isEnabled switches the collider (or the button) off.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	/// <summary>
	/// The button whose onClick list is running.
	/// </summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// False when the button or its collider is disabled. Setting it switches the collider, or the
	/// button itself when it has none; a disabled button gets no clicks (UICamera.SendClick).
	/// </summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled)
				return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null)
				col.enabled = value;
			else
				enabled = value;
		}
	}

	protected override void OnEnable()
	{
	}

	/// <summary>
	/// The OnClick message: skipped while another button's list runs and for the right and middle
	/// mouse buttons (touch ids -2, -3).
	/// </summary>
	protected virtual void OnClick()
	{
		if (current == null && isEnabled && UICamera.currentTouchID != -2 && UICamera.currentTouchID != -3)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}
}
