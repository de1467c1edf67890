/*
 * Description step that raises the fence without focus and looks up the target by name under
 * m_parent. When m_cellName is set, a localized dialog cell is attached to the target at (m_x,
 * m_y). Unlike the focus step, it neither hands the target to the GUI nor waits for a click on it.
 * OnExit restores the UI layer, destroys the cell and lowers the fence.
 */
using UnityEngine;

public class KTutorialDesc : KTutorialData
{
	private GameObject m_goParent;
	private GameObject m_goFocus;

	private GameObject m_goCell;

	public string m_parent;
	public string m_name;
	public string m_cellName;
	public int m_dialogIdx;
	public float m_x;
	public float m_y;

	public KTutorialDesc()
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		KMonoSingletonGeneratable<KGUI>.Instance.SetActiveFence(true, false);

		GameObject goParent = KUtil.FindGameObjectByName(KMonoSingletonGeneratable<KGUI>.Instance.RootGameObject, m_parent);
		m_goFocus = KUtil.FindGameObjectByName(goParent, m_name, false);

		if (null != m_goFocus)
		{
			m_goParent = m_goFocus.transform.parent.gameObject;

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

		OnSkip();
	}

	public override void OnExit()
	{
		// As in the focus step, the target found in OnEnter may be missing.
		if (null != m_goFocus)
		{
			KUtil.SetLayer(m_goFocus, LayerMask.NameToLayer("UI"), true);

			// Deactivating and reactivating makes Unity run OnDisable and OnEnable on the target,
			// so its components refresh after the layer change.
			m_goFocus.SetActive(false);
			m_goFocus.SetActive(true);
		}
		else
		{
			m_isError = true;
		}

		if (m_goCell)
		{
			NGUITools.Destroy(m_goCell);
		}

		KMonoSingletonGeneratable<KGUI>.Instance.SetActiveFence(false, false);
	}
}
