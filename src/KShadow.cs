using UnityEngine;

/// <summary>
/// Blob shadow under a unit or drop. While updating it follows its parent over the ground,
/// keeping the height it was placed at.
/// </summary>
public class KShadow : MonoBehaviour
{
	bool	m_update = true;
	float	m_groundY;
	bool	m_hasGround;

	public void SetUpdate(bool update)
	{
		m_update = update;
	}

	void LateUpdate()
	{
		if (false == m_update)
			return;

		Transform parent = transform.parent;
		if (null == parent)
			return;

		if (false == m_hasGround)
		{
			m_groundY = transform.position.y;
			m_hasGround = true;
		}

		Vector3 pos = parent.position;
		pos.y = m_groundY;
		transform.position = pos;
	}
}
