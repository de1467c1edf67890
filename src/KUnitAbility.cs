using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

public class KAbility
{ }

/// <summary>
/// Holds a unit's combat stats in obscured types; the getters below combine base values with buff
/// percentages at read time.
/// </summary>
public class KUnitAbility : KAbility
{
	#region 기본정보
	public ObscuredInt	m_level				;
	public ObscuredFloat	m_itemSTR			;
	public ObscuredFloat	m_itemDEX			;
	public ObscuredFloat	m_itemVIT			;
	public ObscuredFloat	m_itemINT			;
	public ObscuredFloat	m_maxHP				;
	public ObscuredFloat	m_saveMaxHP				;
	public ObscuredFloat	m_addHpPer			;
	public ObscuredFloat	m_addMpPer			;
	public ObscuredFloat	m_regenerationHP	;
	public ObscuredFloat	m_regenerationMP	;
	public ObscuredFloat 	m_timeScale = 1;

	public ObscuredFloat 	m_attackMinDamage	;
	public ObscuredFloat 	m_attackMaxDamage	;
	public ObscuredFloat 	m_realAttackMinDamage	;
	public ObscuredFloat 	m_realAttackMaxDamage	;
	public ObscuredFloat 	m_weaponDamage	;
	public ObscuredFloat 	m_changeIntToDamage	;
	public ObscuredFloat 	m_skillDamage		;

	public ObscuredInt	m_barrierCount		;

	public ObscuredFloat 	m_saveDefense		;
	public ObscuredFloat 	m_defense			;

	public ObscuredFloat 	m_walkSpeed         ;
	public ObscuredFloat 	m_runSpeed          ;
	public ObscuredFloat 	m_addAttackPercent  ;
	public ObscuredFloat 	m_attackSpeed       ;
	public ObscuredFloat 	m_baseAttackSpeed       ;
	public ObscuredFloat 	m_maxMP       ;
	public ObscuredFloat 	m_sightDistance		;
	public ObscuredFloat 	m_attackRange		;
	public ObscuredFloat 	m_limitRangePer		;
	public ObscuredFloat 	m_limitRangeDamagePer		;
	public ObscuredFloat 	m_skillRange		;
	public ObscuredFloat	m_size				;
	public ObscuredFloat	m_pickupDistance	;
	public ObscuredFloat 	m_attackRating      ;
	public ObscuredFloat 	m_dodgeChance       ;
	public ObscuredFloat 	m_criticalChance    ;
	public ObscuredFloat	m_criticalDamage	;
	public ObscuredFloat	m_saveCriticalDamage	;
	public ObscuredFloat 	m_expBonus          ;
	public ObscuredFloat	m_goldBonus         ;
	public ObscuredFloat	m_fireDamage		;
	public ObscuredFloat	m_coldDamage		;
	public ObscuredFloat	m_lightningDamage	;
	public ObscuredFloat	m_poisonDamage		;
	public ObscuredFloat 	m_saveMagicDefense		;
	public ObscuredFloat 	m_magicDefense		;
	public ObscuredFloat 	m_tenacity			;
	public ObscuredFloat 	m_reduceDamage		;
	public ObscuredFloat 	m_reduceMissileDamage		;
	public ObscuredFloat 	m_reduceMeleeDamage		;
	public ObscuredFloat 	m_pvpDamageIncrease		;
	public ObscuredFloat 	m_pvpDamageReduce		;
	public ObscuredFloat 	m_pvpIgnoreCCPer		;
	public ObscuredFloat 	m_pvpReduceMissileDamage		;
	public ObscuredFloat 	m_ignorePerFear		;
	public ObscuredFloat 	m_luck				;
	public ObscuredFloat 	m_missileBounce     ;

	public ObscuredBool 	m_immuneStun		;
	public ObscuredBool 	m_immuneFreez		;
	public ObscuredBool 	m_immunePull		;
	public ObscuredBool 	m_immuneKnockback		;
	public ObscuredBool 	m_criticlaMaxDamage		;

	public ObscuredFloat 	m_onceIncreaseDamage	;

