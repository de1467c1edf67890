/*
 * A projectile actor that Tick advances once per frame. Unless targets are ignored, Tick first
 * drops the missile when its target is gone or can no longer be hit. It then runs the DoUpdate
 * routine that SetUpdate bound for the missile type, and then updates the tick-damage timer. The
 * upper-case methods each implement one movement-and-hit behaviour and share m_applyIDs so that
 * area hits land once per unit. Ending paths hand the missile to KActorManager.RemoveMissile,
 * often after spawning the destroy visual effect, and the write-only properties let the spawner
 * configure damage, speed and lifetime first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class KMissile : KActor 
{
	/// <summary>
	/// Bounce clears this flag so Tick stops running movement and hit routines while the bounce
	/// coroutine plays.
	/// </summary>
	protected bool				m_active;
	protected int				m_masterID;
	protected int               m_attackerLevel;
	protected float				m_speed;
	protected float				m_damage;
	protected float				m_criticalDamage;
	protected float				m_criticalChance;
	protected bool				m_critical;
	protected string			m_actionPath;
	protected float				m_duration;
	protected string			m_destoryVFxName;
	protected string			m_destroySound;
	protected Vector3			m_bounceDirection;
	/// <summary>
	/// Starts at 1; the chain routine decrements it per hit and removes the missile once it drops
	/// below 1.
	/// </summary>
	protected int				m_collisionCount;
	protected bool				m_ignoreTarget;
	/// <summary>
	/// IDs of units already damaged by the area routines, so each unit is hit at most once until
	/// UpdateTickDamage clears the list.
	/// </summary>
	protected List<int>			m_applyIDs;
	protected float				m_radius;
	protected eELEMENT			m_element;
	/// <summary>
	/// Guided missiles fly straight ahead for this long before homing; traps stay unarmed for this
	/// long.
	/// </summary>
	protected float				m_waitTime;
	protected bool				m_isTickDamage;
	
	public Action               DoUpdate;
	private List<int>           m_hitIDs;
	/// <summary>
	/// Accumulates frame time for the one-second tick-damage period.
	/// </summary>
	private float				m_tickTime;

	public KMissile() 
	{
		m_active = true;
		m_collisionCount = 1;
		m_applyIDs = new List<int>();
		// A no-op default, so Tick can call DoUpdate safely before SetUpdate binds a real routine.
		DoUpdate = Ktl.DoNothing;
		m_hitIDs = new List<int>();
	}

	public int			MasterID		{ set { m_masterID = value;			} }	
	public float     	Speed			{ set { m_speed = value; 			} }
	public float    	CriticalChance	{ set { m_criticalChance = value; 	} }
	public float		CriticalDamage	{ set { m_criticalDamage = value; 	} }
	public float		Damage			{ get { return m_damage; 			} set { m_damage = value; } }
	public int			AttackerLevel	{ set { m_attackerLevel = value;	} }
	public eELEMENT		Element			{ set { m_element = value;			} }
	public string		ActionPath		{ set { m_actionPath = value;		} }
	public float		Duration		{ set { m_duration = value;			} }
	public string		DestoryVFxName	{ set { m_destoryVFxName = value;	} }
	public string		DestroySound	{ set { m_destroySound = value;		} }
    public int			CollisionCount	{ set { m_collisionCount = value;	} }
	public bool			IgnoreTarget	{ set { m_ignoreTarget = value;		} }
	public float		Radius			{ set { m_radius = value;			} }
	public float		WaitTime		{ set { m_waitTime = value;			} }
	public bool			IsTickDamage	{ set { m_isTickDamage = value;		} }
	public bool			Critical		{ set { m_critical = value;			} }

	public override bool Init()
	{
		// TrailRenderer.Clear removes existing trail points, so a trail does not draw a streak
		// from an earlier position.
		foreach(TrailRenderer trailRenderer in gameObject.GetComponentsInChildren<TrailRenderer>())
		{
			trailRenderer.Clear();
		}
		return true;
	}
	
	public override void Tick ()
	{
		if(!m_active) 															return ;
		// When targets are ignored, the missile keeps flying with no target check.
		if(!m_ignoreTarget) 
		{
			if(null == m_targetActor || false == m_targetActor.IsPossibleHit())	
			{
				KMonoSingletonGeneratable<KActorManager>.Instance.RemoveMissile(this);
				return ;
			}
		}

		// Movement runs before the tick timer, so a list cleared this frame takes effect on the
		// next frame's hit tests.
		if(DoUpdate != null) 
		{
			DoUpdate();
		}
		UpdateTickDamage();
	}
	
	private void UpdateTickDamage()
	{
		if(false == m_isTickDamage)	return ;
		
		// With deltaTime 0.4, the timer reaches 1.2 on the third frame and drops to 0.2, which
		// keeps the remainder and holds the period at one second. Clearing the list lets units
		// still in range be hit again.
		m_tickTime += KTime.deltaTime;
		if(1.0f <= m_tickTime)
		{
			m_tickTime -= 1.0f;
			m_applyIDs.Clear();
		}	
	}
	
	public void Bounce(Vector3 attacker)
	{
		m_active = false;

		// Both points are flattened to y = 0 so the bounce direction stays horizontal.
		Vector3 position = this.transform.position;
		position.y = 0f;
		attacker.y = 0f;
		
		// Turns the away-from-attacker direction by a random angle of up to 70 degrees either way
		// about the Y axis.
		Quaternion rotation	= Quaternion.AngleAxis(UnityEngine.Random.Range(-70f, 70f), new Vector3(0, 1.0f, 0));
		m_bounceDirection	= rotation * (position - attacker).normalized;
		
		// The coroutine is started by name, so renaming CoBounce would silently stop the bounce.
		StartCoroutine("CoBounce");
	}	
	
	private IEnumerator CoBounce()
	{
		var tm = this.transform;
		// Faces opposite to the travel direction while the missile is pushed back.
		tm.rotation = Quaternion.LookRotation(-m_bounceDirection);
		
		// At 10 units per second for 0.1 seconds, the missile slides back about one unit before it
		// is destroyed.
		float nockbackTime = 0.1f;
		while(true)
		{
			nockbackTime -= KTime.deltaTime;
			if(nockbackTime <= 0f)			break;
		   
			tm.position += m_bounceDirection * 10.0f * KTime.deltaTime;
			yield return null;
		}
		
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, m_destoryVFxName, string.Empty, tm.position, 1.0f, 1.0f,0, true);
		KMonoSingletonGeneratable<KActorManager>.Instance.RemoveMissile(this);
	}
	
	public void DestoryMissile()
	{
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, m_destoryVFxName, string.Empty, gameObject.transform.position, 1.0f, 1.0f, 0.0f, true);
		KMonoSingletonGeneratable<KActorManager>.Instance.RemoveMissile(this);
	}
	
	public bool IsApplyID(int ID)
	{
		// A linear scan, which is enough for the small number of units one missile hits.
		for(int index = 0 ; index < m_applyIDs.Count ; ++index)
		{
			int applyID = m_applyIDs[index];
			if(applyID == ID)
			{
				return true;
			}
		}
		return false;
	}
	
	public void AddApplyID(int ID)
	{
		m_applyIDs.Add(ID);
	}

	public virtual void SetUpdate(eMISSILE_TYPE type)
	{
		DoUpdate = Ktl.ConfigureDelegate<Action,KMissile,eMISSILE_TYPE>("UPDATE", this , Ktl.DoNothing , type);
	}
	
	/// <summary>
	/// Snapshot of every manager unit, taken on the first chain update. Hit units are removed from
	/// it so the chain never returns to them.
	/// </summary>
	List<KUnit> m_enemys;
	float		m_weight;
	
	protected virtual void CHAIN_GUIED_UPDATE()
	{
		if(null == m_enemys)
		{
			m_enemys = new List<KUnit>();
			
			for(int index = 0 ; index < KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count ; ++index)
			{
				m_enemys.Add(KMonoSingletonGeneratable<KActorManager>.Instance.m_units[index]);
			}
		}
		// Weight grows by 6 per second. At 60 fps that is about 0.1 per frame, so the lerp reaches
		// the target in about 10 frames, and Lerp clamps t at 1.
		m_weight += (KTime.deltaTime * 6.0f);
		KUnit targetUnit = (KUnit)m_targetActor;		
		var tm = gameObject.transform;
		Vector3 targetPos = m_targetActor.transform.position;
		Vector3 pos = tm.position;
		
		// Aims half a unit above the target's pivot.
		targetPos.y += 0.5f;
		tm.position = Vector3.Lerp(pos, targetPos, m_weight);
		if(m_weight >= 1.0f)
		{
			m_enemys.Remove(targetUnit);
			// Resets the interpolation so the flight to the next target starts from zero.
			m_weight = 0;
			m_collisionCount--;
			targetUnit.SetAttackDirection(tm.position);
			
			// With no action path the damage is applied at once; otherwise it goes through the
			// target's apply sequence.
			if(string.IsNullOrEmpty(m_actionPath))
			{
				targetUnit.SetDamage(m_element, m_damage, m_masterID, m_attackerLevel, m_critical, eATTAK_TYPE.MISSILE);
			}
			else
			{
				targetUnit.AddApplySequence(m_damage, m_masterID, m_attackerLevel, m_critical, m_actionPath, eATTAK_TYPE.MISSILE);
			}
			
			if(m_collisionCount < 1)
			{
				KMonoSingletonGeneratable<KActorManager>.Instance.RemoveMissile(this);
			}
			else
			{
				// A null result means no candidate remains; when targets are not ignored, Tick's
				// null check then removes the missile on the next frame.
				m_targetActor = GetNearEnemey();
			}
		}
	}
	
	KUnit GetNearEnemey()
	{
		// Squared distances avoid a square root. The starting bound of 1e6 means an enemy more
		// than 1000 units away is never chosen.
		float nearDistance = 1000000.0f;
		KUnit nearEnemy = null;
		for(int index = 0 ; index < m_enemys.Count ; ++index)
		{
			KUnit enemy = m_enemys[index];
			// Skips units that cannot be hit and units on the missile's own team.
			if(false == enemy.IsPossibleHit())		continue;
			if(m_team == enemy.Team)				continue;
			
			float distance = Vector3.SqrMagnitude(enemy.transform.position - transform.position);
			if(distance < nearDistance)
			{
				nearDistance = distance;
				nearEnemy = enemy;
			}
		}
		
		return nearEnemy;
	}
	
	protected virtual void GUIDED_UPDATE()
	{
		if(null == m_targetActor)
		{
			DestoryMissile();
			return ;
		}
		
		KUnit unit				= (KUnit)m_targetActor;
		var tm					= gameObject.transform;
		Vector3 targetPos	= m_targetActor.transform.position;
		Vector3 pos			= tm.position;

		targetPos.y += 0.5f;
		Vector3 direction = (targetPos - pos);
		// During the wait the missile flies straight along its current facing and does not steer.
		if(m_waitTime > 0.0f)
		{
			tm.Translate(Vector3.forward * m_speed * KTime.deltaTime);
			m_waitTime -= KTime.deltaTime;
		}
		else
		{
			// Steering blends the rotation toward the target by a factor of 20 times the frame
			// time each frame, so the turn is fast but gradual.
			tm.rotation = Quaternion.Lerp(tm.rotation, Quaternion.LookRotation(direction), 20.0f * Time.deltaTime);
			tm.Translate(Vector3.forward * m_speed * KTime.deltaTime);
		}
		// Contact is a 0.5-unit distance to the raised aim point rather than a physics collision.
		if(0.5f >= Vector3.Distance(tm.position, targetPos))
		{
			KMonoSingletonGeneratable<KActorManager>.Instance.RemoveMissile(this);
			unit.SetAttackDirection(tm.position);
	
			// Hell fire always uses the apply sequence, even with no action path. Hit callbacks go
			// to the owner as a mercenary if one matches m_masterID, otherwise to the owning unit.
			if(eELEMENT.HELL_FIRE == m_element) // 火柱(헬파이어)
			{
				unit.AddApplySequence(m_damage, m_masterID, m_attackerLevel, m_critical, m_actionPath, eATTAK_TYPE.MISSILE);
				
				KPet mercenary = KMonoSingletonGeneratable<KActorManager>.Instance.GetMercenaryByActorID(m_masterID);
				if(null != mercenary)
				{
					mercenary.AgentBuff.OnHit(unit);
				}
				else
				{
					KUnit sender = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(m_masterID);
					if(null != sender)
					{
						sender.AgentBuff.OnHit(unit);
					}
				}
			}
			else if(string.IsNullOrEmpty(m_actionPath))
			{
				unit.SetDamage(m_element, m_damage, m_masterID, m_attackerLevel, m_critical, eATTAK_TYPE.MISSILE);
				switch(m_element)
				{
				case eELEMENT.HELL_FIRE:
					{
						// The burn debuff receives damage, owner ID and attacker level packed as
						// obscured floats, in that order.
						List<ObscuredFloat> eventParam = new List<ObscuredFloat>();
						eventParam.Add(m_damage);
						eventParam.Add(m_masterID);
						eventParam.Add (m_attackerLevel);
						unit.AgentBuff.AddDebuff(eBUFF_TYPE.Burn, unit, 1.0f, eventParam);
					}
					break;	
				}
			}
			else 
			{
				unit.AddApplySequence(m_damage, m_masterID, m_attackerLevel, m_critical, m_actionPath, eATTAK_TYPE.MISSILE);
				
				KUnit sender = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(m_masterID);
				if(null != sender)
				{
					sender.AgentBuff.OnHit(unit);
				}
			}
		}
	}
	
	protected virtual void GUIDED_FIXED_Y_UPDATE()
	{
		KUnit unit				= (KUnit)m_targetActor;
		var tm					= gameObject.transform;
		Vector3 targetPos	= m_targetActor.transform.position;
		Vector3 pos			= tm.position;

		// Steering and contact are computed on the ground plane, so differences in target height
		// do not affect homing.
		targetPos.y = 0.0f;
		pos.y = 0.0f;
		Vector3 direction = (targetPos - pos);
		tm.rotation = Quaternion.Lerp(tm.rotation, Quaternion.LookRotation(direction), 20.0f * Time.deltaTime);
		tm.Translate(Vector3.forward * m_speed * KTime.deltaTime);
		if(0.5f >= Vector3.Distance(tm.position, targetPos))
		{
			KMonoSingletonGeneratable<KActorManager>.Instance.RemoveMissile(this);
			unit.SetAttackDirection(tm.position);

			if(string.IsNullOrEmpty(m_actionPath))
			{
				unit.SetDamage(m_element, m_damage, m_masterID, m_attackerLevel, m_critical, eATTAK_TYPE.MISSILE);
			}
			else
			{
				unit.AddApplySequence(m_damage, m_masterID, m_attackerLevel, m_critical, m_actionPath, eATTAK_TYPE.MISSILE);
			}
		}
		// The duration caps the missile's lifetime even if it never reaches its target.
		m_duration -= KTime.deltaTime;
		if(m_duration <= 0.0f)
		{
			KMonoSingletonGeneratable<KActorManager>.Instance.RemoveMissile(this);
		}
	}
	
	protected virtual void FIXED_POS_UPDATE()
	{
		var tm	= gameObject.transform;
		// The missile stays in place and tests every unit each frame against its own radius plus
		// half the unit's size.
		for(int index = 0 ; index < KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count ; ++index)
		{
			KUnit unit = KMonoSingletonGeneratable<KActorManager>.Instance.m_units[index];
			if(false == unit.IsPossibleDamage())	continue;
			if(m_team == unit.Team)					continue;
			if(IsApplyID(unit.ID))					continue;

			if(KUtil.IsCollisionSphere(tm.position, unit.transform.position, m_radius, unit.Ablility.m_size * 0.5f))
			{
				AddApplyID(unit.ID);
				unit.SetAttackDirection(tm.position);
				// Fixed-position hits never roll for a critical.
				unit.SetDamage(m_element, m_damage, m_masterID, m_attackerLevel, false, eATTAK_TYPE.MISSILE);
				switch(m_element)
				{
				case eELEMENT.HELL_FIRE:
					List<ObscuredFloat> eventParam1 = new List<ObscuredFloat>();
					eventParam1.Add(m_damage);
					eventParam1.Add(m_masterID);
					eventParam1.Add(m_attackerLevel);
					unit.AgentBuff.AddDebuff(eBUFF_TYPE.Burn, unit, 1.0f, eventParam1);
					break;
				case eELEMENT.POISON:
					List<ObscuredFloat> eventParam2 = new List<ObscuredFloat>();
					eventParam2.Add(m_damage);
					eventParam2.Add(m_masterID);
					eventParam2.Add(m_attackerLevel);
					// Poison lasts 5 seconds, against 1 second for burn.
					unit.AgentBuff.AddDebuff(eBUFF_TYPE.Poison, unit, 5.0f, eventParam2);
					break;
				
				}
			}
		}

		m_duration -= KTime.deltaTime;
		if(m_duration <= 0.0f) 
		{
			if(false == string.IsNullOrEmpty(m_destoryVFxName))
			{	
				KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, m_destoryVFxName, string.Empty, gameObject.transform.position, 1.0f, 1.0f, 0.0f, true);
			}
			KMonoSingletonGeneratable<KActorManager>.Instance.RemoveMissile(this);
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		// Only hits on the background layer end the missile; unit hits are found by the distance
		// tests in the update routines.
		if(other.gameObject.layer == LayerMask.NameToLayer("BG"))
		{
			if(false == string.IsNullOrEmpty(this.m_destoryVFxName))
			{
				KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, m_destoryVFxName, string.Empty, gameObject.transform.position, 1.0f, 1.0f, 0, true);
				// The explosion sound plays only when a destroy effect name is set.
				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_expolosion_0001");
			}
			KMonoSingletonGeneratable<KActorManager>.Instance.RemoveMissile(this);
		}
	}

	protected virtual void STRAIGHT_UPDATE()
	{
		var tm = gameObject.transform;
		tm.Translate(Vector3.forward * m_speed * KTime.deltaTime);
		
		for(int index = 0 ; index < KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count ; ++index)
		{
			KUnit unit = KMonoSingletonGeneratable<KActorManager>.Instance.m_units[index];
			if(false == unit.IsPossibleDamage())	continue;
			if(m_team == unit.Team)					continue;
			if(IsApplyID(unit.ID))					continue;

			Vector3 myPosition = tm.position;
			Vector3 targetPosition = unit.transform.position;

			// Heights are zeroed so the hit test works in the horizontal plane only.
			myPosition.y = targetPosition.y = 0f;
			if(KUtil.IsCollisionSphere(myPosition, targetPosition, m_radius, unit.Ablility.HalfSize))
			{
				AddApplyID(unit.ID);
				unit.SetAttackDirection(tm.position);
			
				// The roll is in the range 0 to 100 and the chance is a percentage. With a chance
				// of 25, rolls up to 25 are critical, about one hit in four.
				float chance = UnityEngine.Random.Range(0f, 100f);
				if(chance <= m_criticalChance)
				{
					if(string.IsNullOrEmpty(m_actionPath))
					{
						unit.SetDamage(m_element, m_criticalDamage, m_masterID, m_attackerLevel, true, eATTAK_TYPE.MISSILE);
					}
					else
					{
						unit.AddApplySequence(m_criticalDamage, m_masterID, m_attackerLevel, true, m_actionPath, eATTAK_TYPE.MISSILE);
					}
				}
				else if (string.IsNullOrEmpty(m_actionPath))
				{
						unit.SetDamage(m_element, m_damage, m_masterID, m_attackerLevel, false, eATTAK_TYPE.MISSILE);
				}
				else
				{
					unit.AddApplySequence(m_damage, m_masterID, m_attackerLevel, false, m_actionPath, eATTAK_TYPE.MISSILE);
				}
				
				// Element debuffs use the base damage even when the hit was critical.
				switch(m_element)
				{
				case eELEMENT.FIRE:
					{
						List<ObscuredFloat> eventParam = new List<ObscuredFloat>();
						eventParam.Add(m_damage);
						eventParam.Add(m_masterID);
						eventParam.Add (m_attackerLevel);
						unit.AgentBuff.AddDebuff(eBUFF_TYPE.Burn, unit, 1.0f, eventParam);
					}
					break;
				case eELEMENT.COLD:
					{
						List<ObscuredFloat> eventParam = new List<ObscuredFloat>();
						eventParam.Add(m_damage);
						eventParam.Add(m_masterID);
						eventParam.Add(m_attackerLevel);
						unit.AgentBuff.AddDebuff(eBUFF_TYPE.Cold, unit, 1.0f, eventParam);

						List<ObscuredFloat> eventSlowParam = new List<ObscuredFloat>();
						// Slow parameter 30 with a 2-second duration, on top of the 1-second cold
						// debuff.
						eventSlowParam.Add(30);
						unit.AgentBuff.AddDebuff(eBUFF_TYPE.Slow, unit, 2.0f, eventSlowParam);
					}
				
					break;
				}
				
				KUnit sender = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(m_masterID);
				if(null != sender)
				{
					sender.AgentBuff.OnHit(unit);
				}
			}
		}
		
		m_duration -= KTime.deltaTime;
		if(m_duration <= 0.0f) 
		{
			if(false == string.IsNullOrEmpty(m_destoryVFxName))
			{	
				KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, m_destoryVFxName, string.Empty, gameObject.transform.position, 1.0f, 1.0f, 0.0f, true);
			}
			KMonoSingletonGeneratable<KActorManager>.Instance.RemoveMissile(this);
		}
	}
	
	protected virtual void TRAP_UPDATE()
	{
		// The trap does nothing until the wait time runs out, so units can pass over it before it
		// arms.
		if(m_waitTime > 0.0f)
		{
			m_waitTime -= KTime.deltaTime;
			return ;
		}
		
		var tm = gameObject.transform;
		
		for(int index = 0 ; index < KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count ; ++index)
		{
			KUnit unit = KMonoSingletonGeneratable<KActorManager>.Instance.m_units[index];
			if(false == unit.IsPossibleDamage())	continue;
			if(m_team == unit.Team)					continue;
			if(IsApplyID(unit.ID))					continue;
			
			Vector3 myPosition = tm.position;
			Vector3 targetPosition = unit.transform.position;
			
			myPosition.y = targetPosition.y = 0f;
			// Hit handling matches the straight missile, but the trap never moves and adds no
			// element debuffs.
			if(KUtil.IsCollisionSphere(myPosition, targetPosition, m_radius, unit.Ablility.HalfSize))
			{
				AddApplyID(unit.ID);
				unit.SetAttackDirection(tm.position);
				
				float chance = UnityEngine.Random.Range(0f, 100f);
				if(chance <= m_criticalChance)
				{
					if(string.IsNullOrEmpty(m_actionPath))
					{
						unit.SetDamage(m_element, m_criticalDamage, m_masterID, m_attackerLevel, true, eATTAK_TYPE.MISSILE);
					}
					else
					{
						unit.AddApplySequence(m_criticalDamage, m_masterID, m_attackerLevel, true, m_actionPath, eATTAK_TYPE.MISSILE);
					}
				}
				else if (string.IsNullOrEmpty(m_actionPath))
				{
					unit.SetDamage(m_element, m_damage, m_masterID, m_attackerLevel, false, eATTAK_TYPE.MISSILE);
				}
				else
				{
					unit.AddApplySequence(m_damage, m_masterID, m_attackerLevel, false, m_actionPath, eATTAK_TYPE.MISSILE);
				}
	
				KUnit mercenary = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(m_masterID);
				if(null != mercenary)
				{
					mercenary.AgentBuff.OnHit(unit);
				}
			}
		}

		m_duration -= KTime.deltaTime;
		if(m_duration <= 0.0f) 
		{
			if(false == string.IsNullOrEmpty(m_destoryVFxName))
			{	
				KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, m_destoryVFxName, string.Empty, gameObject.transform.position, 1.0f, 1.0f, 0.0f, true);
			}
	
			// Only the trap plays a configured destroy sound when its time runs out.
			if(false == string.IsNullOrEmpty(m_destroySound))
			{
				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx(m_destroySound);
			}
			
			KMonoSingletonGeneratable<KActorManager>.Instance.RemoveMissile(this);
		}
	}
}
