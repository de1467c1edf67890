/*
 * Hyper monster AI that decides each tick whether the next attack is a skill, and overrides the
 * patrol, stand and attack states to use it. UpdateAI queues skill 1 when the target is beyond
 * FIRE_SHOT_LIMIT_RANGE. Otherwise it rolls for skill 2 or 3 from a shuffled stack that
 * ProcessPrepareSkills refills. Queuing sets m_activeSkillRange to 1000, which makes
 * IsInsideAttackRange pass so STAND moves to ATTACK. ATTACK_ENTER then plays the skill, clears the
 * queue and starts a 7 to 10 second cooldown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class KHyperMonsterFafnir : KHyperMonster
{
	const float			FIRE_SHOT_LIMIT_RANGE = 9f;

	const float 		SKILL_COOL_TIME_MIN = 7f;
	const float 		SKILL_COOL_TIME_MAX = 10f;

	const int 			SKILL_CHANCE = 50;	

    public    KHyperMonsterFafnir() {}

    public override void Tick ()
    {
        base.Tick();

        // The AI decision runs after the base tick, on every tick.
        UpdateAI();
    }

    private void UpdateAI()
    {
        ProcessPrepareSkills();

        if( true == IsValidTarget() )
        {
            // A new skill is chosen only when none is queued and the cooldown has run out.
            if( ( 0 == m_activeSkillIndex ) && ( m_skillCoolTime <= 0f ) )
            {
                Vector3 targetPos = m_targetActor.transform.position;
                Vector3 pos = transform.position;

                // The distance test is done by IsInsideDistanceEx against the 9 unit limit.
                if( false == KUtil.IsInsideDistanceEx(targetPos, pos, FIRE_SHOT_LIMIT_RANGE ))
                {
                    m_activeSkillIndex = 1;
                    m_activeSkillRange = 1000f;
                }
                else
                {
                    // Random.Range(0, 100) yields 0 to 99, so the check below passes for 50 of 100
                    // values. The roll repeats every tick until it passes.
                    int baseChance = UnityEngine.Random.Range((int)0, (int)100);
                    
                    if( SKILL_CHANCE > baseChance )
                    {				
                        if( m_skillCoolTime <= 0f )
                        {
                            // A random remaining slot is taken out of m_skillStack, so the stack
                            // is used up before ProcessPrepareSkills refills it.
                            int randomRange = UnityEngine.Random.Range(0, m_skillStack.Count);
                            int skillSlot = m_skillStack[randomRange];
                            m_skillStack.Remove(skillSlot);
                            m_activeSkillIndex = skillSlot;
                            m_activeSkillRange = 1000f;
                        }
                    }
                }
            }
        }

        // The cooldown counts down every tick, including while a skill is queued or no target
        // exists.
        if( m_skillCoolTime > 0f )
        {
            m_skillCoolTime -= KTime.deltaTime;
        }
    }

    protected override void PATROL_ENTER ()
    {
        // Each patrol leg lasts at most 3 to 5 seconds.
        m_patrolTime = UnityEngine.Random.Range(3f, 5f);

        const float RADIUS = 1f;

        float randomX = UnityEngine.Random.Range(-RADIUS, RADIUS);
        float randomZ = UnityEngine.Random.Range(-RADIUS, RADIUS);

        // Offsets span -4 to 4 on each axis around m_holdPos. For example, a draw of 0.5 becomes
        // 2.
        randomX *= 4f;
        randomZ *= 4f;

        Vector3 patrolPos = m_holdPos + new Vector3(randomX, 0f, randomZ);

        m_patrolToggle *= -1f;

        m_actionCtrl.Load(m_actionIndex, "walk", 1f );

        m_pathFinder.SetSpeed(Ablility.WalkSpeed);
        m_pathFinder.SetMove(patrolPos);
    }

    protected override void PATROL_UPDATE ()
    {
        m_pathFinder.Tick();

        m_patrolTime -= KTime.deltaTime;
        
        // A nearby champion is searched for every tick while patrolling, and finding one ends the
        // patrol.
        m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearChampion(this);

        if( null != m_targetActor )
        {
            SetNextState(eUNIT_STATE.TRACE);
        }
        else
        {
            // Patrol ends on arrival within 0.5 or when its time runs out, whichever comes first.
            if( m_pathFinder.IsReachedByDistance(0.5f) == true || m_patrolTime <= 0f )
            {
                SetNextState(eUNIT_STATE.STAND);
            }
        }
    }

	protected override void STAND_ENTER()
	{
        m_actionCtrl.Load(m_actionIndex, "stand", 1f);        

        m_shadow.gameObject.SetActive(true);

        // Starting the counter at 3 rather than 0 shortens the idle wait before patrolling by 3
        // seconds.
        m_standTime = 3f;

        AgentBuff.Active = true;
        // Entering stand turns buffs back on and clears invincibility.
        m_invincible = false;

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
				// The battle-start buff hook fires only when a target is newly acquired from
				// stand.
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
        // The stack is refilled only when it is empty.
        if( m_skillStack.Count > 0 )    
            return;
        
        List<int>       fillSlotList = new List<int>();
        
        fillSlotList.Add(2);
        fillSlotList.Add(3);
        
        // The loop runs once per entry in fillSlotList and moves a random remaining slot each
        // time, so the stack ends as 2,3 or 3,2.
        for(int i = fillSlotList.Count - 1; i >= 0; --i )
        {
            int randomRange = UnityEngine.Random.Range(0, fillSlotList.Count );
            int skillSlot = fillSlotList[randomRange];
            
            m_skillStack.Add(skillSlot);
            
            fillSlotList.RemoveAt(randomRange);
        }
    }

    protected override void ATTACK_ENTER ()
    {
        // Without a valid target, no action is loaded and the facing is left unchanged.
        if( false == IsValidTarget())
            return;
        
        transform.rotation = KUtil.GetRotationY(m_targetActor.transform.position, transform.position);
        
        if( 0 != m_activeSkillIndex )
        {
            m_actionCtrl.Load(m_actionIndex, KString.Format("skill_{0}", m_activeSkillIndex), Ablility.AttackActionSpeed);
            
            m_activeSkillIndex = 0;
            m_activeSkillRange = 0f;

            // Float Random.Range includes both ends, so the cooldown is 7 to 10 seconds.
            m_skillCoolTime = UnityEngine.Random.Range(SKILL_COOL_TIME_MIN, SKILL_COOL_TIME_MAX);
        }
        else
        {
            if(m_unitData.m_normalAttackCount > 1)
            {
                // This picks one of attack_0 to attack_{count-1}.
                int actionIndex = UnityEngine.Random.Range(0, m_unitData.m_normalAttackCount);

                m_actionCtrl.Load(m_actionIndex, KString.Format("attack_{0}", actionIndex), (float)Ablility.m_attackSpeed);

                // The delay is the inverse of attack speed; for example, speed 2 gives 0.5
                // seconds.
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
			// The unit leaves ATTACK once the action ends or no attack or skill sequence remains
			// in it.
			if( false == m_actionCtrl.IsContainSeq("attack") && false == m_actionCtrl.IsContainSeq("skill"))
			{
				SetNextState(eUNIT_STATE.STAND);		
			}
		}
	}
}
