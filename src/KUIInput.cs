using UnityEngine;

/// <summary>
/// UIInput that reports its selection changes through DoSelect (true when the field gets focus,
/// false when it loses it).
/// </summary>
public class KUIInput : UIInput
{
	public System.Action<bool> DoSelect;

	bool m_wasSelected;

	void LateUpdate()
	{
		bool selected = isSelected;
		if (selected == m_wasSelected)
			return;

		m_wasSelected = selected;

		if (null != DoSelect)
			DoSelect(selected);
	}
}
