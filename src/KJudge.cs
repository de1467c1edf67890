/*
 * Base for short-lived hit areas. Each judge counts down its LifeTime per Tick and asks
 * KJudgeManager to remove it on expiry. It also keeps a list of IDs it has already applied to, so
 * each target is hit once.
 */
using UnityEngine;
using System.Collections.Generic;

public class KJudge : MonoBehaviour
{
	protected int m_ID;
	public int ID {
		set { m_ID = value; }
		get { return m_ID; }
	}

	protected int m_masterID;
	public int MasterID {
		set { m_masterID = value; }
	}

	protected eTEAM_TYPE m_team;
	public eTEAM_TYPE Team {
		set { m_team = value; }
	}

	protected Transform m_tm;

	/// <summary>
	/// A negative lifetime never expires; with the default of 0, the first Tick removes the judge.
	/// </summary>
	protected float m_lifeTime = 0;
	public float LifeTime {
		get { return m_lifeTime; }
		set { m_lifeTime = value; }
	}

	protected bool m_isSkill = false;
	public bool IsSkill {
		get { return m_isSkill; }
		set { m_isSkill = value; }
	}

	protected float m_damage = 0.0f;
	public float Damage {
		get { return m_damage; }
		set { m_damage = value; }
	}

	protected string m_actionPath;
	public string ActionPath {
		get{ return m_actionPath; }
		set { m_actionPath = value; }
	}

	protected float m_missilBounce;
	public float MissileBounce {
		set { m_missilBounce = value; }
	}

	protected List<int> m_applyIDs = new List<int> ();

	public virtual bool Init ()
	{
		return true;
	}

	public virtual void Tick ()
	{
		if (m_lifeTime < 0)
			return;
	
		m_lifeTime -= Time.deltaTime;
		// Removal is only queued; KJudgeManager deletes the object at the start of its next Tick.
		// Example: 0.5 s at 0.02 s per frame lasts 25 ticks.
		if (m_lifeTime <= 0)
			KMonoSingletonGeneratable<KJudgeManager>.Instance.RemoveJudge (this.m_ID);
	}

	public bool IsApplyID (int ID)
	{
		for (int i = 0; i < m_applyIDs.Count; i++) {
			int tID = m_applyIDs [i];
			if (tID == ID)
				return true;
		}

		return false;
	}

	public void AddApplyID (int ID)
	{
		m_applyIDs.Add (ID);
	}

	public void Remove ()
	{
		KMonoSingletonGeneratable<KJudgeManager>.Instance.RemoveJudge (this.m_ID);
	}
}
