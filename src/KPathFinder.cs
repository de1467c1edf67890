using UnityEngine;

/// <summary>
/// Moves its unit over the ground toward a point or a followed transform, turning it to face the
/// way it goes. The owner calls Tick once per frame while moving.
/// </summary>
public class KPathFinder : MonoBehaviour
{
	// Within this distance of the end, the slow-down (when active) scales speed by distance.
	const float SLOW_DOWN_DISTANCE = 1f;

	Transform	m_tm;
	Transform	m_target;
	Vector3		m_destination;
	bool		m_isMoving;
	float		m_speed = 1f;
	float		m_repathRate = 0.5f;
	float		m_repathTime;
	bool		m_slowDown;

	public void Init()
	{
		m_tm = transform;
		m_target = null;
		m_destination = m_tm.position;
		m_isMoving = false;
		m_repathTime = 0f;
	}

	public void SetSpeed(float speed)
	{
		m_speed = speed;
	}

	/// <summary>
	/// How often a followed transform's position is read again, in seconds.
	/// </summary>
	public void SetRepathRate(float rate)
	{
		m_repathRate = rate;
	}

	public void SetActiveSlowDownDistance(bool active)
	{
		m_slowDown = active;
	}

	public void SetMove(Vector3 pos)
	{
		m_target = null;
		m_destination = pos;
		m_isMoving = true;
	}

	/// <summary>
	/// One direct step along dir at speed for this frame; it does not change the destination.
	/// </summary>
	public void SetMove(Vector3 dir, float speed)
	{
		if (null == m_tm)
			m_tm = transform;

		dir.y = 0f;
		if (dir.sqrMagnitude <= 0f)
			return;

		dir.Normalize();
		m_tm.position = m_tm.position + dir * speed * KTime.deltaTime;
		m_tm.rotation = Quaternion.LookRotation(dir);
	}

	public void SetMoveTarget(Transform target)
	{
		m_target = target;
		m_isMoving = null != target;
		m_repathTime = 0f;
		if (null != target)
			m_destination = target.position;
	}

	public void Stop()
	{
		m_target = null;
		m_isMoving = false;
		if (null != m_tm)
			m_destination = m_tm.position;
	}

	/// <summary>
	/// Ground distance to the destination is at most distance (true also when not moving).
	/// </summary>
	public bool IsReachedByDistance(float distance)
	{
		if (null == m_tm)
			m_tm = transform;

		if (false == m_isMoving)
			return true;

		Vector3 delta = m_destination - m_tm.position;
		delta.y = 0f;
		return delta.sqrMagnitude <= distance * distance;
	}

	public void Tick()
	{
		if (false == m_isMoving)
			return;

		if (null == m_tm)
			m_tm = transform;

		if (null != m_target)
		{
			m_repathTime -= KTime.deltaTime;
			if (m_repathTime <= 0f)
			{
				m_repathTime = m_repathRate;
				m_destination = m_target.position;
			}
		}

		Vector3 delta = m_destination - m_tm.position;
		delta.y = 0f;
		float distance = delta.magnitude;
		if (distance <= 0.0001f)
			return;

		float speed = m_speed;
		if (m_slowDown && distance < SLOW_DOWN_DISTANCE)
			speed *= distance / SLOW_DOWN_DISTANCE;

		float step = speed * KTime.deltaTime;
		Vector3 dir = delta / distance;

		Vector3 pos = m_tm.position;
		if (step >= distance)
		{
			pos.x = m_destination.x;
			pos.z = m_destination.z;
		}
		else
		{
			pos += dir * step;
		}

		m_tm.position = pos;
		m_tm.rotation = Quaternion.LookRotation(dir);
	}
}
