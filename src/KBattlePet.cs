/*
 * A battle pet builds its stats from its pet data record and its master's ability, then runs a
 * state machine that decides what it does each frame. STAND and FOLLOW look for enemies within
 * sight and move to ATTACK or TRACE. TRACE chases a target and switches to a new one after a
 * second out of range. ATTACK and SKILL hand back to STAND when their animation ends. InitAbility
 * reads m_master and creates m_ability when it is missing, and SetAttackAbility later writes
 * damage into m_ability and can then apply the buffs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Battle용 펫 클래스
/// </summary>
public class KBattlePet : KPet
{
	protected int m_specialAttackCount;
	protected int m_currAttackCount;
    protected int m_specialAttackPer;

    protected bool m_isSpecialAttackIsFrez;
    protected bool m_isSpecialAttackIsCorrosion;

	protected float m_smontionTime;

	/// <summary>
	/// Seconds left in TRACE before the pet looks for a new nearest enemy. TRACE_ENTER resets it to
	/// 1, and so does each successful retarget.
	/// </summary>
	float m_targetChangeTime = 1.0f;

	protected int m_attackIndex;
	
	public KBattlePet() : base()
	{
	}
	
	public override bool Init()
	{
		base.Init();
		return true;
	}
	
	public override void Tick()
	{
		base.Tick();
	}
    
	/// <summary>
	/// Clears every current buff first, so calling this again replaces the buffs instead of
	/// stacking them. Buff ID 0 marks an empty slot among the three. Zero values are dropped, so
	/// parameters shift forward: value1 0 and value2 5 gives the list [5].
	/// </summary>
	public void SetBuff()
	{
		KPetData petData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPetData( m_index );
		AgentBuff.ReleaseAllBuff();
        for (int i = 0; i < 3; i++)
        {

            int buffID = petData.m_buff[i];
            if (buffID == 0)
                continue;

            KBuffData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetBuffData( buffID);

            if (data != null){
                List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> obscuredParams = new List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat>();

                if (data.m_value1 != 0)
                    obscuredParams.Add(data.m_value1);
                if (data.m_value2 != 0)
                    obscuredParams.Add(data.m_value2);
    
                AgentBuff.AddBuff( data.m_type, this, data.m_duration, obscuredParams,false);
            }
        }
		
	}

    public void SetAttackAbility( int currentFloor, bool isBuffSet )
    {
        // Floor 0 is treated as 1 so that the level/floor division below never divides by zero.
        if ( currentFloor == 0 ){
            currentFloor = 1;
        }

        // 펫 육성 계산   lv/층수 * (max,min)damge * 캐릭터 damge  ( 2배까지만 )  
        float petLevel = (int)m_ability.m_level;
        // For example, level 5 on floor 2 gives 2.5, which is capped to 2.0, while level 3 on
        // floor 6 gives 0.5. The level is cast to int first, so any fraction is dropped.
        float updratePower = (float)(petLevel / (float)currentFloor);
        if (updratePower > 2.0f){
            updratePower = 2.0f;
        }

        m_ability.m_attackMinDamage = (float)m_master.Ablility.m_realAttackMinDamage * updratePower;
        m_ability.m_attackMaxDamage = (float)m_master.Ablility.m_realAttackMaxDamage * updratePower;

        float chance = (float)m_master.Ablility.CriticalChance;
		float cDamage = (float)m_master.Ablility.CriticalDamage;

        // The real damage also folds in the master's critical damage and critical chance as a
        // percent. For example, a real minimum of 100, critical damage 1.5, chance 20 and ratio
        // 0.5 gives 100 * 1.5 * 0.2 * 0.5 = 15.
        float realMin = m_master.Ablility.m_realAttackMinDamage * cDamage  * (chance / 100f) * updratePower;
		float realMax =  m_master.Ablility.m_realAttackMaxDamage * cDamage * (chance / 100f) * updratePower;

        m_ability.m_realAttackMinDamage = (float)realMin;
		m_ability.m_realAttackMaxDamage = (float)realMax;

        // 버프 세팅 stat 세팅 완료후 버프 추가 
        if( isBuffSet ){
           SetBuff();
        }
    }

	/// <summary>
	/// Uses m_master.Ablility for the run speed rate, so the master must already be assigned. Skill
	/// range and pickup distance are fixed here rather than read from data.
	/// </summary>
	public override void InitAbility(int index)
	{
		m_index = index;

        KPetData petData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPetData(index);
		
		m_actionIndex = petData.m_actionIndex;
	
		if (m_ability ==  null){
			m_ability = new KUnitAbility();
		}
        m_ability.m_size                = (float)petData.m_size;
		m_ability.HP                    = petData.m_HP;
		m_ability.m_walkSpeed           = (float)petData.m_walkSpeed;
		m_ability.m_runSpeed            = (float)petData.m_runSpeed;
		m_ability.m_attackSpeed			= (float)petData.m_ATKspeed;
		m_ability.m_sightDistance		= (float)petData.m_sight;
		m_ability.m_attackRange			= (float)petData.m_ATKrange;
		m_ability.m_skillRange			= (float)2.0f;
		m_ability.m_pickupDistance		= (float)0.0f;
        m_ability.m_runSpeedRate        = (float)m_master.Ablility.m_runSpeedRate * 1.5f;
	}
	
	/// <summary>
	/// Left empty, so this pet does nothing in the base pickup update.
	/// </summary>
	public override void UpdatePickup()
	{
	}

	public override void PlayPickupSound()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_cat_0001");
	}
	
	/// <summary>
	/// 상태 변경
	/// </summary>
	/// <param name="state"></param>
	public override void SetNextState(eUNIT_STATE state)
	{
		base.SetNextState(state);
	}    

	
	#region STAND
	protected override void STAND_ENTER()
	{
	    m_actionCtrl.Load(m_index, "stand", 1f);
	    m_shadow.gameObject.SetActive(true);
	}
	
	protected override void STAND_UPDATE()
	{
        // GetChampion is checked for null before IsDie. Returning here skips the enemy search, so
        // while the champion is dead the pet neither attacks nor follows.
        if( KMonoSingletonGeneratable<KActorManager>.Instance.GetChampion() && KMonoSingletonGeneratable<KActorManager>.Instance.GetChampion().IsDie()){
            // 주인 캐릭터가 죽으면 팻도 대기 상태로 전환 
            SetNextState( eUNIT_STATE.STAND );
            return;
        }

		// Only enemies within sight are found. A target in range attacks only when
		// IsPossibleAttack allows it, and otherwise the pet stays in STAND. With no enemy, the pet
		// follows once it is more than 4 units from its master.
		m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemeyBySight(this,(float)Ablility.m_sightDistance);

		if (m_targetActor != null){
			if (IsValidTarget()){
				if ( IsInsideAttackRange() ) {
					if( IsPossibleAttack() ){
						SetNextState(eUNIT_STATE.ATTACK);
					}
				}
				else {
					// 추적
					SetNextState( eUNIT_STATE.TRACE );
				}
			}
		}
        else {
            // 주인 멀면 추격 
            if (!KUtil.IsInsideDistance(m_master.TM.position,TM.position,4.0f)){
                SetNextState(eUNIT_STATE.FOLLOW);
            }
        }
    }
	
	#endregion
	
	#region ATTACK
	
	protected override void ATTACK_ENTER()
	{
		// When the target is invalid, no attack action is loaded, so ATTACK_UPDATE sends the pet
		// back to STAND once the current sequence holds neither attack nor skill.
		if (IsValidTarget() == false)
			return;
			
		transform.rotation = KUtil.GetRotationY(m_targetActor.transform.position, transform.position);
		m_actionCtrl.Load(m_index, "attack", Ablility.AttackActionSpeed);
		
		// The delay is the inverse of the action speed, so a speed of 2 gives a delay of 0.5.
		m_attackDelayTime = 1.0f / Ablility.AttackActionSpeed;

		OnBuffAction();
    }	
	
	protected override void ATTACK_UPDATE()
	{
		// Attack ends as soon as the action controller stops or no longer holds an "attack" or
		// "skill" sequence.
		if (!m_actionCtrl.IsActive())
		{
			SetNextState(eUNIT_STATE.STAND);
		}
		else if (!m_actionCtrl.IsContainSeq("attack") && !m_actionCtrl.IsContainSeq("skill"))
		{
			SetNextState(eUNIT_STATE.STAND);
		}

	}	
	#endregion	
	


	#region SKILL
	protected override void SKILL_ENTER()
	{
		if (IsValidTarget() == false)
				return;
				
		transform.rotation = KUtil.GetRotationY(m_targetActor.transform.position, transform.position);
		// Unlike ATTACK, the raw attack speed is used both as the playback speed and as the delay.
		m_actionCtrl.Load(m_index, "skill", (float)Ablility.m_attackSpeed);
		
		m_attackDelayTime = (float)Ablility.m_attackSpeed;
	}	
	
	protected override void SKILL_UPDATE()
	{
		if (!m_actionCtrl.IsActive())
		{
			SetNextState(eUNIT_STATE.STAND);
		}
		else if (!m_actionCtrl.IsContainSeq("attack") && !m_actionCtrl.IsContainSeq("skill"))
		{
			SetNextState(eUNIT_STATE.STAND);
		}

	}		
	
		#endregion	
		
		#region GEN

	protected override void GEN_ENTER()
	{
		float flyingTime = 0.1f;
		// The avatar is tweened to the pet's own position over 0.1 seconds. When the tween
		// completes, RecoveryHpMp is called on this object.
		iTween.MoveTo(Avatar.gameObject, iTween.Hash("position", TM.position, "time", flyingTime, "easetype", iTween.EaseType.easeInOutQuart, "oncomplete", "RecoveryHpMp", "oncompletetarget", this.gameObject));

        SetVisibleAvatar(true);
	}
	
	protected override void GEN_UPDATE()
	{
		
	}
	
	protected override void GEN_EXIT()
	{
		// Restores the automatic action that SUCCESS_ENTER turns off.
		m_autoAction = true;
		Shadow.gameObject.SetActive(true);
	}	
	#endregion


	
	#region FOLLOW
	
	protected override void FOLLOW_ENTER()
	{
		m_actionCtrl.Load(m_index, "run", Ablility.RunActionSpeed);
		m_pathFinder.SetSpeed(Ablility.RunSpeed);
		// The path target is the master's transform, so the path keeps tracking the master as it
		// moves.
		m_pathFinder.SetMoveTarget(m_master.TM);
	}
	
	protected override void FOLLOW_UPDATE()
	{
		// Within 2 units of the owner the pet slows to walk speed and returns to STAND; STAND's
		// 4-unit check decides when following starts again.
		if (KUtil.IsInsideDistance(m_master.TM.position,TM.position,2.0f))
		{
			m_pathFinder.SetSpeed(Ablility.WalkSpeed);
			SetNextState(eUNIT_STATE.STAND);
			return;
		}

		
		// The path advances before the enemy search, so enemies found while following trigger
		// ATTACK or TRACE just as they do in STAND.
		m_pathFinder.Tick();
		
		// 전투 펫은 가깝고 멀고 가 없이 계속 추적 
        m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemeyBySight(this,(float)Ablility.m_sightDistance);

        if (m_targetActor != null)
        {
            if (IsValidTarget())
            {
                if ( IsInsideAttackRange() ) {
                    if( IsPossibleAttack() ){
                        SetNextState(eUNIT_STATE.ATTACK);
                    }
                }
                else {
                    // 추적
                    SetNextState( eUNIT_STATE.TRACE );
                }
            }
        }
	}
	
	#endregion	
	
	
	#region TRACE
	
	protected override void TRACE_ENTER()
	{
		m_actionCtrl.Load(m_index, "run", Ablility.RunActionSpeed);
		m_pathFinder.SetSpeed(Ablility.RunSpeed);
		// With no target, the path finder keeps its previous move target.
		if( null != m_targetActor )
		{
			m_pathFinder.SetMoveTarget(m_targetActor.transform);
		}
		
		m_targetChangeTime = 1.0f;
	}
	
	protected override void TRACE_UPDATE()
	{
		if (IsValidTarget() == false){
			SetNextState(eUNIT_STATE.STAND);
			return;
		}
		
		m_pathFinder.Tick();
		
		if (IsInsideAttackRange()){
			if( IsPossibleAttack() ){
				SetNextState(eUNIT_STATE.ATTACK);
			}
			return;
		}
		else {
			// 타겟과의 거리 판단 했는데 멀어지면 다른 타겟을 찾음 
			m_targetChangeTime -= KTime.deltaTime;
			if (m_targetChangeTime <= 0)
			{
				m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey(this);
				
				if (null != m_targetActor)
				{
					m_pathFinder.SetMoveTarget(m_targetActor.transform);
					m_targetChangeTime = 1.0f;
				}

			}
		}
		
		// Speeds are applied again every frame, so any change to the run speed takes effect during
		// the chase.
		m_actionCtrl.SetSequcenceSpeed(Ablility.RunActionSpeed);
		m_pathFinder.SetSpeed(Ablility.RunSpeed);
	}
	
	#endregion


	#region SUCCESS

	protected override void SUCCESS_ENTER()
	{
		// Stops automatic actions and leaves the pet standing until GEN_EXIT turns them back on.
		m_autoAction = false;
		m_actionCtrl.Load(m_index, "stand", 1f);
	}

	protected override void SUCCESS_UPDATE()
	{
	}

	protected override void SUCCESS_EXIT()
	{
	}

	#endregion


}
