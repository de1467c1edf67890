using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Enemy unit built from the monster table. It waits in READY high above its spot until the hero
/// comes into sight, drops in (GEN), then stands, patrols, chases and attacks the hero. When its HP
/// runs out it dies: the kill is counted, experience and drops are given on the field floors, the
/// owner's DoDestory is called and the unit is removed a moment later.
/// </summary>
public class KMonster : KUnit
{
	const float GEN_TIME			= 0.3f;
	const float REMOVE_DELAY		= 2f;

	public bool				m_isBoss;

	// Skill slots not used yet and the wait before the next skill (hyper monsters).
	protected List<int>		m_skillStack = new List<int>();
	protected float			m_skillCoolTime;

	float					m_genTime;

	public KMonster() { }

	/// <summary>
	/// Abilities from the monster table scaled by the level row; m_ability.m_level must already be
	/// set. The unit's fixed buffs are added last.
	/// </summary>
	public override void InitAbility(int index)
	{
		m_index = index;

		KUnitData unitData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData(index);
		if (null == m_unitData)
			m_unitData = unitData;

		m_actionIndex = unitData.m_actionIndex;

		if (null == m_ability)
		{
			m_ability = new KUnitAbility();
		}

		KEnemyAbilityByLevel enemyAbilityByLevel = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnemyAbilityByLevel((int)m_ability.m_level);

		float baseAttack = enemyAbilityByLevel.m_attack;
		float baseHp = enemyAbilityByLevel.m_hp;

		m_ability.m_size = unitData.m_size;
		m_ability.HP = (float)KUtil.GetPercentValueDouble(baseHp, unitData.m_HP);
		m_ability.m_attackMinDamage = KUtil.GetPercentValue(baseAttack, unitData.m_minATK);
		m_ability.m_attackMaxDamage = KUtil.GetPercentValue(baseAttack, unitData.m_maxATK);
		m_ability.m_defense = KUtil.GetPercentValue(baseAttack, unitData.m_DEF);
		m_ability.m_magicDefense = 0f;
		m_ability.m_walkSpeed = unitData.m_walkSpeed;
		m_ability.m_runSpeed = unitData.m_runSpeed;
		m_ability.m_runSpeedRate = 1f;
		m_ability.m_attackSpeed = unitData.m_ATKspeed;
		m_ability.m_sightDistance = unitData.m_sight;
		m_ability.m_attackRange = unitData.m_ATKrange;
		m_ability.m_skillRange = 0f;
		m_ability.m_dodgeChance = unitData.m_dodgeChance;
		m_ability.m_ignorePerKnockback = unitData.m_knockbackResist;

		// Large units ignore crowd control.
		bool large = 0 != unitData.m_isLarge;
		m_ability.m_immuneStun = large;
		m_ability.m_immuneFreez = large;
		m_ability.m_immunePull = large;
		m_ability.m_immuneKnockback = large;

		for (int i = 0; i < unitData.m_buffs.Count; ++i)
		{
			KBuffData buffData = KMonoSingletonGeneratable<KDataManager>.Instance.GetBuffData(unitData.m_buffs[i]);
			if (null == buffData)
				continue;

			List<ObscuredFloat> values = new List<ObscuredFloat>();
			if (0f != buffData.m_value1)
				values.Add(buffData.m_value1);
			if (0f != buffData.m_value2)
				values.Add(buffData.m_value2);

			AgentBuff.AddBuff(buffData.m_type, this, buffData.m_duration, values);
		}
	}

