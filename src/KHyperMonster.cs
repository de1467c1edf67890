/*
 * Monster variant whose stats come from per-monster data scaled by a per-level table, and whose
 * attack reach can be widened by a queued skill. InitAbility sets the base stats first. By grade
 * it then chooses normal or champion values and draws random buffs from the shared buff table.
 * Large units also get boss immunities and buffs, and last the unit's own fixed buffs are applied
 * through AgentBuff. Subclasses set m_activeSkillIndex and m_activeSkillRange to steer
 * IsInsideAttackRange toward a skill attack.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

public class KHyperMonster : KMonster
{
    /// <summary>
    /// A nonzero value means a skill is queued for the next attack; zero means a normal attack.
    /// </summary>
    protected int m_activeSkillIndex;
    /// <summary>
    /// A positive value replaces the ability attack range in IsInsideAttackRange; zero falls back
    /// to that range.
    /// </summary>
    protected float m_activeSkillRange;

    public    KHyperMonster() {}

    protected override bool IsInsideAttackRange ()
    {
        float range = 0f;

        if( m_activeSkillRange > 0f )
        {
            range = m_activeSkillRange;
        }
        else
        {
            range = Ablility.AttackRange;
        }

        // The explicit cast requires a non-null target that is a KUnit; any other type throws
        // InvalidCastException.
        KUnit targetUnit = (KUnit)m_targetActor;

        // Reach is the range plus the target's half size, compared in squared form to skip a
        // square root. For example, range 2 and half size 0.5 give 2.5, so a target 2.4 away (5.76
        // <= 6.25) is inside.
        float attackRange = targetUnit.Ablility.HalfSize + range;
        
        if( Vector3.SqrMagnitude(m_targetActor.transform.position - transform.position) <= ( attackRange * attackRange ) ) 
        {
            return true;
        }

        return false;
    }

    public override void InitAbility(int index)
    {
        m_index = index;

        KUnitData unitData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData(index);        
        m_actionIndex = unitData.m_actionIndex;

        if( null == m_ability )
        {
            m_ability = new KUnitAbility();
        }
   
        m_ability.m_size = unitData.m_size;

        // The level lookup reads m_ability.m_level, which this method does not assign, so the
        // level must already be set on the ability.
        KEnemyAbilityByLevel enemyAbilityByLevel = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnemyAbilityByLevel((int)m_ability.m_level);

        float baseAttack = enemyAbilityByLevel.m_attack;
        // Defense is derived from the level's base attack and the unit's DEF value, not from a
        // separate defense entry.
        m_ability.m_defense = KUtil.GetPercentValue(baseAttack, unitData.m_DEF);
        m_ability.m_magicDefense = 0f;
        m_ability.m_walkSpeed = unitData.m_walkSpeed;
        m_ability.m_runSpeed = unitData.m_runSpeed;
        m_ability.m_attackSpeed = unitData.m_ATKspeed;
        m_ability.m_sightDistance = unitData.m_sight;
        m_ability.m_attackRange = unitData.m_ATKrange;
        m_ability.m_skillRange = 0f;  
        m_ability.m_healReduceTime = 0f;
        m_ability.m_healReduce = 0f;
        m_ability.m_debuffAttackSpeed1 = 0f;
        m_ability.m_dodgeChance = unitData.m_dodgeChance;

        // Immunities are cleared first so a re-initialised unit does not keep old ones; the grade
        // and large-unit steps below may turn them back on.
        m_ability.m_immuneStun = false;
        m_ability.m_immuneFreez = false;
        m_ability.m_immunePull = false;
        m_ability.m_immuneKnockback = false;
        m_ability.m_ignorePerFear = 0f;
        m_ability.m_ignorePerKnockback = unitData.m_knockbackResist;

        // These collections are shared by the grade step and the large-unit step. They hold buffs
        // grouped by m_typeIndex and the type indices still available to draw.
        Dictionary<int, List<KBuffData>>    _quickBuffList = new Dictionary<int, List<KBuffData>>();
        List<int>                           _buffRandomRangeIndexList = new List<int>();

        // A grade not listed in this switch gets no HP or damage values set here and no grade
        // buffs.
        switch(m_unitGrade)
        {
            case eUNIT_GRADE.NORMAL:
            {
                float baseHp = enemyAbilityByLevel.m_hp;
                m_ability.HP = (float)KUtil.GetPercentValueDouble(baseHp, unitData.m_HP);
                
                baseAttack = enemyAbilityByLevel.m_attack;
                m_ability.m_attackMinDamage = KUtil.GetPercentValue(baseAttack, unitData.m_minATK);
                m_ability.m_attackMaxDamage = KUtil.GetPercentValue(baseAttack, unitData.m_maxATK);  
            }
            break;

            case eUNIT_GRADE.SPECIAL:
            {                
                float baseHp = enemyAbilityByLevel.m_championHp;
                m_ability.HP = (float)KUtil.GetPercentValueDouble(baseHp, unitData.m_HP);
                
                baseAttack = enemyAbilityByLevel.m_championAttack;
                m_ability.m_attackMinDamage = KUtil.GetPercentValue(baseAttack, unitData.m_minATK);
                m_ability.m_attackMaxDamage = KUtil.GetPercentValue(baseAttack, unitData.m_maxATK);  

                // Every buff flagged for hyper champions is grouped by its type index, so each
                // draw below picks a type first and then one buff of that type.
                foreach(KeyValuePair<int, KBuffData> keyVal in KMonoSingletonGeneratable<KDataManager>.Instance.m_buffDatas)
                {
                    KBuffData buffData = keyVal.Value;
                    
                    if(buffData.m_isHyperChampion == true )
                    {
                        List<KBuffData> buffList;
                        
                        if( !_quickBuffList.TryGetValue(buffData.m_typeIndex, out buffList ) )
                        {
                            buffList = new List<KBuffData>();            
                            _quickBuffList.Add(buffData.m_typeIndex, buffList);
                            _buffRandomRangeIndexList.Add(buffData.m_typeIndex);
                        }

                        buffList.Add(buffData);
                    }
                }

                // There are three draws, and each removes the chosen type from both the index list
                // and the dictionary, so no type is drawn twice. Integer Random.Range excludes its
                // upper bound, so the index stays within the current list.
                for(int i = 0; i < 3; ++i)
                {
                    int randomRangeIndex = UnityEngine.Random.Range(0, _buffRandomRangeIndexList.Count );
                    int randomIndex = _buffRandomRangeIndexList[randomRangeIndex];

                    _buffRandomRangeIndexList.Remove(randomIndex);

                    List<KBuffData> buffList;
                    _quickBuffList.TryGetValue(randomIndex, out buffList);

                    _quickBuffList.Remove(randomIndex);

                    int randomRange = UnityEngine.Random.Range(0, buffList.Count);
                    KBuffData buffData = buffList[randomRange];
                    buffList.Remove(buffData);

                    // Only nonzero values are forwarded. For example, a buff with value1 0 and
                    // value2 5 receives the single value 5.
                    List<ObscuredFloat> _values = new List<ObscuredFloat>();

                    if( 0f != buffData.m_value1 )
                    {
                        _values.Add(buffData.m_value1);
                    }

                    if( 0f != buffData.m_value2 )
                    {
                        _values.Add(buffData.m_value2);
                    }

                    AgentBuff.AddBuff(buffData.m_type, this, buffData.m_duration, _values);
                    // Each drawn buff type is posted to the chat manager as a debug message.
                    KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( KString.Format("Add Buff = {0}", buffData.m_type.ToString()));                    
                }

                // Above level 3000 the unit becomes immune to stun, freeze, pull and knockback and
                // attacks 50% faster. For example, attack speed 1.2 becomes 1.8.
                if( (int)m_ability.m_level > 3000 )
                {
                    m_ability.m_immuneStun = true;
                    m_ability.m_immuneFreez = true;
                    m_ability.m_immunePull = true;
                    m_ability.m_immuneKnockback = true;
                    m_ability.m_attackSpeed *= 1.5f;
                }
            }
            break;
            
            // Works the same as SPECIAL, but uses the unique-flagged buffs and four draws instead
            // of three.
            case eUNIT_GRADE.UNIQUE:
            {                
                float baseHp = enemyAbilityByLevel.m_championHp;
                m_ability.HP = (float)KUtil.GetPercentValueDouble(baseHp, unitData.m_HP);
                
                baseAttack = enemyAbilityByLevel.m_championAttack;
                m_ability.m_attackMinDamage = KUtil.GetPercentValue(baseAttack, unitData.m_minATK);
                m_ability.m_attackMaxDamage = KUtil.GetPercentValue(baseAttack, unitData.m_maxATK);  
                
                foreach(KeyValuePair<int, KBuffData> keyVal in KMonoSingletonGeneratable<KDataManager>.Instance.m_buffDatas)
                {
                    KBuffData buffData = keyVal.Value;

                    if(buffData.m_isHyperUnique == true )
                    {
                        List<KBuffData> buffList;
                        
                        if( !_quickBuffList.TryGetValue(buffData.m_typeIndex, out buffList ) )
                        {
                            buffList = new List<KBuffData>();            
                            _quickBuffList.Add(buffData.m_typeIndex, buffList);
                            _buffRandomRangeIndexList.Add(buffData.m_typeIndex);
                        }
                        
                        buffList.Add(buffData);
                    }
                }

                // Each of the four draws consumes one type index from the list along with its
                // dictionary group.
                for(int i = 0; i < 4; ++i)
                {
                    int randomRangeIndex = UnityEngine.Random.Range(0, _buffRandomRangeIndexList.Count );
                    int randomIndex = _buffRandomRangeIndexList[randomRangeIndex];
                    
                    _buffRandomRangeIndexList.Remove(randomIndex);

                    List<KBuffData> buffList;
                    _quickBuffList.TryGetValue(randomIndex, out buffList);

                    _quickBuffList.Remove(randomIndex);

                    int randomRange = UnityEngine.Random.Range(0, buffList.Count);
                    KBuffData buffData = buffList[randomRange];
                    buffList.Remove(buffData);

                    List<ObscuredFloat> _values = new List<ObscuredFloat>();

                    if( 0f != buffData.m_value1 )
                    {
                        _values.Add(buffData.m_value1);
                    }
                    
                    if( 0f != buffData.m_value2 )
                    {
                        _values.Add(buffData.m_value2);
                    }

                    AgentBuff.AddBuff(buffData.m_type, this, buffData.m_duration, _values);
                    KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( KString.Format("Add Buff = {0}", buffData.m_type.ToString()));                    
                }

                if( (int)m_ability.m_level > 3000 )
                {
                    m_ability.m_immuneStun = true;
                    m_ability.m_immuneFreez = true;
                    m_ability.m_immunePull = true;
                    m_ability.m_immuneKnockback = true;
                    m_ability.m_attackSpeed *= 1.5f;
                }
            }
            break;
        }

        // Large units get all four immunities regardless of grade or level, plus four boss buff
        // draws.
        if( 0 != unitData.m_isLarge )
        {
            m_ability.m_immuneStun = true;
            m_ability.m_immuneFreez = true;
            m_ability.m_immunePull = true;
            m_ability.m_immuneKnockback = true;

            // Groups not drawn in the grade step are still in the dictionary and index list, so
            // they remain eligible here. A boss buff whose type index is already present joins
            // that group.
            foreach(KeyValuePair<int, KBuffData> keyVal in KMonoSingletonGeneratable<KDataManager>.Instance.m_buffDatas)
            {
                KBuffData buffData = keyVal.Value;
                
                if(buffData.m_isBoss == true )
                {
                    List<KBuffData> buffList;
                    
                    if( !_quickBuffList.TryGetValue(buffData.m_typeIndex, out buffList ) )
                    {
                        buffList = new List<KBuffData>();            
                        _quickBuffList.Add(buffData.m_typeIndex, buffList);
                        _buffRandomRangeIndexList.Add(buffData.m_typeIndex);
                    }
                
                    buffList.Add(buffData);
                }
            }

            for(int i = 0; i < 4; ++i)
            {
                int randomRangeIndex = UnityEngine.Random.Range(0, _buffRandomRangeIndexList.Count );
                int randomIndex = _buffRandomRangeIndexList[randomRangeIndex];
                
                _buffRandomRangeIndexList.Remove(randomIndex);
                
                List<KBuffData> buffList;
                _quickBuffList.TryGetValue(randomIndex, out buffList);
                
                _quickBuffList.Remove(randomIndex);
                
                int randomRange = UnityEngine.Random.Range(0, buffList.Count);
                KBuffData buffData = buffList[randomRange];
                buffList.Remove(buffData);

                List<ObscuredFloat> _values = new List<ObscuredFloat>();
                
                if( 0f != buffData.m_value1 )
                {
                    _values.Add(buffData.m_value1);
                }
                
                if( 0f != buffData.m_value2 )
                {
                    _values.Add(buffData.m_value2);
                }
                
                AgentBuff.AddBuff(buffData.m_type, this, buffData.m_duration, _values);
                KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( KString.Format("Add Buff = {0}", buffData.m_type.ToString()));
            }
        }

        // The run-speed rate is set to 1 after the random buffs are added and before the unit's
        // fixed buffs.
        m_ability.m_runSpeedRate = 1f;

        // Every buff index listed in the unit data is applied, in list order, in addition to any
        // random buffs.
        for(int i = 0; i < unitData.m_buffs.Count; ++i)
        {
            int buffIndex = unitData.m_buffs[i];
            KBuffData buffData = KMonoSingletonGeneratable<KDataManager>.Instance.GetBuffData(buffIndex);

            List<ObscuredFloat> _values = new List<ObscuredFloat>();
            
            if( 0f != buffData.m_value1 )
            {
                _values.Add(buffData.m_value1);
            }
            
            if( 0f != buffData.m_value2 )
            {
                _values.Add(buffData.m_value2);
            }
            
            AgentBuff.AddBuff(buffData.m_type, this, buffData.m_duration, _values);
        }
    }
}