	public ObscuredFloat 	m_potionRecoveryPer		;	// 포션 회복율
	public ObscuredFloat 	m_buffAddDamagePer		;	// 버프 데미지 증가율
	public ObscuredFloat 	m_buffAddDamagePer2		;	// 버프 데미지 증가율
	public ObscuredFloat 	m_buffAddDamagePer3		;	// 버프 데미지 증가율
	public ObscuredFloat 	m_buffChargeDamagePer		;	// 정타 데미지 증가율
	public ObscuredFloat 	m_buffDefReducePer1			;	// 디펜스 감소 버프
	public ObscuredFloat 	m_buffDefReducePer2			;	// 디펜스 감소 버프
	public ObscuredFloat 	m_buffDefIncreasePer1		;	// 디펜스 증가 버프
	public ObscuredFloat 	m_buffDefIncreasePer2		;	// 디펜스 증가 버프
	public ObscuredFloat 	m_buffAttackSpeed1			;	// 공격 속도
	public ObscuredFloat 	m_buffAttackSpeed2			;	// 초월자 공격속도도
	public ObscuredFloat 	m_buffAttackRange			;	// 공격 거리
	public ObscuredFloat 	m_buffCriticalChance		;	// 준 크리 추가수치
	public ObscuredFloat 	m_buffCriticalDamage		;	// 준 크리 데미지 추가수치
	public ObscuredFloat 	m_debuffAttackSpeed1		;	// 공격 속도 디버프


	public ObscuredFloat 	m_healReduceTime		;	// 힐 감소 시간
	public ObscuredFloat 	m_healReduce		;				// 힐 감소 수치
	public ObscuredFloat 	m_useMpRatio		;				// 마나 소모량 조절 스킬 사용 후 마나량 = Mana - (Mana X m_useMpRatio / 100);	
	public ObscuredFloat 	m_floorRecovery		;			// 층 마나 회복 스킬사용x 체력or마나 값 = Max - (Max X m_floorRecovery / 100);

	public ObscuredFloat	m_lastDefensePer		;	// 보호자 방어력 퍼센테이지
	public ObscuredFloat	m_lastResistPer			;	// 보호자 저항력 퍼센테이지

	public ObscuredFloat m_runSpeedRate			;		// 이동 속도 배율

	public List<KOption> m_setOptions = new List<KOption>();
	public List<KOption> m_ItemBookOptions = new List<KOption>();
	public List<KOption> m_mileageBuffOptions = new List<KOption>();
	#endregion

	#region 액티브정보
	public ObscuredFloat	m_HP;
	public ObscuredFloat	m_MP;
	public ObscuredFloat	m_stunRate;
	public ObscuredFloat	m_stunTime;
	public ObscuredFloat	m_freezRate;
	public ObscuredFloat	m_freezTime;
	#endregion


	// 포션
	public ObscuredFloat	m_coolTimePotionReduce;			//	포션 쿨타임 감소시간
	public ObscuredFloat	m_maxCoolTimePotion;			//	최대 쿨타임 감소시간
	public ObscuredFloat	m_coolTimeHpPotion;				//	HP포션 최종 쿨타임 감소시간
	public ObscuredFloat	m_coolTimeMpPotion;				//	MP포션 최종 쿨타임 감소시간

	public ObscuredFloat	m_packageMultipleExp;		//패키지 경험치 배수
	public ObscuredFloat	m_packageMultipleGold;		//패키지 획득 골드 배수
	public ObscuredFloat	m_packageMultipleExpGold;

	public ObscuredBool		m_isMobius;					//	뫼비우스의 띠 활성화
	public ObscuredInt 		m_addSetCount;				//	세트수 추가

	// 픽스 공격거리
	public ObscuredFloat	m_fixedAttackRange;			// 캐릭터의 사거리를 고정시켜 버림
	public ObscuredInt		m_resurrectionCount;		// 보활 결정체 사용가능 횟수

	// 공격속도 픽스
	public ObscuredFloat	m_fixedAttackSpeed;			// 공격속도 정보를 무시하여 고정시킴

	public ObscuredBool 	m_deletePoison;					// 포이즌 덜됨 체크
	public ObscuredFloat	m_poisonResist;	//맹독 효과 방어
	public ObscuredFloat	m_firResist;	//화염 효과 방어
	public ObscuredFloat	m_ignorePerKnockback;	//넉백효과 저항확률

	public ObscuredInt 		m_skillIndex		;	//	적용받을 스킬 인덱스 (만족도100)

	public ObscuredInt		m_furyPoint;
	public ObscuredInt		m_stunAttackValue;			// 스턴 효과 공격 수치
	public ObscuredInt		m_stunDefenseValue;			// 스턴 효과 방어 수치

	public ObscuredFloat	m_AddDamageBoneMonster;		// 해골 추가 데미지
	public ObscuredFloat	m_AddDamageZombieMonster;	// 좀비 추가 데미지
	public ObscuredFloat	m_AddDamageDemonMonster;	// 악마 추가 데미지
	public ObscuredFloat	m_AddDamageAngelMonster;	// 천사 추가 데미지
	public ObscuredFloat	m_AddDamageAcientMonster;	// 고대 추가 데미지

