using UnityEngine;

/// <summary>
/// Turns the skybox of the camera it sits on, speed degrees per second.
/// </summary>
public class KSkybox : MonoBehaviour
{
	public float speed;

	float m_rotation;
	Skybox m_skybox;

	void Update()
	{
		if (null == m_skybox)
			m_skybox = GetComponent<Skybox>();

		if (null == m_skybox || null == m_skybox.material)
			return;

		m_rotation = (m_rotation + speed * Time.deltaTime) % 360f;
		m_skybox.material.SetFloat("_Rotation", m_rotation);
	}
}
