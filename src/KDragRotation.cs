using UnityEngine;

/// <summary>
/// Sits on a touch area: dragging it sideways turns m_goTarget around its vertical axis (NGUI
/// sends OnDrag to the touched collider).
/// </summary>
public class KDragRotation : MonoBehaviour
{
	public GameObject m_goTarget;

	// Degrees per dragged pixel.
	const float ROTATE_SPEED = 0.5f;

	void OnDrag(Vector2 delta)
	{
		if (null == m_goTarget)
			return;

		Transform tm = m_goTarget.transform;
		tm.localRotation = Quaternion.Euler(0f, -delta.x * ROTATE_SPEED, 0f) * tm.localRotation;
	}
}