	// 체력 추가 
	public void AddHP( float hp )
	{
		// Adds are capped at m_maxHP but not floored, so a negative hp can take HP below zero.
		m_HP += hp;
		
		if( m_HP > m_maxHP )
			m_HP = m_maxHP;
	}
	
	// 마나 추가 
	public void	AddMP( float mp )
	{
		m_MP += mp;
		
		if( m_MP > m_maxMP )
			m_MP = m_maxMP;
	}
	
	//----------------------------------------------------------------- 업데이트 계산용 프로퍼티
	// 체력
	public float HP
	{
		set
		{  
			// Sets both current and maximum HP, so assigning this always refills the unit to full.
			m_HP = m_maxHP = value;
		}

	}

	public float HpRate
	{
		get
		{
			// Returns NaN or infinity while m_maxHP is zero, so callers must set a maximum first.
			return m_HP / m_maxHP;
		}
	}

	// 마나
	public float Dizzy
	{
		set
		{  
			// Despite the name, this sets both current and maximum MP to the same value.
			m_MP = m_maxMP = value;
		}
	}

	// 크기
	public float HalfSize
	{
		get
		{			
			return (float)m_size * 0.5f;
		}
	}
	

	public int DPS
	{
		get
		{
			// Average hit times speed times expected crit bonus; e.g. 100 and 200 damage, speed 1,
			// 50% crit at 200%, no bonus gives 150 * 2 = 300.
			float DPS = ( m_realAttackMinDamage + m_realAttackMaxDamage ) * 0.5f * m_baseAttackSpeed * ( 1 + m_criticalChance / 100.0f * ( m_criticalDamage / 100.0f )) * ( 1 + m_addAttackPercent / 100.0f );
			return
				Mathf.CeilToInt(DPS);
		}
	}

	// 치명타 확률
	public float CriticalChance
	{
		get
		{			
			float chance = m_criticalChance;
			chance += m_buffCriticalChance;
			return chance;
		}
	}

	// 치명타 데미지
	public float CriticalDamage
	{
		get
		{			
			float criDamage = m_criticalDamage;
			criDamage += m_buffCriticalDamage;
			return criDamage;
		}
	}
	
	// 어태크 업데이트 함수
	public float Attack
	{
		get 
		{
			int attackDamege = 0;
			// A zero real maximum means real damage was never computed, so the base min and max
			// are used; the +1 makes the int range include the maximum.
			if( m_realAttackMaxDamage == 0)
				attackDamege = Random.Range((int)m_attackMinDamage, (int)(m_attackMaxDamage + 1));
			else
				attackDamege = Random.Range((int)m_realAttackMinDamage, (int)(m_realAttackMaxDamage + 1));

			// Each buff compounds on the already-increased value, so the order of these four steps
			// affects rounding but not the product.
			if( m_buffAddDamagePer != 0)
			    attackDamege += KUtil.GetPercentValue(attackDamege, m_buffAddDamagePer);
			
			if( m_buffAddDamagePer2 != 0)
			    attackDamege += KUtil.GetPercentValue(attackDamege, m_buffAddDamagePer2);

			if( m_buffAddDamagePer3 != 0)
			    attackDamege += KUtil.GetPercentValue(attackDamege, m_buffAddDamagePer3);

			if( m_buffChargeDamagePer != 0)
				attackDamege += KUtil.GetPercentValue(attackDamege, m_buffChargeDamagePer);

			return attackDamege;
		}
	}

	// 맥스데미지
	public float MaxDamage
	{
		get 
		{
			int maxDamage = 0;
			if( m_realAttackMaxDamage == 0)
				maxDamage = (int)m_attackMaxDamage;
			else
				maxDamage = (int)m_realAttackMaxDamage;

			// This one-shot increase replaces the damage with its percentage rather than adding to
			// it, and is consumed on the first read.
			if( m_onceIncreaseDamage != 0)
			{
			    maxDamage = KUtil.GetPercentValue(maxDamage, m_onceIncreaseDamage);
			    m_onceIncreaseDamage = 0.0f;
			}

			if( m_buffAddDamagePer != 0)
			    maxDamage += KUtil.GetPercentValue(maxDamage, m_buffAddDamagePer);

			if( m_buffAddDamagePer2 != 0)
			    maxDamage += KUtil.GetPercentValue(maxDamage, m_buffAddDamagePer2);
			
			if( m_buffAddDamagePer3 != 0)
			    maxDamage += KUtil.GetPercentValue(maxDamage, m_buffAddDamagePer3);

			if( m_buffChargeDamagePer != 0)
				maxDamage += KUtil.GetPercentValue(maxDamage, m_buffChargeDamagePer);

			return maxDamage;
		}
	}


