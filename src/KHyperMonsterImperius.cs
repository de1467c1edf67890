/*
 * Hyper monster AI with the same skill choice as KHyperMonsterFafnir, but with an 8 unit limit for
 * skill 1 and its own stand, trace and attack states. A queued skill widens the attack range to
 * 1000, so both STAND_UPDATE and TRACE_UPDATE switch to ATTACK. There the skill plays and the 7 to
 * 10 second cooldown starts. TRACE_ENTER and TRACE_UPDATE chase the target at run speed and fall
 * back to STAND when it is lost.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class KHyperMonsterImperius : KHyperMonster
{
	const float			FIRE_SHOT_LIMIT_RANGE = 8f;
	
	const float 		SKILL_COOL_TIME_MIN = 7f;
	const float 		SKILL_COOL_TIME_MAX = 10f;
	
	const int 			SKILL_CHANCE = 50;

    public    KHyperMonsterImperius() {}

    public override void Tick ()
    {
        base.Tick();

        UpdateAI();
    }

    private void UpdateAI()
    {
        ProcessPrepareSkills();

        if( true == IsValidTarget() )
        {
            // A skill is chosen only with none queued and an expired cooldown. Skill 1 is queued
            // when IsInsideDistanceEx finds the target beyond 8 units; otherwise a 50-in-100 roll
            // draws skill 2 or 3 from the stack.
            if( ( 0 == m_activeSkillIndex ) && ( m_skillCoolTime <= 0f ) )
            {
                Vector3 targetPos = m_targetActor.transform.position;
                Vector3 pos = transform.position;

                if( false == KUtil.IsInsideDistanceEx(targetPos, pos, FIRE_SHOT_LIMIT_RANGE ) )
                {
                    m_activeSkillIndex = 1;
                    m_activeSkillRange = 1000f;
                }
                else
                {
                    int baseChance = UnityEngine.Random.Range((int)0, (int)100);
                    
                    if( SKILL_CHANCE > baseChance )
                    {				
                        if( m_skillCoolTime <= 0f )
                        {
                            int randomRange = UnityEngine.Random.Range(0, m_skillStack.Count);
                            int skillSlot = m_skillStack[randomRange];
                            // Removing the slot means each slot is used once per refill of the
                            // stack.
                            m_skillStack.Remove(skillSlot);
                            m_activeSkillIndex = skillSlot;
                            m_activeSkillRange = 1000f;
                        }
                    }
                }
            }
        }

        // The cooldown ticks down every tick, whether or not a target exists.
        if( m_skillCoolTime > 0f )
        {
            m_skillCoolTime -= KTime.deltaTime;
        }
    }

	protected override void STAND_ENTER()
	{
        m_actionCtrl.Load(m_actionIndex, "stand", 1f);        
        m_shadow.gameObject.SetActive(true);

        // Starting at 3 shortens the idle wait before patrolling by 3 seconds. Unlike the stand
        // entry in KHyperMonsterFafnir, invincibility is not cleared here.
        m_standTime = 3f;
        AgentBuff.Active = true;

        ProcessPrepareSkills();
	}

	protected override void STAND_UPDATE()
	{
		if( IsValidTarget())
		{
			if(IsInsideAttackRange())
			{
				if( IsPossibleAttack() )
				{
					SetNextState(eUNIT_STATE.ATTACK);
				}
			}
			else
			{
				SetNextState(eUNIT_STATE.TRACE);
			}
		}
		else
		{
			m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearChampion(this);
			
			if( m_targetActor != null)
			{
				SetNextState(eUNIT_STATE.TRACE);
				// The battle-start buff hook fires when a target is picked up from stand.
				AgentBuff.OnBattleStart();
			}
			else
			{
				m_standTime += KTime.deltaTime;
				
				if(m_standTime >= DEFINE.PATROL_WAIT_TIME)
				{
					m_standTime = 0f;
					
					SetNextState(eUNIT_STATE.PATROL);
				}
			}
		}
	}

    private void ProcessPrepareSkills()
    {
        // The stack is refilled only when empty, with slots 2 and 3 in random order.
        if( m_skillStack.Count > 0 )    
            return;

		List<int>       fillSlotList = new List<int>();

		fillSlotList.Add(2);
		fillSlotList.Add(3);

        for(int i = fillSlotList.Count - 1; i >= 0; --i )
        {
			int randomRange = UnityEngine.Random.Range(0, fillSlotList.Count );
			int skillSlot = fillSlotList[randomRange];
			
			m_skillStack.Add(skillSlot);

			fillSlotList.RemoveAt(randomRange);
        }
    }

	protected override void TRACE_ENTER ()
	{
		// Rage is switched on each time tracing starts.
		m_activeRage = true;
		m_actionCtrl.Load(m_actionIndex, "run", Ablility.RunActionSpeed );
		m_pathFinder.SetSpeed(Ablility.RunSpeed);
		
		if( true == IsValidTarget() )
		{
			// The path follows the target's transform rather than a fixed point, so it keeps up as
			// the target moves.
			m_pathFinder.SetMoveTarget(m_targetActor.transform);
		}
	}
	
	protected override void TRACE_UPDATE ()
	{
		if( false == IsValidTarget() )
		{
			SetNextState(eUNIT_STATE.STAND);
			
			return;
		}
		
		m_pathFinder.Tick();
		
		if(IsInsideAttackRange())
		{
			// The state change is only requested here; the speed refresh below still runs this
			// tick.
			SetNextState(eUNIT_STATE.ATTACK);			
		}
		
		// Speeds are reapplied every tick, so changes to the run ability values take effect while
		// chasing.
		m_actionCtrl.SetSequcenceSpeed(Ablility.RunActionSpeed);
		m_pathFinder.SetSpeed(Ablility.RunSpeed);
	}

    protected override void ATTACK_ENTER ()
    {
       	if( false == IsValidTarget())
			return;
		
		transform.rotation = KUtil.GetRotationY(m_targetActor.transform.position, transform.position);

		// A queued skill plays its skill_N action, is cleared and starts a 7 to 10 second
		// cooldown. Otherwise a normal attack sets the delay to 1 / attack speed, for example 0.5
		// seconds at speed 2.
		if( 0 != m_activeSkillIndex )
		{
			m_actionCtrl.Load(m_actionIndex, KString.Format("skill_{0}", m_activeSkillIndex), Ablility.AttackActionSpeed);
			
			m_activeSkillIndex = 0;
			m_activeSkillRange = 0f;
			
			m_skillCoolTime = UnityEngine.Random.Range(SKILL_COOL_TIME_MIN, SKILL_COOL_TIME_MAX);
		}
		else
		{
			if(m_unitData.m_normalAttackCount > 1)
			{
				int actionIndex = UnityEngine.Random.Range(0, m_unitData.m_normalAttackCount);

				m_actionCtrl.Load(m_actionIndex, KString.Format("attack_{0}", actionIndex), (float)Ablility.m_attackSpeed);
				
				m_attackDelayTime = 1f / (float)Ablility.m_attackSpeed;
			}
			else
			{
				m_actionCtrl.Load(m_actionIndex, "attack", (float)Ablility.m_attackSpeed);
				
				m_attackDelayTime = 1f / (float)Ablility.m_attackSpeed;
			}
		}
    }

	protected override void ATTACK_UPDATE ()
	{
		if( false == m_actionCtrl.IsActive() )
		{
			SetNextState(eUNIT_STATE.STAND);		
		}
		else
		{
			// The unit returns to STAND when the action ends or no attack or skill sequence is
			// left in it.
			if( false == m_actionCtrl.IsContainSeq("attack") && false == m_actionCtrl.IsContainSeq("skill"))
			{
				SetNextState(eUNIT_STATE.STAND);		
			}
		}
	}
}
