// Small working replacement for NGUI's UIInput: keeps the typed value and shows it on its label (the label's own text is the default shown while empty); Enter on the selected input, or Submit, runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	/// <summary>
	/// The input whose onSubmit list is running.
	/// </summary>
	public static UIInput current;

	/// <summary>
	/// The input being typed in.
	/// </summary>
	public static UIInput selection;

	/// <summary>
	/// The label showing the value; when not set, the first label below the input.
	/// </summary>
	public UILabel label;

	/// <summary>
	/// Longest value kept (0: no limit).
	/// </summary>
	public int characterLimit;

	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	string m_value = "";
	[System.NonSerialized] bool m_init;
	string m_defaultText;

	void Awake()
	{
		Init();
	}

	/// <summary>
	/// Takes the label and its text as the default text, once.
	/// </summary>
	void Init()
	{
		if (m_init)
			return;
		m_init = true;
		if (label == null)
			label = GetComponentInChildren<UILabel>();
		if (m_defaultText == null)
			m_defaultText = label != null ? label.text : "";
	}

	/// <summary>
	/// What the label shows while the value is empty.
	/// </summary>
	public string defaultText
	{
		get
		{
			Init();
			return m_defaultText;
		}
		set
		{
			Init();
			m_defaultText = value ?? "";
			UpdateLabel();
		}
	}

	/// <summary>
	/// The typed text, cut to characterLimit. The label shows it, or defaultText when empty.
	/// </summary>
	public string value
	{
		get
		{
			Init();
			return m_value;
		}
		set
		{
			Init();
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit)
				v = v.Substring(0, characterLimit);
			m_value = v;
			UpdateLabel();
		}
	}

	[System.Obsolete("Use UIInput.value instead")]
	public string text
	{
		get { return value; }
		set { this.value = value; }
	}

	/// <summary>
	/// Whether this input is UICamera.selectedObject (being typed in).
	/// </summary>
	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (!value)
			{
				if (isSelected)
					UICamera.selectedObject = null;
			}
			else
			{
				UICamera.selectedObject = gameObject;
			}
		}
	}

	[System.Obsolete("Use UIInput.isSelected instead")]
	public bool selected
	{
		get { return isSelected; }
		set { isSelected = value; }
	}

	/// <summary>
	/// The OnSelect message from UICamera when the input becomes (or stops being) the selected object.
	/// </summary>
	protected virtual void OnSelect(bool isSelected)
	{
		Init();
		if (isSelected)
			selection = this;
		else if (selection == this)
			selection = null;
	}

	/// <summary>
	/// Enter (Return or the keypad's) submits the input being typed in.
	/// </summary>
	void Update()
	{
		if (isSelected && (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)))
			Submit();
	}

	/// <summary>
	/// What pressing Enter does: runs onSubmit with this input as current.
	/// </summary>
	public void Submit()
	{
		if (current != null)
			return;
		current = this;
		EventDelegate.Execute(onSubmit);
		current = null;
	}

	void UpdateLabel()
	{
		if (label != null)
			label.text = string.IsNullOrEmpty(m_value) ? m_defaultText : m_value;
	}
}
