/*
 * Enemy-side champion that adds path smoothing on init and starts in READY. It refills HP and MP
 * on reset and drops its automatic potion buffs when its abilities are cleared.
 */
using UnityEngine;

public class KEnemyChampion : KChampion 
{
    public KEnemyChampion() {}

    public override bool Init ()
    {
		base.Init();

        var modifier = gameObject.GetComponent<Pathfinding.SimpleSmoothModifier>();
        
        // The tuned values are applied only to a newly added modifier; an existing one keeps its
        // own settings.
        if (modifier == null)
        {            
            modifier = gameObject.AddComponent<Pathfinding.SimpleSmoothModifier>();
            modifier.maxSegmentLength = 1.5f;
            modifier.iterations = 4;
            modifier.strength = 0.5f;
        }

        ChangeUpdateImmediate(eUNIT_STATE.READY);

        return true;
    }

    public override void Reset()
    {
        m_ability.m_HP = m_ability.m_maxHP;
        m_ability.m_MP = m_ability.m_maxMP;
        // The bars are refreshed after the refill so the display matches the full values.
        Avatar.SetHpbarValue(m_ability.HpRate);
        Avatar.SetMpbarValue(m_ability.MpRate);
    }

	public override void Tick ()
    {
        base.Tick();
    }

    public override void ClearAbility()
    {
		base.ClearAbility();
		AgentBuff.ReleaseBuff(eBUFF_TYPE.AutoHpPotion);
		AgentBuff.ReleaseBuff(eBUFF_TYPE.AutoMpPotion);
	}
}
