/*
 * Base behaviour for a game unit: a state machine, stats, damage and healing, movement and visual
 * effects. Each Tick first applies any pending state change, then runs the bound per-state update
 * delegate, then counts down attack delay and buffs and ticks the avatar. Callers request a state
 * with SetNextState, and the next ChangeUpdate swaps the EXIT/ENTER/UPDATE delegates that
 * Ktl.ConfigureDelegate builds for that state. Damage arrives through SetDamage (PvE),
 * SetDamagePvP or SetTrueDamage. Each one lowers m_ability.m_HP, floors it at zero, and refreshes
 * the HP bar and damage font. Init must run before Tick, because Tick and the damage paths read
 * m_ability and m_avatar without null checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DEFINE = WorldDefine;

public class KUnit : KActor
{
	protected KAgentBuff m_buffAgent;
	protected KPathFinder m_pathFinder;
	protected eUNIT_GRADE m_unitGrade;
    
	/// <summary>
	/// Both states start at the MAX sentinel, so nothing is entered until SetNextState names a real
	/// state. ChangeUpdate copies m_nextState into m_currentState only when they differ.
	/// </summary>
	protected eUNIT_STATE	m_currentState = eUNIT_STATE.MAX;
	protected eUNIT_STATE	m_nextState = eUNIT_STATE.MAX;
    
	protected KUnitAbility	m_ability;
	protected KUnitData		m_unitData;
    
	protected Vector3		m_endPos = Vector3.zero;
	/// <summary>
	/// Set by SetMove(Vector3). TRACE_UPDATE compares against it to decide that the unit has
	/// arrived.
	/// </summary>
	protected Vector3		m_targetPos = Vector3.zero;
	/// <summary>
	/// Anchor for patrol wandering. Init sets it from the unit's position, and PATROL_ENTER picks
	/// targets around it.
	/// </summary>
	protected Vector3 		m_holdPos = Vector3.zero;
	protected Vector3		m_lastAttackDirection = Vector3.zero;
    
	/// <summary>
	/// Seconds left before another attack is allowed. UpdateAttackDelay counts it down and
	/// IsPossibleAttack allows an attack once it is at or below zero.
	/// </summary>
	protected float			m_attackDelayTime;
    
	/// <summary>
	/// Kept in the AntiCheat ObscuredBool type and read and written through the Invincible
	/// property. While it is true, every damage path returns 0.
	/// </summary>
	protected ObscuredBool	m_invincible = false;

	protected TypeDefine.W2MonsterInfo m_monInfo;

	protected bool m_activeRage;
	protected float m_rageTime;
    public float m_ignoreCrowdControlTime;

    /// <summary>
    /// General effects are destroyed and cleared on every SetNextState. Buff effects are kept per
    /// buff type until removed explicitly.
    /// </summary>
    protected List<GameObject>							m_goVFxs = new List<GameObject>();
	protected Dictionary<eBUFF_TYPE, GameObject>		m_buffVFxs = new Dictionary<eBUFF_TYPE, GameObject>();

	/// <summary>
	/// The coroutine handles are kept so that starting a new move or guide stops the previous one.
	/// ChangeUpdate also stops m_coMove on any state change.
	/// </summary>
	protected Coroutine m_coMove;
	protected Coroutine m_coGuided;

	public System.Action DoDestory;
	public System.Action DoDie;

	//  hp / mp 회복
	protected float m_regenerationHpTime;
	protected float m_regenerationMpTime;

	/// <summary>
	/// Pre-rage stat values saved by SetRageMode(true) and restored by SetRageMode(false).
	/// </summary>
	private float m_originMinDamage;
	private float m_originMaxDamage;
	private float m_originRunSpeedRate;
	private float m_originAttackSpeed;
	
	/// <summary>
	/// Bound to the current state's handlers by ChangeUpdate. They start as no-ops so Tick is safe
	/// before any state is entered.
	/// </summary>
	public System.Action DoFsmEnter = Ktl.DoNothing;
	public System.Action DoFsmUpdate = Ktl.DoNothing;
	public System.Action DoFsmExit = Ktl.DoNothing;

	//=============

	protected float m_standTime;
	/// <summary>
	/// Sign flips on each PATROL_ENTER, so successive patrol targets alternate between +z and -z of
	/// m_holdPos.
	/// </summary>
	protected float m_patrolToggle = 1;
	protected float m_patrolTime = 3;

	//=============

	public Vector3 m_pullPosition = Vector3.zero;

	//=============

	//=============
	// FEAR

	const float FEAR_STEP_TIME = 0.7f;

	/// <summary>
	/// Remaining fear duration and time until the next random direction change. Both count down in
	/// FEAR_UPDATE.
	/// </summary>
	public float m_fearTime;
	public float m_fearStepTime;
	
	private Vector3 m_fearDirection;
	private GameObject m_goFearVFx;

	//=============
	// Knockback

	public Vector3 m_knockbackDirection = Vector3.zero;

	/// <summary>
	/// Seconds of knockback push left. KNOCKBACK_ENTER sets it to 0.1.
	/// </summary>
	private float m_knockbackTime;

	public KUnit() { }

	public TypeDefine.W2MonsterInfo UnitInfo
	{
		get { return m_monInfo; }
		set { m_monInfo = value; }
	}
	public KUnitData UnitData 
	{
		get { return m_unitData; }
		set { m_unitData = value; }
	}
	
	/// <summary>
	/// Creates the buff agent on first access, so callers such as SetDamage can use an attacker's
	/// buffs even if that attacker never ran Init.
	/// </summary>
	public KAgentBuff AgentBuff 
	{ 
		get 
		{ 
			if (null == m_buffAgent)
			{
				m_buffAgent = new KAgentBuff();
			}
			
			return m_buffAgent; 
		}
	}

	public KUnitAbility Ablility { get { return m_ability; } }

	public bool Invincible 
	{ 
		get { return m_invincible; } 
		set { m_invincible = value; } 
	}

	public eUNIT_STATE CurrentState { get { return m_currentState; } }

	public eUNIT_GRADE UnitGrade
	{
		get { return m_unitGrade; }
		set { m_unitGrade = value; }
	}


	/// <summary>
	/// Adds the KPathFinder component only if this unit has none cached, and creates the buff agent
	/// and ability if they are missing. Repeated Init calls therefore reuse them. It also records
	/// the current position as m_holdPos and clears invincibility.
	/// </summary>
	public override bool Init()
	{
		base.Init();

		m_avatar.Init(this);

		if (null == m_pathFinder)
		{
			m_pathFinder = gameObject.AddComponent<KPathFinder>();
		}

        m_pathFinder.Init();

		if (null == m_buffAgent)
		{
			m_buffAgent = new KAgentBuff();
		}

		if (null == m_ability)
		{
			m_ability = new KUnitAbility();
		}

		m_holdPos = gameObject.transform.position;
		Invincible = false;
		return true;
	}

	public void SetLevel(int level)
	{
		if (null == m_ability)
		{
			m_ability = new KUnitAbility();
		}

		m_ability.m_level = level;
	}

	public virtual void PlayPickupSound() { }

	public virtual void InitAbility(int index)
	{
	}

	public virtual void Reset()
	{
	}


	/// <summary>
	/// Order matters: ChangeUpdate runs first so a state requested during the previous frame is
	/// entered before its UPDATE delegate runs. The ability's time scale is copied to TimeScale
	/// before base.Tick and is also passed to the avatar.
	/// </summary>
	public override void Tick()
	{
		ChangeUpdate();

		TimeScale = m_ability.m_timeScale;

        base.Tick();

		DoFsmUpdate();

        UpdateAttackDelay();

		UpdateBuffs();

		if (null != m_avatar)
		{
			m_avatar.Tick(m_ability.m_timeScale);
		}

        // This counter has no floor and keeps decreasing below zero every tick.
        m_ignoreCrowdControlTime -= KTime.deltaTime;
	}

	/// <summary>
	/// Ticks the buff agent and counts down the heal-reduction window that SetRecoveryHP checks.
	/// </summary>
	private void UpdateBuffs()
	{
		if (m_buffAgent == null)
		{
			return;			
		}

		m_buffAgent.Tick();

		if (0 < Ablility.m_healReduceTime)
		{
			m_ability.m_healReduceTime -= KTime.deltaTime;
		}
	}

	/// <summary>
	/// Requires the buff agent to exist, either from Init or from the AgentBuff property.
	/// </summary>
	public void OnBuffAction()
	{
		m_buffAgent.OnAction();
	}

	/// <summary>
	/// Attack speeds above 1 drain the delay faster; speeds at or below 1 drain at real time. For
	/// example, with speed 2 and deltaTime 0.016 the delay drops by 0.032, while speed 0.5 still
	/// drops it by 0.016.
	/// </summary>
	private void UpdateAttackDelay()
	{
		if (m_attackDelayTime <= 0)
		{
			return;
		}

		if (m_ability.m_attackSpeed > 1f)
		{
			float value = KTime.deltaTime * m_ability.m_attackSpeed;
			m_attackDelayTime -= value;
		}
		else
		{
			m_attackDelayTime -= KTime.deltaTime;
		}
	}

	/// <summary>
	/// Runs outside the DIE, STUN and RETURN states. Each resource uses its own accumulator, which
	/// applies one tick of regeneration for every full second and keeps the remainder. For example,
	/// 0.7 s plus 0.4 s gives one heal and leaves 0.1. At most one heal per resource happens per
	/// call, however much time has accumulated.
	/// </summary>
	protected virtual void UpdateRegeneration()
	{
        if (m_currentState == eUNIT_STATE.DIE || 
            m_currentState == eUNIT_STATE.STUN ||
            m_currentState == eUNIT_STATE.RETURN)
        {
            return;
        }

		if (null == m_ability)
		{
			return;
		}

        //  hp 회복
		if ( 0 < m_ability.m_regenerationHP &&
			0 < m_ability.m_HP && 
			m_ability.m_HP < m_ability.m_maxHP )
		{
			m_regenerationHpTime += KTime.deltaTime;

			if (1 <= m_regenerationHpTime)
			{
				m_regenerationHpTime -= 1;
				
				SetRecoveryHP(m_ability.m_regenerationHP, false);
			}
		}

        //  mp 회복
		if (0 < m_ability.m_regenerationMP && m_ability.m_MP < m_ability.m_maxMP)
		{
			m_regenerationMpTime += KTime.deltaTime;

			if (1 <= m_regenerationMpTime)
			{
				m_regenerationMpTime -= 1;
				
				SetRecoveryMP(m_ability.m_regenerationMP, false);
			}
		}
	}

	protected bool IsPossibleAttack()
	{
		if (m_attackDelayTime <= 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Assumes m_targetActor is set and is a KUnit. The cast throws otherwise. Reach is the
	/// target's half size plus this unit's skill range.
	/// </summary>
	protected virtual bool IsInsideSkillRange()
	{
		KUnit targetUnit = (KUnit)m_targetActor;

		float attackRange = targetUnit.Ablility.HalfSize + Ablility.m_skillRange;

		if (Vector3.SqrMagnitude(m_targetActor.transform.position - transform.position) <= (attackRange * attackRange))
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Compares squared distance to avoid a square root. For example, a target half size of 0.5 and
	/// an attack range of 2 give a reach of 2.5, so the unit is in range while the squared distance
	/// is at most 6.25.
	/// </summary>
	protected virtual bool IsInsideAttackRange()
	{
		if (null == m_targetActor)
		{
			return false;
		}

		KUnit targetUnit = (KUnit)m_targetActor;

		float attackRange = targetUnit.Ablility.HalfSize + Ablility.AttackRange;

		if (Vector3.SqrMagnitude(m_targetActor.transform.position - transform.position) <= (attackRange * attackRange))
		{
			return true;
		}

		return false;
	}

	public void SetEndPosition(Vector3 pos)
	{
		m_endPos = pos;
	}

	/// <summary>
	/// Records the destination for TRACE_UPDATE's arrival check and hands it to the path finder.
	/// </summary>
	public override void SetMove(Vector3 pos)
	{
		m_targetPos = pos;
		m_pathFinder.SetMove(pos);
	}

    public override void SetMove(Vector3 dir, float speed)
    {
        // The direction is normalized here so that speed alone sets the pace. dir is a copy, so
        // the caller's vector is unchanged.
        dir.Normalize();
        m_pathFinder.SetMove(dir, speed);
    }

    /// <summary>
    /// Restarts any running directional move. A speed of 0 means the unit's RunSpeed is used. The
    /// coroutine reissues the move every frame for the duration, and a state change stops it early.
    /// </summary>
    public void SetMoveDirection(Vector3 dir, float duration, float speed)
    {
        if (m_coMove != null)
        {
            StopCoroutine(m_coMove);
        }

        float s = Ablility.RunSpeed;

        if (speed != 0)
        {
            s = speed;
        }

        m_coMove = StartCoroutine(CoMoveDirection(dir, s, duration));
    }

    /// <summary>
    /// Stops any guide coroutine already running before starting a new one.
    /// </summary>
    public void SetGuided(float rotateSpeed, float duration)
    {
        if (m_coGuided != null)
        {
            StopCoroutine(m_coGuided);
        }

        m_coGuided = StartCoroutine(CoGuided(rotateSpeed, duration));
    }

    /// <summary>
    /// Pushes the same direction and speed into the path finder every frame until duration, reduced
    /// by KTime.deltaTime each frame, reaches zero.
    /// </summary>
    private IEnumerator CoMoveDirection(Vector3 dir, float speed, float duration)
    {
        while (duration > 0)
        {
            duration -= KTime.deltaTime;

            m_pathFinder.SetMove(dir, speed);

            yield return null;
        }
    }

    private IEnumerator CoGuided(float rotateSpeed, float duration)
    {
        yield return null;
    }

	/// <summary>
	/// The comparison is with the current state, not the pending one, so several calls in one frame
	/// leave only the last request. A pending DIE releases all debuffs at once. Every accepted
	/// request destroys the general VFX list but leaves buff VFX in place.
	/// </summary>
	public virtual void SetNextState(eUNIT_STATE state)
	{
		if (m_currentState == state)
		{
			return;
		}

		m_nextState = state;

		if (m_nextState == eUNIT_STATE.DIE)
		{
			m_buffAgent.ReleaseAllDebuff();
		}

        RemoveAllVFx();
	}

	/// <summary>
	/// While the heal-reduction window is open, the heal is cut by m_healReduce percent before it
	/// is applied. The floating font shows the reduced amount.
	/// </summary>
	public virtual void SetRecoveryHP(float heal, bool useVFX = true)
	{
		if (0 < m_ability.m_healReduceTime)
		{
			heal -= KUtil.GetPercentValue(heal, m_ability.m_healReduce);
		}

		m_ability.AddHP(heal);
		m_avatar.SetHpbarValue(m_ability.HpRate);
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddHealFont(gameObject.transform.position, heal);

		if (useVFX == true)
		{
			KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, "vfx/kvfx_heal_0001", "root", Vector3.zero, 1f, 1f, 0.0f, true);
		}
        
	}

	/// <summary>
	/// Besides the unit's own bar, this also refreshes the game window's MP display through the
	/// KGUI singleton.
	/// </summary>
	public void SetRecoveryMP(float heal, bool useVFX = true)
	{
		m_ability.AddMP(heal);
		m_avatar.SetMpbarValue(m_ability.MpRate);
		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();

		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddHealMPFont(gameObject.transform.position, heal);
		
		if (useVFX == true)
		{
			KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, "vfx/kvfx_heal_0001", "root", Vector3.zero, 1f, 1f, 0.0f, true);
		}
	}

	/// <summary>
	/// Bypasses defence, reductions and buffs. Only the invincible, dead and zero-HP guards apply,
	/// with a minimum of 1 damage. The font is always shown as non-critical physical damage.
	/// </summary>
	public float SetTrueDamage(float damage)
	{
		if (Invincible == true)
		{
			return 0f;
		}

		if (IsDie() == true)
		{
			return 0f;
		}

		if (m_ability.m_HP <= 0)
		{
			return 0f;
		}

		if (damage < 1f)
		{
			damage = 1f;
		}

		m_ability.m_HP -= damage;

		if (m_ability.m_HP <= 0)
		{
			m_ability.m_HP = 0;
		}

		m_avatar.SHADER.ActiveLerpColor(Color.white, 0.1f);
		m_avatar.SetHpbarValue(m_ability.HpRate);

		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddDamageFont(gameObject.transform.position, damage, m_team, false, eELEMENT.PHYSICAL);

		return damage;
	}

	/// <summary>
	/// The cost is lowered by m_useMpRatio percent, but never below 1, and MP is floored at zero.
	/// </summary>
	public virtual void ConsumeMP(float mp)
	{
		float consume = mp - KUtil.GetPercentValue(mp, m_ability.m_useMpRatio);

		if (consume < 1f)
		{
			consume = 1f;
		}

		m_ability.m_MP -= consume;

		if (m_ability.m_MP <= 0)
		{
			m_ability.m_MP = 0;
		}

		m_avatar.SetMpbarValue(m_ability.MpRate);
	}

    /// <summary>
    /// 치명타 계수 적용
    /// </summary>
    public float GetCriticalDamage(float damage)
    {
        // Adds CriticalDamage percent of the base damage on top of it.
        float addDamage = damage + KUtil.GetPercentValue(damage, Ablility.CriticalDamage);

        return addDamage;
    }

	/// <summary>
	/// PvP pipeline: the guards, a challenge-scene rescale, defence or resistance by element,
	/// percentage reductions, level revision, the victim's buffs, then the attacker's buffs and the
	/// PvP multiplier. Most steps re-clamp damage to at least 1, so no hit that gets past the
	/// guards deals less than 1.
	/// </summary>
	public float SetDamagePvP(
            eELEMENT element,
            float damage,
            int attackerID,
            int level,
            bool critical,
            eATTAK_TYPE type = eATTAK_TYPE.MELEE)
	{
		if (Invincible == true)
		{
			return 0f;
		}

		if (IsDie() == true)
		{
			return 0f;
		}

		if (m_ability.m_HP <= 0)
		{
			return 0f;
		}

		float backup = damage;

		// In the challenge scene the incoming damage is replaced by KUtil.GetPercentValue(damage,
		// 5) before any other step.
		if (KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.CHALLENGE)
		{
			damage = KUtil.GetPercentValue(backup, 5f);
		}

		// Here LIGHT, DARK and REFLECT go through physical defence, and HELL_FIRE falls to the
		// default physical branch. CalculationElement maps these elements differently.
		switch (element)
		{
			case eELEMENT.PHYSICAL:
			case eELEMENT.LIGHT:
			case eELEMENT.DARK:
			case eELEMENT.REFLECT:
				{
					damage = KCalculation.CalculationPhysicalDamage(damage, m_ability.Defense, level);
					break;
				}

			case eELEMENT.FIRE:
				{
					damage = KCalculation.CalculationElementDamage(damage, m_ability.Resist, level);
					damage = KUtil.GetReduceValueByPercent(damage, Ablility.m_firResist);
					break;
				}

			case eELEMENT.POISON:
				{
					damage = KCalculation.CalculationElementDamage(damage, m_ability.Resist, level);
					damage = KUtil.GetReduceValueByPercent(damage, Ablility.m_poisonResist);
					break;
				}

			case eELEMENT.COLD:
			case eELEMENT.LIGHTNING:
				{
					damage = KCalculation.CalculationElementDamage(damage, m_ability.Resist, level);
					break;
				}

			default:
				{
					damage = KCalculation.CalculationPhysicalDamage(damage, m_ability.Defense, level);
					break;
				}
		}

		// 데미지 감소
		damage -= KUtil.GetPercentValue(damage, m_ability.m_reduceDamage);
		if (damage < 1f)
		{
			damage = 1f;
		}

		// 원거리 공격 감쇠
		if (type == eATTAK_TYPE.MISSILE && element == eELEMENT.PHYSICAL)
		{
			// The missile reduction applies only to physical missiles. The general and
			// PvP-specific reductions are applied one after the other, each with its own floor of
			// 1.
			damage -= KUtil.GetPercentValue(damage, m_ability.m_reduceMissileDamage);
			if (damage < 1f)
			{
				damage = 1f;
			}

			damage -= KUtil.GetPercentValue(damage, m_ability.m_pvpReduceMissileDamage);
			if (damage < 1f)
			{
				damage = 1f;
			}
		}

		// PVP 피격자 데미지 감소 %
		damage -= KUtil.GetPercentValue(damage, m_ability.m_pvpDamageReduce);
		if (damage < 1f)
		{
			damage = 1f;
		}

		// The attacker's level relative to this unit scales the damage up or down by
		// LevelRevision.
		damage = LevelRevision(level, damage);

        if (damage < 1f)
		{
			damage = 1f;
		}
		
		float extraDamage = 0f;

        // Reflected damage skips the victim's on-damage buffs. What those buffs return is
        // subtracted from the hit.
        if (m_buffAgent != null && element != eELEMENT.REFLECT)
		{
			extraDamage = m_buffAgent.OnDamage(attackerID, level, damage); // 피격자 타격시 데미지
		}

		damage -= extraDamage;

		float scale = 1f;

		KUnit attacker = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(attackerID);
		
		extraDamage = 0f;

		if (attacker)
		{
			extraDamage = attacker.AgentBuff.OnHitDamage(this, damage); // 가격자 타격시 데미지
			// For example, an attacker with m_pvpDamageIncrease 20 gives a scale of 1.2. Unlike
			// SetDamage, the attacker's hit buffs run for every element here.
			scale = 1f + (attacker.Ablility.m_pvpDamageIncrease * 0.01f);
		}

		damage += extraDamage;
		// Rounds up after scaling. For example, 101.3 × 1.2 = 121.56 becomes 122.
		damage = Mathf.CeilToInt(damage * scale);

		if (damage < 1f)
		{
			damage = 1f;
		}

		m_ability.m_HP -= damage;
        
		if (m_ability.m_HP <= 0)
		{
			m_ability.m_HP = 0;
		}

		m_avatar.SHADER.ActiveLerpColor(Color.white, 0.1f);
		m_avatar.SetHpbarValue(m_ability.HpRate);

        KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddDamageFont(gameObject.transform.position, damage, m_team, critical, element);

		return damage;
	}

	/// <summary>
	/// Returns the damage after defence or resistance for the element, without touching HP or
	/// effects. The same guards return 0 for an invincible, dead or zero-HP unit.
	/// </summary>
	public float CalculationElement(
            eELEMENT element,
            float damage,
            int attackerID,
            int level,
            bool critical)
	{
		if (Invincible == true)
		{
			return 0f;
		}

		if (IsDie() == true)
		{
			return 0f;
		}

		if (m_ability.m_HP <= 0)
		{
			return 0f;
		}

		switch (element)
		{
			case eELEMENT.PHYSICAL:
				{
					damage = KCalculation.CalculationPhysicalDamage(damage, m_ability.Defense, level);
					break;
				}

			case eELEMENT.FIRE:
			case eELEMENT.HELL_FIRE:
				{
					damage = KCalculation.CalculationElementDamage(damage, m_ability.Resist, level);
					damage = KUtil.GetReduceValueByPercent(damage, Ablility.m_firResist);
					break;
				}

			case eELEMENT.POISON:
				{
					damage = KCalculation.CalculationElementDamage(damage, m_ability.Resist, level);
					damage = KUtil.GetReduceValueByPercent(damage, Ablility.m_poisonResist);
					break;
				}

			case eELEMENT.COLD:
			case eELEMENT.LIGHTNING:
            case eELEMENT.LIGHT:
            case eELEMENT.DARK:
            case eELEMENT.REFLECT:
				{
					damage = KCalculation.CalculationElementDamage(damage, m_ability.Resist, level);
					break;
				}

			default:
				{
					damage = KCalculation.CalculationPhysicalDamage(damage, m_ability.Defense, level);
					break;
				}
		}
        
		return damage;
	}

	/// <summary>
	/// Applies only the level revision to the given damage, behind the same invincible, dead and
	/// zero-HP guards. HP is not changed.
	/// </summary>
	public float CalculationLevelRevision(
            eELEMENT element,
            float damage,
            int attackerID,
            int level,
            bool critical)
	{
		if (Invincible == true)
		{
			return 0f;
		}

		if (IsDie() == true)
		{
			return 0f;
		}

		if (m_ability.m_HP <= 0)
		{
			return 0f;
		}

		damage = LevelRevision(level, damage);
		return damage;
	}

    /// <summary>
    /// PVE 
    /// </summary>
    public override float SetDamage(
            eELEMENT element,
            float damage, 
            int attackerID,
            int level,
            bool critical = false,
            eATTAK_TYPE type = eATTAK_TYPE.MELEE)
	{
		// PvE path. Unlike PvP, it does no element defence or level revision here; the incoming
		// damage goes straight to percentage reductions and buffs, then to HP, the flash, the HP
		// bar and the font.
		if (Invincible == true)
		{
			return 0f;
		}

		if (IsDie() == true)
		{
			return 0f;
		}

		if (m_ability.m_HP <= 0)
		{
			return 0f;
		}

        // 데미지 감소
		damage -= KUtil.GetPercentValue(damage, m_ability.m_reduceDamage);
        if (damage < 1f)
        {
			damage = 1f;
        }

        if (type == eATTAK_TYPE.MISSILE && element == eELEMENT.PHYSICAL)
        {
			damage -= KUtil.GetPercentValue(damage, m_ability.m_reduceMissileDamage);
            if (damage < 1f)
            {
               	damage = 1f;
            }
		}

		KUnit attacker = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(attackerID);

		float extraDamage = 0f;

		if (m_buffAgent != null && element != eELEMENT.REFLECT)
		{
			extraDamage = m_buffAgent.OnDamage(attackerID, level, damage); // 피격자 타격시 데미지
		}

		damage -= extraDamage;

		extraDamage = 0f;
		
		// The attacker's on-hit buffs are skipped for POISON, HELL_FIRE and REFLECT damage.
		if (attacker && element != eELEMENT.POISON && element != eELEMENT.HELL_FIRE && element != eELEMENT.REFLECT)
		{
			extraDamage = attacker.AgentBuff.OnHitDamage(this, damage); // 타격자 타격당시 데미지
		}

		damage += extraDamage;

		if (damage < 1f)
		{
			damage = 1f;
		}

		m_ability.m_HP -= damage;
        
		if (m_ability.m_HP <= 0)
		{
			m_ability.m_HP = 0;
		}

		m_avatar.SHADER.ActiveLerpColor(Color.white, 0.1f);
		m_avatar.SetHpbarValue(m_ability.HpRate);

		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddDamageFont(gameObject.transform.position, damage, m_team, critical, element);

		return damage;
	}

	/// <summary>
	/// Adds 1% of the damage per level of difference, clamped below at -50. For example, attacker
	/// 60 against defender 30 gives +30, so 200 becomes 260.
	/// </summary>
	private float LevelRevision(int attackerLevel, float damage)
	{
		// 다른 레벨과 차이만큼 damage의 1% 보정

		int addLevel = attackerLevel - m_ability.m_level;
		int maxLevelRevision = 50;
		// Above level 2000 the upper cap grows by one for every 10 levels over 2001. For example,
		// attacker 2101 gives a cap of 60, so a 101-level lead becomes +60% and 200 becomes 320.
		if (attackerLevel > 2000)
		{
			var lv = attackerLevel - 2001;
			maxLevelRevision += lv / 10;
		}

		if (addLevel < -50)
		{
			addLevel = -50;
		}
		else if (addLevel > maxLevelRevision)
		{
			addLevel = maxLevelRevision;
		}

		// CeilToInt rounds toward positive infinity, so penalties shrink slightly. For example, 25
		// at -50 adds ceil(-12.5) = -12, giving 13.
		damage += Mathf.CeilToInt(damage * addLevel * 0.01f);

		return damage;
	}

	public virtual void SetAttackDirection(Vector3 direction)
    {
        m_lastAttackDirection = direction;
    }

	public bool IsDie()
	{
		if (eUNIT_STATE.DIE == m_currentState)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Also false while the unit is spawning (GEN), waiting (READY) or has DIE pending, so damage
	/// is not applied during a death that has not yet been entered. Unlike IsPossibleHit, it still
	/// allows RETURN.
	/// </summary>
	public bool IsPossibleDamage()
	{
        if(Invincible == true)
        {
            return false;
        }

        if (m_currentState == eUNIT_STATE.GEN || 
			m_currentState == eUNIT_STATE.DIE ||
            m_currentState == eUNIT_STATE.READY ||
            m_nextState == eUNIT_STATE.DIE)
        {
            return false;
        }

		return true;
	}

	/// <summary>
	/// Like IsPossibleDamage, but it allows GEN and blocks RETURN.
	/// </summary>
	public override bool IsPossibleHit()
	{
		if (Invincible == true)
		{
			return false;
		}

		if (m_currentState == eUNIT_STATE.DIE ||
            m_currentState == eUNIT_STATE.READY ||
            m_currentState == eUNIT_STATE.RETURN ||
			m_nextState == eUNIT_STATE.DIE)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Assumes the target is a KUnit; the cast throws for any other actor type.
	/// </summary>
	public override bool IsValidTarget()
	{
		if (null == m_targetActor)
		{
			return false;
		}

		KUnit unit = (KUnit)m_targetActor;

		if (unit.m_currentState == eUNIT_STATE.DIE)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Dictionary.Add throws if this buff type already has an effect registered, so remove the old
	/// one first.
	/// </summary>
	public void AddBuffVFx(eBUFF_TYPE type, GameObject go)
	{
		m_buffVFxs.Add(type, go);
	}

	/// <summary>
	/// Destroys the effect for one buff type and removes its entry. It does nothing if that type
	/// has none.
	/// </summary>
	public void RemoveBuffVFx(eBUFF_TYPE type)
	{
		if (null != m_buffVFxs)
		{
			GameObject go = null;
			if(m_buffVFxs.TryGetValue(type, out go))
			{
				NGUITools.Destroy(go);
				m_buffVFxs.Remove(type);
			}
		}
	}

    public void RemoveAllBuffVFx()
    {
		foreach (var item in m_buffVFxs)
		{
			GameObject go = item.Value;
			NGUITools.Destroy(go);
		}

		m_buffVFxs.Clear();
    }

	public void AddVFx(GameObject go)
	{
		m_goVFxs.Add(go);
	}

	/// <summary>
	/// Destroys every tracked general effect and empties the list. SetNextState calls this on each
	/// accepted state request.
	/// </summary>
	public void RemoveAllVFx()
	{
		for (int i = 0; i < m_goVFxs.Count; ++i)
		{
			GameObject go = m_goVFxs[i];

			NGUITools.Destroy(go);
		}

		m_goVFxs.Clear();
	}

	public virtual void UpdatePickup()
	{
		
	}

	/// <summary>
	/// Entering saves the current damage, run-speed rate and attack speed, boosts them, switches
	/// the rage shader and makes the path finder repath every frame. Saving overwrites the stored
	/// originals, so entering twice without leaving stores the boosted values. For example, min
	/// damage 12 becomes 120 and attack speed 1.5 becomes 3.
	/// </summary>
	public void SetRageMode(bool isRangeMode)
	{
		if (isRangeMode)
		{
			m_originMinDamage = m_ability.m_attackMinDamage;
			m_originMaxDamage = m_ability.m_attackMaxDamage;
			m_originRunSpeedRate = m_ability.m_runSpeedRate;
			m_originAttackSpeed = m_ability.m_attackSpeed;

			m_ability.m_attackMinDamage *= 10;
			m_ability.m_attackMaxDamage *= 10;
			m_ability.m_runSpeedRate = 3f;
			m_ability.m_attackSpeed *= 2;
            
            Avatar.SHADER.SetActiveRageShader(true);

            m_pathFinder.SetRepathRate(1f / 60f);

			// font rage mode
			KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(TM.position, eBUFF_FONT.RAGE_MODE);
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_rage_001");
		}
		else
		{
			// Leaving resets the rage timer to WorldDefine.RAGE_TIME and repaths every 0.5 s
			// again.
			m_rageTime = WorldDefine.RAGE_TIME;

			// A saved value of 0 is treated as never saved, so that stat is left at its current
			// value.
			if (m_originMinDamage != 0)
			{
				m_ability.m_attackMinDamage = m_originMinDamage;
			}

			if (m_originMaxDamage != 0)
			{
                m_ability.m_attackMaxDamage = m_originMaxDamage;
			}

			if (m_originRunSpeedRate != 0)
			{
				m_ability.m_runSpeedRate = m_originRunSpeedRate;
			}

			if (m_originAttackSpeed != 0)
			{
				m_ability.m_attackSpeed = m_originAttackSpeed;
			}

            // The grade shader is restored. EPIC shares the UNIQUE shader, and other grades leave
            // the shader unchanged.
            switch (m_unitGrade)
            {
                case eUNIT_GRADE.NORMAL:
                    {
                        Avatar.SHADER.SetGradeShader(eSHADER_TYPE.NORMAL);
                        break;
                    }
                case eUNIT_GRADE.SPECIAL:
                    {
                        Avatar.SHADER.SetGradeShader(eSHADER_TYPE.SPECIAL);
                        break;
                    }
                case eUNIT_GRADE.UNIQUE:
                    {
                        Avatar.SHADER.SetGradeShader(eSHADER_TYPE.UNIQUE);
                        break;
                    }
                case eUNIT_GRADE.EPIC:
                    {
                        Avatar.SHADER.SetGradeShader(eSHADER_TYPE.UNIQUE);
                        break;
                    }
            }

            m_pathFinder.SetRepathRate(0.5f);
        }
	}

	public void UpdateHpBar()
	{
		if (null == Avatar)
		{
			return;
		}

        Avatar.SetHpbarValue(Ablility.HpRate);
	}

    public void UpdateMpBar()
    {
        if (null == Avatar)
        {
            return;
        }

        Avatar.SetMpbarValue(Ablility.MpRate);
    }

	/// <summary>
	/// Toggles both the avatar and its shadow object. The null check covers only Avatar.
	/// </summary>
	public void SetVisibleAvatar(bool visible)
	{
		if (null == Avatar)
		{
			return;
		}

		Avatar.gameObject.SetActive(visible);
		Shadow.gameObject.SetActive(visible);
	}

    /// <summary>
    /// 군중제어상태
    /// </summary>
    /// <param name="time">군중제어 지속 시간</param>
    /// <param name="type">상태 종류</param>
    public void SetCrowdControl(float time, eCROWD_CONTROL_TYPE type)
    {
        switch (type)
        {
            case eCROWD_CONTROL_TYPE.FEAR:
                {
                    // Only FEAR is handled. A roll in [0, 100) below m_ignorePerFear resists it
                    // entirely. Otherwise tenacity shortens the duration before fear is requested.
                    float ignore = UnityEngine.Random.Range(0f, 100f);
                    if (ignore < Ablility.m_ignorePerFear)
                    {
                        return;
                    }

                    m_fearTime = KUtil.GetReduceValueByPercent(time, Ablility.m_tenacity);
                    SetNextState(eUNIT_STATE.FEAR);

                    break;
                }
        }
    }

	/// <summary>
	/// 강제로 상태 변화를 바로 실시합니다
	/// </summary>
	public void ChangeUpdateImmediate(eUNIT_STATE state)
	{
		// Requests the state and applies it now instead of on the next Tick. It has no effect if
		// the unit is already in that state.
		SetNextState(state);
		ChangeUpdate();
	}

	/// <summary>
	/// State switch: stop any directional move, run the old state's EXIT, rebind all three
	/// delegates to the new state, then run ENTER. Delegates that Ktl.ConfigureDelegate cannot
	/// build fall back to Ktl.DoNothing.
	/// </summary>
	public virtual void ChangeUpdate()
	{
		if (m_nextState == m_currentState)
		{
			return;
		}

		m_currentState = m_nextState;

		if (m_coMove != null)
		{
			StopCoroutine(m_coMove);
		}

		// This must run before rebinding, while DoFsmExit still points at the state being left.
		DoFsmExit();

		DoFsmEnter		= Ktl.ConfigureDelegate<System.Action, KUnit, eUNIT_STATE>("ENTER", this, Ktl.DoNothing, m_currentState);
		DoFsmUpdate		= Ktl.ConfigureDelegate<System.Action, KUnit, eUNIT_STATE>("UPDATE", this, Ktl.DoNothing, m_currentState);
		DoFsmExit		= Ktl.ConfigureDelegate<System.Action, KUnit, eUNIT_STATE>("EXIT", this, Ktl.DoNothing, m_currentState);
		
		DoFsmEnter();
	}


	//=====================================
	// WAIT

	protected virtual void WAIT_ENTER()
	{
		
	}

	protected virtual void WAIT_UPDATE()
	{
		
	}

	protected virtual void WAIT_EXIT()
	{
		
	}

	//=====================================
	// GEN

	protected virtual void GEN_ENTER()
	{
		
	}

	protected virtual void GEN_UPDATE()
	{
		
	}

	protected virtual void GEN_EXIT()
	{
		
	}


	//=====================================
	// READY

	protected virtual void READY_ENTER()
	{
		
	}

	protected virtual void READY_UPDATE()
	{
		
	}

	protected virtual void READY_EXIT()
	{
		
	}

	//=====================================
	// STAND

	protected virtual void STAND_ENTER()
	{
        m_pathFinder.Stop();
		m_avatar.SetAnimation("stand", true, 1.0f, 0.08f, false);
	}

	/// <summary>
	/// After more than 3 seconds of standing, the unit starts a patrol. Together with PATROL_UPDATE
	/// this makes an idle stand/patrol loop.
	/// </summary>
	protected virtual void STAND_UPDATE()
	{
		m_standTime += KTime.deltaTime;

		if (m_standTime > 3)
		{
			m_standTime = 0;
			SetNextState(eUNIT_STATE.PATROL);
		}
	}

	protected virtual void STAND_EXIT()
	{
	}

	//=====================================
	// FOLLOW

	protected virtual void FOLLOW_ENTER()
	{
		
	}

	protected virtual void FOLLOW_UPDATE()
	{
		
	}

	protected virtual void FOLLOW_EXIT()
	{
		
	}

	//=====================================
	// PATROL

	protected virtual void PATROL_ENTER()
	{
		// Patrol lasts a random 1–3 s. The target lies within ±3 on x of m_holdPos and up to 3 on
		// z, on the side set by m_patrolToggle.
		m_patrolTime = Random.Range(1f, 3f);

		float lenth = 3.0f;

		float dx = Random.Range(-lenth, lenth);
		// When the toggle is -1 the range runs from 0 to -3, placing the target behind the hold
		// point.
		float dz = Random.Range(0, lenth * m_patrolToggle);

		Vector3 pos = m_holdPos + new Vector3(dx, 0, dz);
		m_patrolToggle *= -1;

		m_actionCtrl.Load(m_actionIndex, "walk", 1.0f);

		m_pathFinder.SetSpeed(Ablility.WalkSpeed);
		m_pathFinder.SetMove(pos);
	}

	protected virtual void PATROL_UPDATE()
	{
		m_pathFinder.Tick();

		m_patrolTime -= KTime.deltaTime;

		// The patrol ends on arrival within 0.5 or when the timer expires, whichever comes first.
		if (m_pathFinder.IsReachedByDistance(0.5f) || m_patrolTime <= 0)
		{
			SetNextState(eUNIT_STATE.STAND);
		}
	}

	protected virtual void PATROL_EXIT()
	{
		
	}

	//=====================================
	// TRACE

	protected virtual void TRACE_ENTER()
	{
		// Uses run animation and run speed. Arrival is judged against m_targetPos from
		// SetMove(Vector3), with a tolerance of 0.5.
		m_avatar.SetAnimation("run", true, Ablility.RunActionSpeed, 0.08f, false);
		m_pathFinder.SetSpeed(Ablility.RunSpeed);
	}

	protected virtual void TRACE_UPDATE()
	{
		m_pathFinder.Tick();

		if (Vector3.Distance(m_targetPos, transform.position) <= 0.5f)
		{
			SetNextState(eUNIT_STATE.STAND);
		}
	}

	protected virtual void TRACE_EXIT()
	{
		
	}

	//=====================================
	// SUCCESS

	protected virtual void SUCCESS_ENTER()
	{
		
	}

	protected virtual void SUCCESS_UPDATE()
	{
		
	}

	protected virtual void SUCCESS_EXIT()
	{
		
	}

	//=====================================
	// PARKOUR

	protected virtual void PARKOUR_ENTER()
	{
		
	}

	protected virtual void PARKOUR_UPDATE()
	{
		
	}

	protected virtual void PARKOUR_EXIT()
	{
		
	}

	//=====================================
	// 평타 / ATTACK

	protected virtual void ATTACK_ENTER()
	{
		
	}

	protected virtual void ATTACK_UPDATE()
	{
		
	}

	protected virtual void ATTACK_EXIT()
	{
		
	}

	//=====================================
	// 스킬 / SKILL

	protected virtual void SKILL_ENTER()
	{
		
	}

	protected virtual void SKILL_UPDATE()
	{
		
	}

	protected virtual void SKILL_EXIT()
	{
		
	}

	//=====================================
	// SPECIAL_ACTION

	protected virtual void SPECIAL_ACTION_ENTER()
	{
		
	}

	protected virtual void SPECIAL_ACTION_UPDATE()
	{
		
	}

	protected virtual void SPECIAL_ACTION_EXIT()
	{
		
	}

	//=====================================
	// 기절 STUN

	protected virtual void STUN_ENTER()
	{
		
	}

	protected virtual void STUN_UPDATE()
	{
		
	}

	protected virtual void STUN_EXIT()
	{
		
	}

	//=====================================
	// PULL

	protected virtual void PULL_ENTER()
	{
        // Stops path following so that PULL_UPDATE can drive the unit directly toward
        // m_pullPosition.
        m_pathFinder.Stop();
        m_actionCtrl.Load(m_actionIndex, "stand", 1.0f);
	}

	protected virtual void PULL_UPDATE()
	{
        // Height is zeroed on both points so the pull moves only on the ground plane at a fixed
        // speed of 10. The local named TM shadows the property, which is why this.TM is used
        // below.
        Vector3 TM = this.TM.position;
        TM.y = 0;

        Vector3 pos = m_pullPosition;
        pos.y = 0;

        Vector3 dir = pos - TM;

		float speed = 10;

        SetMove(dir, speed);

		// Once KUtil.IsInsideDistance reports the unit within 0.5 of the pull point, it returns to
		// STAND.
		if (KUtil.IsInsideDistance(this.TM.position, m_pullPosition, 0.5f) == true)
		{
			SetNextState(eUNIT_STATE.STAND);
		}
	}

	protected virtual void PULL_EXIT()
	{
		
	}

	//=====================================
	// 그로기 GROGGY

	protected virtual void GROGGY_ENTER()
	{
		
	}

	protected virtual void GROGGY_UPDATE()
	{
		
	}

	protected virtual void GROGGY_EXIT()
	{
		
	}

	//=====================================
	// 빙결 FREEZE

	protected virtual void FREEZE_ENTER()
	{
		// Freezing halts both the action controller and the avatar animation and tints the skin.
		// FREEZE_EXIT resumes both.
		m_actionCtrl.Stop();
		m_avatar.AnimationStop();

		m_avatar.SHADER.SetSkinColor(new Color(0, 0.5f, 1), true);

		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(TM.position, eBUFF_FONT.FREEZE);
	}

	protected virtual void FREEZE_UPDATE()
	{
		
	}

	protected virtual void FREEZE_EXIT()
	{
		m_actionCtrl.Play();
		m_avatar.AnimationPlay();

		// Calls SetSkinColor with a different colour and the flag set to false, the reverse of the
		// call made in FREEZE_ENTER.
		m_avatar.SHADER.SetSkinColor(new Color(0, 0.25f, 1), false);
	}

	//=====================================
	// 공포 FEAR

	protected virtual void FEAR_ENTER()
	{
		// Starts running at half animation speed in a random direction, which is then renewed
		// every FEAR_STEP_TIME.
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("sfx_action_fear");

		m_pathFinder.Stop();
		m_actionCtrl.Load(m_actionIndex, "run", Ablility.RunActionSpeed * 0.5f);

		m_fearStepTime = FEAR_STEP_TIME;
		ProcessFearPosition();

        // The fear effect is created once and kept in m_goFearVFx. Later fears replay the same
        // particle, with a radius of half the attack range.
        if (null == m_goFearVFx)
        {
            string path = "vfx_fear_0001";
            m_goFearVFx = KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, KString.Format("vfx/{0}", path), "root", new Vector3(0f, 1.0f, 0f), 1f, 1f, -1.0f, true);

            var p = m_goFearVFx.GetComponent<KParticle>();

            if (null == p)
            {
                p = m_goFearVFx.AddComponent<KParticle>();
            }

            float radius = Ablility.AttackRange * 0.5f;
            p.Play(radius);
        }
        else
        {
            var p = m_goFearVFx.GetComponent<KParticle>();

            float radius = Ablility.AttackRange * 0.5f;
            p.Play(radius);
        }
    }

	/// <summary>
	/// While fear time remains, a new direction is picked each time the step timer runs out, adding
	/// 0.7 s and keeping any overshoot. The unit faces and moves that way at half run speed. After
	/// that it returns to STAND.
	/// </summary>
	protected virtual void FEAR_UPDATE()
	{
		if (0 < m_fearTime)
		{
			if (m_fearStepTime <= 0)
			{
				m_fearStepTime += FEAR_STEP_TIME;

				ProcessFearPosition();
			}

			m_fearStepTime -= KTime.deltaTime;

			gameObject.transform.rotation = Quaternion.LookRotation(m_fearDirection);

			SetMove(m_fearDirection, Ablility.RunSpeed * 0.5f);
		}
		else
		{
			SetNextState(eUNIT_STATE.STAND);
		}

		// The countdown is applied after the check, so the STAND request comes on the first update
		// after the time runs out.
		m_fearTime -= KTime.deltaTime;
	}

	protected virtual void FEAR_EXIT()
	{
        if (null != m_goFearVFx)
        {
            KParticle p = m_goFearVFx.GetComponent<KParticle>();

            p.Stop();
        }
    }

	/// <summary>
	/// Picks a random offset up to ±3 on x and z from the current position and keeps only the
	/// normalized direction to it.
	/// </summary>
	private void ProcessFearPosition()
	{
		Vector3 destine = gameObject.transform.position;
		
		float dx = UnityEngine.Random.Range(-3f, 3f);
		float dz = UnityEngine.Random.Range(-3f, 3f);

		destine.x = destine.x + dx;
		destine.z = destine.z + dz;

		m_fearDirection = destine - gameObject.transform.position;
		m_fearDirection.Normalize();
	}

	// KNOCK BACK

	protected virtual void KNOCKBACK_ENTER()
	{
		// The push lasts 0.1 s. KNOCKBACK_UPDATE moves the unit along m_knockbackDirection at
		// speed 30, and SetMove normalizes that direction.
		m_pathFinder.Stop();
		m_actionCtrl.Load(m_actionIndex, "stand", 1.0f);

		m_knockbackTime = 0.1f;
	}

	protected virtual void KNOCKBACK_UPDATE()
	{
		if (0 < m_knockbackTime)
		{
			const float power = 30;

			SetMove(m_knockbackDirection, power);
		}
		else
		{
			SetNextState(eUNIT_STATE.STAND);
		}

		m_knockbackTime -= KTime.deltaTime;
	}

	protected virtual void KNOCKBACK_EXIT()
	{
		m_pathFinder.Stop();
	}

	//=====================================
	// 사망 DIE

	protected virtual void DIE_ENTER()
	{
		// Hides both bars when death is entered; the state handler does nothing else here.
		m_avatar.SetVisibleHpBar(false);
		m_avatar.SetVisibelMpBar(false);
	}

	protected virtual void DIE_UPDATE()
	{
		
	}

	protected virtual void DIE_EXIT()
	{
		
	}

	//=====================================
	// 복귀 RETURN

	protected virtual void RETURN_ENTER()
	{
		
	}

	protected virtual void RETURN_UPDATE()
	{
		
	}

	protected virtual void RETURN_EXIT()
	{
		
	}

	//=====================================
	// 부활 RESURRECTION

	protected virtual void RESURRECTION_ENTER()
	{
		
	}

	protected virtual void RESURRECTION_UPDATE()
	{
		
	}

	protected virtual void RESURRECTION_EXIT()
	{
		
	}

	//=====================================
	// 도망 RUN_AWAY

	protected virtual void RUN_AWAY_ENTER()
	{
		
	}

	protected virtual void RUN_AWAY_UPDATE()
	{
		
	}

	protected virtual void RUN_AWAY_EXIT()
	{
		
	}
}
