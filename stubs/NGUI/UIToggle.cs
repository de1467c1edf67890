// Small working replacement for NGUI's UIToggle: a checkbox or (with a group) a tab; value changes after Start run onChange, Set(v, false) does not.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>
	/// The toggle whose onChange list is running.
	/// </summary>
	public static UIToggle current;

	// Enabled toggles, for the groups.
	static List<UIToggle> ms_list = new List<UIToggle>();

	/// <summary>
	/// Toggles sharing a non-zero group are exclusive: switching one on switches the others off.
	/// </summary>
	public int group;

	/// <summary>
	/// With a group: whether the last one on may be switched off.
	/// </summary>
	public bool optionCanBeNone;

	/// <summary>
	/// The state the toggle starts with.
	/// </summary>
	public bool startsActive;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[System.NonSerialized] bool m_isActive = true;
	[System.NonSerialized] bool m_started;

	/// <summary>
	/// Before Start this is startsActive; after it, setting a new value runs onChange. A grouped
	/// toggle cannot be switched off this way unless optionCanBeNone.
	/// </summary>
	public bool value
	{
		get { return m_started ? m_isActive : startsActive; }
		set
		{
			if (!m_started)
				startsActive = value;
			else if (group == 0 || value || optionCanBeNone)
				Set(value, true);
		}
	}

	[System.Obsolete("Use 'value' instead")]
	public bool isChecked
	{
		get { return value; }
		set { this.value = value; }
	}

	void OnEnable()
	{
		ms_list.Add(this);
	}

	void OnDisable()
	{
		ms_list.Remove(this);
	}

	/// <summary>
	/// Takes the starting state, running onChange with it.
	/// </summary>
	public void Start()
	{
		if (m_started)
			return;
		m_isActive = !startsActive;
		m_started = true;
		Set(startsActive, true);
	}

	/// <summary>
	/// A click switches the toggle (a grouped one only on, unless optionCanBeNone).
	/// </summary>
	void OnClick()
	{
		if (enabled && UICamera.currentTouchID != -2)
			value = !value;
	}

	public void Set(bool state)
	{
		Set(state, true);
	}

	/// <summary>
	/// Before Start only startsActive is set. Afterwards: switching on turns the rest of the group
	/// off first; onChange runs when notify is true and no other toggle's onChange is running.
	/// </summary>
	public void Set(bool state, bool notify)
	{
		if (!m_started)
		{
			m_isActive = state;
			startsActive = state;
			return;
		}
		if (m_isActive == state)
			return;

		if (group != 0 && state)
		{
			for (int i = 0; i < ms_list.Count; )
			{
				UIToggle tog = ms_list[i];
				if (tog != this && tog.group == group)
					tog.Set(false, notify);
				if (i < ms_list.Count && ms_list[i] != tog)
					continue;
				++i;
			}
		}

		m_isActive = state;

		if (notify && current == null)
		{
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}
