using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads effect prefabs by resource path, places them on an owner's node or at a world position,
/// and removes them when their time is up.
/// </summary>
public class KVisualFxManager : KMonoSingletonGeneratable<KVisualFxManager>
{
	// A duration of 0 means "play once": the effect lives this long (divided by its speed).
	const float DEFAULT_LIFE_TIME = 2f;

	class KVisualFx
	{
		public GameObject	m_go;
		public float		m_lifeTime;		// < 0 : until removed by its owner or Clear
	}

	List<KVisualFx> m_visualFxs = new List<KVisualFx>();

	public void Init()
	{
		Clear();
	}

	public void Update()
	{
		for (int i = m_visualFxs.Count - 1; i >= 0; --i)
		{
			KVisualFx fx = m_visualFxs[i];

			// Effects destroyed elsewhere (with their owner, or by the owner's own list) are
			// forgotten.
			if (null == fx.m_go)
			{
				m_visualFxs.RemoveAt(i);
				continue;
			}

			if (fx.m_lifeTime < 0f)
				continue;

			fx.m_lifeTime -= Time.deltaTime;
			if (fx.m_lifeTime <= 0f)
			{
				m_visualFxs.RemoveAt(i);
				Object.Destroy(fx.m_go);
			}
		}
	}

	/// <summary>
	/// Destroys every effect still alive.
	/// </summary>
	public void Clear()
	{
		for (int i = 0; i < m_visualFxs.Count; ++i)
		{
			if (null != m_visualFxs[i].m_go)
				Object.Destroy(m_visualFxs[i].m_go);
		}
		m_visualFxs.Clear();
	}

	/// <summary>
	/// An empty node name takes offset as a world position. A node found under owner is followed
	/// when attach is set (offset is then local), otherwise the effect starts at the node plus
	/// offset. A node name that is not found places it at the owner plus offset. duration: &gt; 0
	/// seconds, 0 plays once, &lt; 0 stays until removed. Returns null when the effect has no
	/// resource.
	/// </summary>
	public GameObject CreateVisualFx(GameObject owner, string path, string attachNodeName, Vector3 offset, float scale = 1f, float speed = 1f, float duration = 0f, bool attach = false)
	{
		GameObject go = Load(path);
		if (null == go)
			return null;

		Place(go, owner, attachNodeName, offset, attach);
		go.transform.localScale = go.transform.localScale * scale;

		Register(go, duration, speed);
		return go;
	}

	/// <summary>
	/// Same placement as CreateVisualFx, turned by rotation (Euler angles, local when attached).
	/// </summary>
	public GameObject CreateVisualFxNew(GameObject owner, string path, string attachNodeName, Vector3 offset, Vector3 rotation, bool attach, float duration, float scale)
	{
		GameObject go = Load(path);
		if (null == go)
			return null;

		Place(go, owner, attachNodeName, offset, attach);
		if (go.transform.parent != null)
			go.transform.localRotation = Quaternion.Euler(rotation);
		else
			go.transform.rotation = Quaternion.Euler(rotation);
		go.transform.localScale = go.transform.localScale * scale;

		Register(go, duration, 1f);
		return go;
	}

	private GameObject Load(string path)
	{
		if (string.IsNullOrEmpty(path))
			return null;

		return KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(path);
	}

	private void Place(GameObject go, GameObject owner, string attachNodeName, Vector3 offset, bool attach)
	{
		if (null == owner || string.IsNullOrEmpty(attachNodeName))
		{
			go.transform.position = offset;
			return;
		}

		GameObject node = KUtil.FindGameObjectByName(owner, attachNodeName, true);
		if (null == node)
		{
			go.transform.position = owner.transform.position + offset;
			return;
		}

		if (attach)
		{
			go.transform.parent = node.transform;
			go.transform.localPosition = offset;
			go.transform.localRotation = Quaternion.identity;
		}
		else
		{
			go.transform.position = node.transform.position + offset;
		}
	}

	private void Register(GameObject go, float duration, float speed)
	{
		KVisualFx fx = new KVisualFx();
		fx.m_go = go;

		if (duration > 0f)
			fx.m_lifeTime = duration;
		else if (duration < 0f)
			fx.m_lifeTime = -1f;
		else
			fx.m_lifeTime = DEFAULT_LIFE_TIME / (speed > 0f ? speed : 1f);

		m_visualFxs.Add(fx);
	}
}