	/// <summary>
	/// Damage after defense and level revision, as KUnit takes it. A hit on an idle monster turns it on the attacker, and HP at 0
	/// sends it to DIE.
	/// </summary>
	public override float SetDamage(eELEMENT element, float damage, int attackerID, int level, bool critical, eATTAK_TYPE type = eATTAK_TYPE.MELEE)
	{
		if (false == IsPossibleDamage())
			return 0f;

		// Defense or resistance first, then the level difference, as for the hero.
		damage = CalculationElement(element, damage, attackerID, level, critical);
		damage = CalculationLevelRevision(element, damage, attackerID, level, critical);

		float applyDamage = base.SetDamage(element, damage, attackerID, level, critical, type);

		if (m_ability.m_HP <= 0)
		{
			SetNextState(eUNIT_STATE.DIE);
			if (null != DoDie)
				DoDie();

			return applyDamage;
		}

		if (m_currentState == eUNIT_STATE.STAND || m_currentState == eUNIT_STATE.PATROL)
		{
			KUnit attacker = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(attackerID);
			if (null != attacker && attacker.Team != Team && false == attacker.IsDie())
			{
				m_targetActor = attacker;
				SetNextState(eUNIT_STATE.TRACE);
			}
		}

		return applyDamage;
	}

	//=====================================
	// READY / GEN

	protected override void READY_ENTER()
	{
		m_actionCtrl.Load(m_actionIndex, "stand", 1f);
		Shadow.gameObject.SetActive(false);
	}

	/// <summary>
	/// Drops in once the hero is inside sight distance.
	/// </summary>
	protected override void READY_UPDATE()
	{
		if (null != KMonoSingletonGeneratable<KActorManager>.Instance.FindNearChampion(this))
		{
			SetNextState(eUNIT_STATE.GEN);
		}
	}

	/// <summary>
	/// The avatar falls from above onto the unit's spot for GEN_TIME, then the monster stands.
	/// </summary>
	protected override void GEN_ENTER()
	{
		m_genTime = 0f;
		iTween.MoveTo(Avatar.gameObject, iTween.Hash("position", TM.position, "time", GEN_TIME, "easetype", iTween.EaseType.easeInCubic));
	}

	protected override void GEN_UPDATE()
	{
		m_genTime += KTime.deltaTime;

		if (m_genTime >= GEN_TIME)
		{
			SetNextState(eUNIT_STATE.STAND);
		}
	}

	protected override void GEN_EXIT()
	{
		Avatar.gameObject.transform.localPosition = Vector3.zero;
		Shadow.gameObject.SetActive(true);
	}

	//=====================================
	// STAND

	protected override void STAND_ENTER()
	{
		m_pathFinder.Stop();
		m_actionCtrl.Load(m_actionIndex, "stand", 1f);

		Shadow.gameObject.SetActive(true);

		AgentBuff.Active = true;
		m_invincible = false;
	}

	protected override void STAND_UPDATE()
	{
		if (IsValidTarget())
		{
			if (IsInsideAttackRange())
			{
				if (IsPossibleAttack())
				{
					SetNextState(eUNIT_STATE.ATTACK);
				}
			}
			else
			{
				SetNextState(eUNIT_STATE.TRACE);
			}
			return;
		}

		m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearChampion(this);

		if (null != m_targetActor)
		{
			SetNextState(eUNIT_STATE.TRACE);
			AgentBuff.OnBattleStart();
			return;
		}

		m_standTime += KTime.deltaTime;

		if (m_standTime >= DEFINE.PATROL_WAIT_TIME)
		{
			m_standTime = 0f;
			SetNextState(eUNIT_STATE.PATROL);
		}
	}

	//=====================================
	// PATROL

	protected override void PATROL_UPDATE()
	{
		m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearChampion(this);

		if (null != m_targetActor)
		{
			SetNextState(eUNIT_STATE.TRACE);
			return;
		}

		base.PATROL_UPDATE();
	}

	//=====================================
	// TRACE

	protected override void TRACE_ENTER()
	{
		m_actionCtrl.Load(m_actionIndex, "run", Ablility.RunActionSpeed);
		m_pathFinder.SetSpeed(Ablility.RunSpeed);

		if (IsValidTarget())
		{
			m_pathFinder.SetMoveTarget(m_targetActor.transform);
		}
	}

