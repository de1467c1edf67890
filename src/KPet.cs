using UnityEngine;

/// <summary>
/// Mercenary (pet) that follows its master, the hero. It drops in at the floor start (GEN), stands
/// near the master and runs after it when it gets more than 4 units away. A plain pet also picks up
/// dropped items for the hero's bag; KBattlePet adds fighting.
/// </summary>
public class KPet : KUnit
{
	const float FOLLOW_START_DISTANCE	= 4f;
	const float FOLLOW_STOP_DISTANCE	= 2f;
	const float GEN_TIME				= 0.1f;

	protected KChampion						m_master;
	protected TypeDefine.W2MercenaryInfo	m_mercenaryInfo;

	public KPet() { }

	public KChampion Master
	{
		get { return m_master; }
		set { m_master = value; }
	}

	public TypeDefine.W2MercenaryInfo MercenaryInfo
	{
		get { return m_mercenaryInfo; }
		set { m_mercenaryInfo = value; }
	}

	/// <summary>
	/// Abilities from the pet table; m_ability.m_level must already be set.
	/// </summary>
	public override void InitAbility(int index)
	{
		m_index = index;

		KPetData petData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPetData(index);

		m_actionIndex = petData.m_actionIndex;

		if (null == m_ability)
		{
			m_ability = new KUnitAbility();
		}

		m_ability.m_size = petData.m_size;
		m_ability.HP = petData.m_HP;
		m_ability.m_walkSpeed = petData.m_walkSpeed;
		m_ability.m_runSpeed = petData.m_runSpeed;
		m_ability.m_attackSpeed = petData.m_ATKspeed;
		m_ability.m_sightDistance = petData.m_sight;
		m_ability.m_attackRange = petData.m_ATKrange;
		m_ability.m_pickupDistance = KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_pickupDistance;
		m_ability.m_runSpeedRate = (null != m_master) ? (float)m_master.Ablility.m_runSpeedRate * 1.5f : 1f;
	}

	public override void Tick()
	{
		base.Tick();

		UpdatePickup();
	}

	/// <summary>
	/// Picks up dropped items in reach while the hero's bag has room.
	/// </summary>
	public override void UpdatePickup()
	{
		if (false == m_autoAction || IsDie() || m_currentState == eUNIT_STATE.READY || m_currentState == eUNIT_STATE.GEN)
			return;

		KChampionInfo champInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
		if (false == champInfo.IsPossiblePickupItem())
			return;

		KMonoSingletonGeneratable<KActorManager>.Instance.FindPossiblePickupItem(this, m_ability.m_pickupDistance, champInfo.GetBagSlotRemainCount());
	}

	/// <summary>
	/// Called by iTween when the GEN drop-in ends: full HP, then stand.
	/// </summary>
	public void RecoveryHpMp()
	{
		m_ability.m_HP = m_ability.m_maxHP;
		m_ability.m_MP = m_ability.m_maxMP;

		if (m_currentState == eUNIT_STATE.GEN)
			SetNextState(eUNIT_STATE.STAND);
	}

	//=====================================
	// READY / GEN

	protected override void READY_ENTER()
	{
		SetVisibleAvatar(false);
	}

	protected override void GEN_ENTER()
	{
		SetVisibleAvatar(true);
		iTween.MoveTo(Avatar.gameObject, iTween.Hash("position", TM.position, "time", GEN_TIME, "easetype", iTween.EaseType.easeInOutQuart, "oncomplete", "RecoveryHpMp", "oncompletetarget", gameObject));
	}

	protected override void GEN_EXIT()
	{
		Shadow.gameObject.SetActive(true);
	}

	//=====================================
	// STAND

	protected override void STAND_ENTER()
	{
		m_pathFinder.Stop();
		m_actionCtrl.Load(m_actionIndex, "stand", 1f);
		Shadow.gameObject.SetActive(true);
	}

	protected override void STAND_UPDATE()
	{
		if (false == m_autoAction || null == m_master || m_master.IsDie())
			return;

		if (false == KUtil.IsInsideDistance(m_master.TM.position, TM.position, FOLLOW_START_DISTANCE))
		{
			SetNextState(eUNIT_STATE.FOLLOW);
		}
	}

	//=====================================
	// FOLLOW

	protected override void FOLLOW_ENTER()
	{
		m_actionCtrl.Load(m_actionIndex, "run", Ablility.RunActionSpeed);
		m_pathFinder.SetSpeed(Ablility.RunSpeed);

		if (null != m_master)
			m_pathFinder.SetMoveTarget(m_master.TM);
	}

	protected override void FOLLOW_UPDATE()
	{
		if (null == m_master || m_master.IsDie())
		{
			SetNextState(eUNIT_STATE.STAND);
			return;
		}

		m_pathFinder.Tick();

		if (KUtil.IsInsideDistance(m_master.TM.position, TM.position, FOLLOW_STOP_DISTANCE))
		{
			SetNextState(eUNIT_STATE.STAND);
		}
	}

	protected override void FOLLOW_EXIT()
	{
		m_pathFinder.Stop();
	}

	//=====================================
	// SUCCESS

	protected override void SUCCESS_ENTER()
	{
		m_pathFinder.Stop();
		m_actionCtrl.Load(m_actionIndex, "stand", 1f);
	}
}
