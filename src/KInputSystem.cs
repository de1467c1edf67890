using UnityEngine;

/// <summary>
/// Turns the touch (or mouse) into the virtual stick the game managers read each frame: IsDown
/// while pressed, IsDrag once moved past a dead zone, Direction on the ground plane (screen up is
/// +z) and Offset as the drag length from 0 to 1.
/// </summary>
public class KInputSystem : KMonoSingletonGeneratable<KInputSystem>
{
	// Drag lengths are measured in pixels from the press point.
	const float DRAG_DEAD_ZONE = 10f;
	const float DRAG_MAX_LENGTH = 100f;

	bool		m_active;
	bool		m_isDown;
	bool		m_isDrag;
	float		m_offset;
	Vector3		m_direction = Vector3.forward;
	Vector3		m_downPosition;

	public bool IsDown { get { return m_isDown; } }
	public bool IsDrag { get { return m_isDrag; } }
	public float Offset { get { return m_offset; } }
	public Vector3 Direction { get { return m_direction; } }

	public void Init()
	{
		m_active = false;
		Release();
	}

	/// <summary>
	/// While inactive no input is read and the stick reads as released.
	/// </summary>
	public void SetActive(bool active)
	{
		m_active = active;
		if (false == active)
			Release();
	}

	public void Update()
	{
		if (false == m_active)
			return;

		if (Input.GetMouseButtonDown(0))
		{
			m_isDown = true;
			m_isDrag = false;
			m_offset = 0f;
			m_downPosition = Input.mousePosition;
		}
		else if (m_isDown && Input.GetMouseButton(0))
		{
			Vector3 delta = Input.mousePosition - m_downPosition;
			delta.z = 0f;
			float length = delta.magnitude;

			if (length > DRAG_DEAD_ZONE)
			{
				m_isDrag = true;
				m_direction = new Vector3(delta.x, 0f, delta.y).normalized;
			}

			m_offset = Mathf.Clamp01(length / DRAG_MAX_LENGTH);
		}
		else if (m_isDown)
		{
			Release();
		}
	}

	private void Release()
	{
		m_isDown = false;
		m_isDrag = false;
		m_offset = 0f;
	}
}
