/*
 * Focus step that raises the fence with focus and finds its target under m_parent, narrowed by
 * m_parent2 when that is set. The target is handed to the GUI with AttachFocus, and a click on it
 * calls NextStep. A localized dialog cell can be attached at (m_x, m_y). OnExit reattaches the
 * target to its recorded parent, restores the UI layer, removes the click handler and lowers the
 * fence.
 */
using UnityEngine;

public class KTutorialFocus : KTutorialData
{
	private GameObject m_goParent;
	private GameObject m_goFocus;

	private GameObject m_goCell;

	public string m_parent;
	public string m_parent2;
	public string m_name;
	public string m_cellName;
	public int m_dialogIdx;
	public float m_x;
	public float m_y;

	public KTutorialFocus()
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		KMonoSingletonGeneratable<KGUI>.Instance.SetActiveFence(true, true);

		GameObject goParent = KUtil.FindGameObjectByName(KMonoSingletonGeneratable<KGUI>.Instance.RootGameObject, m_parent);
		GameObject goParent2 = goParent;

		if(string.IsNullOrEmpty(m_parent2) == false)
			goParent2 = KUtil.FindGameObjectByName(goParent, m_parent2);

		m_goFocus = KUtil.FindGameObjectByName(goParent2, m_name, false);

		if (null != m_goFocus)
		{
			// The original parent is recorded before AttachFocus, so OnExit can put the target
			// back.
			m_goParent = m_goFocus.transform.parent.gameObject;

			KMonoSingletonGeneratable<KGUI>.Instance.AttachFocus(m_goFocus);
			// Added with += and removed with -= in OnExit, so the target's other click handlers
			// stay in place.
			UIEventListener.Get(m_goFocus).onClick += OnClickFocus;

			if (string.IsNullOrEmpty(m_cellName) == false)
			{
				string path = KString.Format("gui/{0}", m_cellName);
				m_goCell = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource(path);

				UILabel lbDialog = m_goCell.GetComponentInChildren<UILabel>();
				lbDialog.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetTutorialText(m_dialogIdx);

				KUtil.AttachNodeIdentity(m_goFocus, m_goCell);

				m_goCell.transform.localPosition = new Vector3(m_x, m_y, 0);
			}
		}
		else
		{
			// With no target, nothing could be clicked, so the fence is lowered at once and the
			// step is flagged.
			m_isError = true;
			KMonoSingletonGeneratable<KGUI>.Instance.SetActiveFence(false, true);
		}

		OnSkip();
	}

	public override void OnExit()
	{
		if (null == m_goFocus)
		{
			m_isError = true;

			KMonoSingletonGeneratable<KGUI>.Instance.SetActiveFence(false, true);
			return;
		}

		KUtil.AttachNode(m_goParent, m_goFocus);

		KUtil.SetLayer(m_goFocus, LayerMask.NameToLayer("UI"), true);

		m_goFocus.SetActive(false);
		m_goFocus.SetActive(true);

		NGUITools.Destroy(m_goCell);

		UIEventListener.Get(m_goFocus).onClick -= OnClickFocus;
		KMonoSingletonGeneratable<KGUI>.Instance.SetActiveFence(false, true);
	}

	public void OnClickFocus(GameObject go)
	{
		KMonoSingletonGeneratable<KTutorialManager>.Instance.NextStep();
	}
}