	public float SkillDamage
	{
		get
		{
			// Reading Attack rolls a new random value, so two reads of SkillDamage differ. Attack
			// already carries the damage buffs, so they are not applied again here.
			int skillDamege = KUtil.GetPercentValue(Attack, m_skillDamage );

			return skillDamege;
		}
	}

	public float SkillMaxDamage
	{
		get
		{
			// Reading MaxDamage consumes m_onceIncreaseDamage, so only the first of MaxDamage or
			// SkillMaxDamage sees it.
			// MaxDamage already carries the damage buffs, so they are not applied again here.
			int skillDamege = KUtil.GetPercentValue(MaxDamage, m_skillDamage );

			return skillDamege;
		}
	}

	//방어력
	public float Defense
	{
		get 
		{ 
			int defense = (int)m_defense;
			// All percentages are taken from the raw defence, so they add rather than compound;
			// e.g. 100 with +20 and -30 gives 90.
			defense += KUtil.GetPercentValue((float)m_defense, m_lastDefensePer);
			defense += KUtil.GetPercentValue((float)m_defense, m_buffDefIncreasePer1);
			defense += KUtil.GetPercentValue((float)m_defense, m_buffDefIncreasePer2);
			
			defense -= KUtil.GetPercentValue((float)m_defense, m_buffDefReducePer1);
			defense -= KUtil.GetPercentValue((float)m_defense, m_buffDefReducePer2);
			
			// Reductions can push the total below zero, so it is floored at zero.
			if( defense < 0 )
				defense = 0;

			return defense; 
		}
	}

	public float Resist
	{
		get 
		{ 
			int magicDefense = (int)m_magicDefense;
			magicDefense += KUtil.GetPercentValue((float)m_magicDefense, m_lastResistPer);

			if( magicDefense < 0 )
				magicDefense = 0;
			
			return magicDefense; 
		}
	}

	public float AttackRange
	{
		get 
		{ 
			float range = m_attackRange;	
			// A positive buff range replaces the base range instead of adding to it.
			if(  0 < m_buffAttackRange)
				range = m_buffAttackRange;
			
			return range; 
		}
	}

	// 이동속도
	public float WalkSpeed
	{
		get
		{
			float speed = m_walkSpeed;
			
			return speed; 			
		}
	}
	
	public float RunSpeed
	{
		get
		{
			float speed = m_runSpeed * (float)m_runSpeedRate;
			
			return speed; 			
		}
	}	

	public float RunActionSpeed
	{
		get
		{
			float runSpeed = m_runSpeedRate;

			return runSpeed; 			
		}
	}	

	public float AttackActionSpeed
	{
		get
		{
			float buffSpeed1 = 1.0f + (float)m_buffAttackSpeed1 * 0.01f;
			float buffSpeed2 = 1.0f + (float)m_buffAttackSpeed2 * 0.01f;
			float debuffSpeed1 = 1.0f - (float)m_debuffAttackSpeed1 * 0.01f;

			// Buffs multiply; e.g. speed 1 with +50, +20 and -10 gives 1 * 1.5 * 1.2 * 0.9 = 1.62,
			// capped at 2.
			float speed = (float)m_attackSpeed * buffSpeed1 * buffSpeed2 * debuffSpeed1 ;
			
			if( speed >= 2.0f )
				speed = 2.0f;

			return speed; 			
		}
	}	

	public float SkillActionSpeed
	{
		get
		{
			float buffSpeed1 = 1.0f + (float)m_buffAttackSpeed1 * 0.01f;
			float buffSpeed2 = 1.0f + (float)m_buffAttackSpeed2 * 0.01f;
			float debuffSpeed1 = 1.0f - (float)m_debuffAttackSpeed1 * 0.01f;

			// Skills play at four times the attack speed, so the cap of 8 matches the attack cap
			// of 2.
			float speed = 4 *(float)m_attackSpeed * buffSpeed1 * buffSpeed2 * debuffSpeed1 ; 
		
			if( speed >= 8.0f )
				speed = 8.0f;

			return speed; 			
		}
	}	

	public float MpRate
	{
		get
		{
			// Like HpRate, this divides by zero while m_maxMP is zero.
			return m_MP / m_maxMP;
		}
	}	
}