	protected override void TRACE_UPDATE()
	{
		if (false == IsValidTarget())
		{
			m_targetActor = null;
			SetNextState(eUNIT_STATE.STAND);
			return;
		}

		m_pathFinder.Tick();

		if (IsInsideAttackRange())
		{
			if (IsPossibleAttack())
			{
				SetNextState(eUNIT_STATE.ATTACK);
			}
			else
			{
				SetNextState(eUNIT_STATE.STAND);
			}
			return;
		}

		// Speeds are set again each tick so buffs that change run speed take effect while chasing.
		m_actionCtrl.SetSequcenceSpeed(Ablility.RunActionSpeed);
		m_pathFinder.SetSpeed(Ablility.RunSpeed);
	}

	protected override void TRACE_EXIT()
	{
		m_pathFinder.Stop();
	}

	//=====================================
	// ATTACK

	protected override void ATTACK_ENTER()
	{
		if (false == IsValidTarget())
			return;

		transform.rotation = KUtil.GetRotationY(m_targetActor.transform.position, transform.position);

		// Data with several attack clips names them attack_0, attack_1 ...
		if (null != m_unitData && m_unitData.m_normalAttackCount > 1)
		{
			int actionIndex = UnityEngine.Random.Range(0, m_unitData.m_normalAttackCount);
			m_actionCtrl.Load(m_actionIndex, KString.Format("attack_{0}", actionIndex), (float)Ablility.m_attackSpeed);
		}
		else
		{
			m_actionCtrl.Load(m_actionIndex, "attack", (float)Ablility.m_attackSpeed);
		}

		// One attack period, e.g. speed 2 waits 0.5 s.
		m_attackDelayTime = 1f / (float)Ablility.m_attackSpeed;
	}

	protected override void ATTACK_UPDATE()
	{
		if (false == m_actionCtrl.IsActive())
		{
			SetNextState(eUNIT_STATE.STAND);
		}
		else if (false == m_actionCtrl.IsContainSeq("attack") && false == m_actionCtrl.IsContainSeq("skill"))
		{
			SetNextState(eUNIT_STATE.STAND);
		}
	}

	//=====================================
	// DIE

	protected override void DIE_ENTER()
	{
		base.DIE_ENTER();

		m_pathFinder.Stop();
		m_buffAgent.Active = false;
		m_targetActor = null;

		KUtil.SetLayer(gameObject, LayerMask.NameToLayer("IGNORE"), true);
		m_actionCtrl.Load(m_actionIndex, "die", 1f);
		Shadow.gameObject.SetActive(false);

		GiveReward();

		if (null != DoDestory)
		{
			DoDestory();
		}

		StartCoroutine(CoRemove());
	}

	/// <summary>
	/// Counts the kill; on the field floors also gives experience and drops gold and maybe an item.
	/// </summary>
	private void GiveReward()
	{
		KChampionInfo champInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;

		if (m_isBoss)
			champInfo.KillBoss();
		else
			champInfo.KillMonster(m_unitGrade);

		if (KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() != eSCENE_TYPE.GAME)
			return;

		int level = (int)m_ability.m_level;
		float exp = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnemyExp(level);
		if (null != m_unitData)
			exp = KUtil.GetPercentValue(exp, m_unitData.m_exp);

		if (exp > 0f)
			champInfo.AddExp((long)exp);

		Vector3 pos = TM.position;
		KMonoSingletonGeneratable<KItemGenerator>.Instance.MoneyDrop(pos, Mathf.Max(1, level));
		KMonoSingletonGeneratable<KItemGenerator>.Instance.ItemDrop(pos, false, false);
	}

	private IEnumerator CoRemove()
	{
		yield return new WaitForSeconds(REMOVE_DELAY);

		KMonoSingletonGeneratable<KActorManager>.Instance.RemoveUnit(this);
	}
}
