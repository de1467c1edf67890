/*
 * A rendering camera pair is set up, and a follow behaviour eases the main camera toward a
 * fixed-angle view of a target. KCameraManager.Init builds the world camera with a KCamera
 * component that starts disabled, plus a child camera for the UI_EX layer. InitGame or
 * SetCameraState later gives the follower its target and distance. From then on, KCamera.Update
 * moves and turns the camera every frame.
 */
using System;
using UnityEngine;

public class KCamera : MonoBehaviour
{
	public Transform m_target;
	public float m_speed = 3.0f;

	public float m_height = 0.5f;
	public float m_angle = 35.0f;
	public float m_dist = 25.0f;

	GameObject m_goTarget;
	Transform m_targetTM;
	Transform m_tm;
	Vector3 m_pos;

	void Awake()
	{
		// Awake overwrites these inspector values, so any values set in the editor are ignored.
		m_height = 0.5f;
		m_dist = 25.0f;
		m_angle = 35.0f;
		m_speed = 5.0f;

		m_tm = gameObject.transform;
	}

	void Update()
	{
		if (null == m_target)
			return;

		// A helper object, created on first use, serves as a pivot. Its rotation is used to derive
		// the desired camera position.
		if (null == m_goTarget)
		{
			m_goTarget = new GameObject("camera target");
			m_targetTM = m_goTarget.transform;
		}

		m_targetTM.position = new Vector3(m_target.position.x, m_target.position.y + m_height, m_target.position.z);


		// The yaw is fixed at 135 degrees and the pitch comes from m_angle, so the view direction
		// never changes with the target's heading.
		Vector3 angle = new Vector3(-m_angle, 135.0f, 0);
		Quaternion rotation = Quaternion.Euler(angle);
		m_targetTM.rotation = rotation;

		m_pos = m_targetTM.position + (m_targetTM.forward * m_dist);

		Vector3 dir = m_targetTM.position - m_pos;
		dir.Normalize();

		// The lerp factor depends on the frame time. With speed 5 and a 0.02-second frame, the
		// camera covers about a tenth of the remaining gap each frame.
		m_tm.position = Vector3.Lerp(m_tm.position, m_pos, m_speed * Time.deltaTime);
		m_tm.rotation = Quaternion.Lerp(m_tm.rotation, Quaternion.LookRotation(dir), m_speed * Time.deltaTime);
	}
}


public class KCameraManager : KMonoSingletonGeneratable<KCameraManager>
{
	GameObject m_goCamera;
	Camera m_camera;
	Camera m_camera2nd;
	KCamera m_gameCamera;
	eCAMERA_STATE m_state;

	public Camera GCam { get { return m_camera; } }

	public bool Init()
	{
		m_goCamera = new GameObject("camera");
		KUtil.AttachNodeIdentity(gameObject, m_goCamera);

		m_camera = m_goCamera.AddComponent<Camera>();
		m_camera.tag = "MainCamera";
		m_camera.clearFlags = CameraClearFlags.SolidColor;
		// The mask is cleared first, then exactly the five named world layers are added.
		m_camera.cullingMask = 0;
		m_camera.cullingMask |= 1 << LayerMask.NameToLayer("Default");
		m_camera.cullingMask |= 1 << LayerMask.NameToLayer("BG");
		m_camera.cullingMask |= 1 << LayerMask.NameToLayer("UNIT");
		m_camera.cullingMask |= 1 << LayerMask.NameToLayer("IGNORE");
		m_camera.cullingMask |= 1 << LayerMask.NameToLayer("WALL");

		m_camera.backgroundColor = Color.black;
		m_camera.fieldOfView = 30.0f;
		m_camera.depth = 1.0f;

		Transform tm = m_camera.transform;
		Vector3 pos = new Vector3(25, 40, -25);
		tm.position = pos;
		// This is a starting pose looking toward the origin, used until KCamera is enabled with a
		// target.
		tm.rotation = Quaternion.LookRotation(-pos.normalized);

		m_gameCamera = m_goCamera.AddComponent<KCamera>();
		m_gameCamera.enabled = false;

		Create2ndCamera();
		return true;
	}

	void Create2ndCamera()
	{
		GameObject go = new GameObject("camera 2nd");
		m_camera2nd = go.AddComponent<Camera>();
		// Clearing only depth at a higher depth value draws the UI_EX layer on top of the main
		// camera's image.
		m_camera2nd.clearFlags = CameraClearFlags.Depth;
		m_camera2nd.cullingMask = 1 << LayerMask.NameToLayer("UI_EX");
		m_camera2nd.fieldOfView = 30.0f;
		m_camera2nd.depth = 2.0f;

		KUtil.AttachNodeIdentity(m_goCamera, go);
	}

	public void Tick()
	{
	}

	public void InitGame()
	{
		if (null != KMonoSingletonGeneratable<KActorManager>.Instance.Chamion)
		{
			m_gameCamera.m_target = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.gameObject.transform;
			m_gameCamera.enabled = true;
		}

		// From the game onward, the main camera clears only depth.
		m_camera.clearFlags = CameraClearFlags.Depth;

		KMonoSingletonGeneratable<KGUI>.Instance.SetActiveBG(true);
	}

	public void SetCameraState(eCAMERA_STATE state)
	{
		m_state = state;

		switch (m_state)
		{
			case eCAMERA_STATE.LOBBY_READY:
				m_gameCamera.m_angle = 20.0f;
				m_gameCamera.m_dist = 20.0f;
				break;
			case eCAMERA_STATE.LOBBY:
				m_gameCamera.m_angle = 20.0f;
				m_gameCamera.m_dist = 20.0f;
				break;
			case eCAMERA_STATE.GAME:
				m_gameCamera.m_angle = 35.0f;
				m_gameCamera.m_dist = 40.0f;
				// Only the GAME state sets a target. The lobby states change only angle and
				// distance.
				m_gameCamera.m_target = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.TM;
				break;
		}
	}

	public void SetCameraTarget(Transform target) { m_gameCamera.m_target = target; }
	public void SetDistance(float distance) { m_gameCamera.m_dist = distance; }

	public void SetActiveCamera(bool active)
	{
		m_camera.enabled = active;
		m_camera2nd.enabled = active;
	}
}
