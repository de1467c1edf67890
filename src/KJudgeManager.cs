/*
 * Owns every judge by a unique ID counting from 1 and ticks them each frame. Deletion is deferred:
 * RemoveJudge only queues an ID, and the queue is drained at the start of the next Tick. This lets
 * judges request removal while the dictionary is being enumerated.
 */
using UnityEngine;
using System.Collections.Generic;

public class KJudgeManager : KMonoSingletonGeneratable<KJudgeManager>
{
	GameObject m_goRootJudge;
	Dictionary<int, KJudge> m_judges = new Dictionary<int, KJudge> ();
	List<int> m_removeIDs = new List<int> ();

	int m_unique = 1;

	public bool Init ()
	{
		// The dictionary should be empty here, for example after Clear, because AddJudge's
		// Dictionary.Add throws on a reused key.
		m_unique = 1;
		return true;
	}

	public void Clear ()
	{
		Dictionary<int, KJudge>.Enumerator it = m_judges.GetEnumerator ();
		while (it.MoveNext ()) {
			KJudge judge = it.Current.Value;
			if (null == judge || null == judge.gameObject)
				continue;

			Object.Destroy (judge.gameObject);
		}

		m_judges.Clear ();
		m_removeIDs.Clear ();
	}

	public void Tick ()
	{
		int iSize = m_removeIDs.Count;
		if (iSize > 0) {
			int i;
			int removeID = 0;
			for (i = 0; i < iSize; i++) {
				removeID = m_removeIDs [i];
				// IDs that were already deleted or queued twice are skipped by DeleteJudge's key
				// check.
				DeleteJudge (removeID);
			}
			m_removeIDs.Clear ();
		}

		Dictionary<int, KJudge>.Enumerator it = m_judges.GetEnumerator ();
		while (it.MoveNext ()) {
			var judge = it.Current.Value;
			if (null == judge)
				continue;

			judge.Tick ();
		}
	}

	public KJudgeCircle CreateJudgeCircle (Vector3 pos, float radius, float lifeTime = -1f)
	{
		var go = new GameObject ();
		go.transform.position = pos;

		var judge = go.AddComponent<KJudgeCircle> ();
		judge.Init ();

		judge.SetData (radius);
		// The default of -1 makes the judge live until it is removed explicitly.
		judge.LifeTime = lifeTime;

		this.AddJudge (judge);

		go.name = "judge normal : ID = " + judge.ID;

		return judge;
	}

	public void RemoveJudge (int ID)
	{
		m_removeIDs.Add (ID);
	}

	void DeleteJudge (int ID)
	{
		if (m_judges.ContainsKey (ID)) {
			KJudge judge = m_judges [ID];
			m_judges.Remove (ID);

			if (null != judge) {
				NGUITools.Destroy (judge.gameObject);
			}
		}
	}

	void AddJudge (KJudge judge)
	{
		if (null == m_goRootJudge)
			m_goRootJudge = new GameObject ("root_judge");

		KUtil.AttachNode (m_goRootJudge, judge.gameObject);

		m_judges.Add (m_unique, judge);
		// The ID is set only here, after Init, so CreateJudgeCircle names the object afterwards.
		judge.ID = m_unique;
		m_unique++;
	}
}
