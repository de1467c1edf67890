/*
 * Status effects attached to a unit are handled by KBuff subclasses that each set their own m_type
 * in Init before calling base.Init. Cold, Poison and Burn deal elemental damage to the unit once
 * per second, and Slow lowers its time scale. Trigger buffs react to OnAction by casting lightning
 * or forcing the skill state, and hit buffs react to OnHit by granting or applying other buffs.
 * Each effect reads its numbers from the shared m_values list. The damage-over-time effects expect
 * the source actor id and level in the last two entries.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class KDebuffCold : KBuff
{
	public KDebuffCold() { }
	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		m_type = eBUFF_TYPE.Cold;

		base.Init( unit, durationTime, value);
	}

	public override void OnActive()
	{
		// Tints the unit bluish for the whole duration.
		m_unit.Avatar.SHADER.AddMultiColor(new Color(0.0f,0.5f,1.0f), m_durationTime);
		// Starting the accumulator at a full second makes the first Tick deal damage at once,
		// instead of one second after the effect starts.
		m_accumTime = 1.0f;
	}

	public override void Tick()
	{
		if(false == m_active)
			return;

		m_accumTime += KTime.deltaTime;
		if(m_accumTime >= 1.0f)
		{
			// Subtracting one second, rather than resetting to zero, keeps any leftover frame
			// time, so ticks stay on a steady one-second rhythm.
			m_accumTime -= 1.0f;

			float base_value = m_values[0];
			// The last two entries of m_values are the source actor id and level. The value is
			// read as a float first and then truncated to int.
			int src_actor_id = (int)(float)m_values[m_values.Count - 2];
			int src_actor_level = (int)(float)m_values[m_values.Count - 1];

			m_unit.SetDamage(eELEMENT.COLD, base_value, src_actor_id, src_actor_level);
		}

		// Duration counts down every frame, separately from the one-second damage rhythm.
		m_durationTime -= KTime.deltaTime;

		if(0 >= m_durationTime)
			m_active = false;
	}

	public override void OnDeative()
	{
		
	}

}

public class KDebuffSlow : KBuff
{
	public KDebuffSlow() { }
	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		// Tenacity on the target shortens how long the slow lasts, before base.Init stores the
		// duration.
		durationTime = KUtil.GetReduceValueByPercent(durationTime, unit.Ablility.m_tenacity);

		m_type = eBUFF_TYPE.Slow;
		base.Init(unit, durationTime, value);
	}

	public override void OnActive()
	{
		// m_values[0] is a percentage of slowdown. For example, 30 gives a time scale of 1 - 0.3 =
		// 0.7.
		m_unit.Ablility.m_timeScale = 1.0f - (m_values[0] * 0.01f);
		m_unit.Avatar.SHADER.AddMultiColor(new Color(0.0f, 0.5f, 1.0f), m_durationTime);
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.SLOW);
	}

	public override void Tick()
	{
		if (false == m_active)
			return;

		m_durationTime -= KTime.deltaTime;

		if (0 >= m_durationTime)
			m_active = false;
	}

	public override void OnDeative()
	{
		// Restores normal speed. Any other change to m_timeScale made while the slow was active is
		// overwritten here.
		m_unit.Ablility.m_timeScale = 1.0f;
	}

}


public class KDebuffPoison : KBuff
{
	public KDebuffPoison() { }
	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		m_type = eBUFF_TYPE.Poison;

		base.Init(unit, durationTime, value);
	}

	public override void OnActive()
	{
		m_unit.Avatar.SHADER.AddMultiColor(Color.green, m_durationTime);
		m_accumTime = 1.0f;
	}

	public override void Tick()
	{
		if (false == m_active)
			return;

		m_accumTime += KTime.deltaTime;
		if (m_accumTime >= 1.0f)
		{
			m_accumTime -= 1.0f;

			// The values list has the same layout as in Cold: base damage first, then the source
			// actor id and level at the end.
			float base_value = m_values[0];
			int src_actor_id = (int)(float)m_values[m_values.Count - 2];
			int src_actor_level = (int)(float)m_values[m_values.Count - 1];

			m_unit.SetDamage(eELEMENT.POISON, base_value, src_actor_id, src_actor_level);
			KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.POISON);

			// 독 막기 능력치
			if(true == m_unit.Ablility.m_deletePoison)
			{
				m_unit.AgentBuff.ReleaseBuff(eBUFF_TYPE.Poison);
			}
		}

		m_durationTime -= KTime.deltaTime;

		if (0 >= m_durationTime)
			m_active = false;
	}

	public override void OnDeative()
	{

	}

}


public class KDebuffBurn : KBuff
{
	public KDebuffBurn() { }
	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		m_type = eBUFF_TYPE.Burn;

		base.Init(unit, durationTime, value);
	}

	public override void OnActive()
	{
		m_unit.Avatar.SHADER.AddMultiColor(Color.red, m_durationTime);
		m_accumTime = 1.0f;
	}

	public override void Tick()
	{
		if (false == m_active)
			return;

		m_accumTime += KTime.deltaTime;
		if (m_accumTime >= 1.0f)
		{
			m_accumTime -= 1.0f;

			float base_value = m_values[0];
			int src_actor_id = (int)(float)m_values[m_values.Count - 2];
			int src_actor_level = (int)(float)m_values[m_values.Count - 1];

			m_unit.SetDamage(eELEMENT.FIRE, base_value, src_actor_id, src_actor_level);
			KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.BURN);
		}

		m_durationTime -= KTime.deltaTime;

		if (0 >= m_durationTime)
			m_active = false;
	}

	public override void OnDeative()
	{

	}

}


public class KBuffTriggerThunder : KBuff
{
	public KBuffTriggerThunder() { }
	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		m_type = eBUFF_TYPE.TriggerThunder;
		base.Init( unit, durationTime, value);

		m_accumTime = 0.0f;
	}

	public override void OnActive()
	{
		
	}

	public override void Tick()
	{
	}

	public override void OnDeative()
	{
		
	}

	/// <summary>
	/// m_values[0] is a chance out of 100. With 25, the bolt fires only when the roll is below 25.
	/// </summary>
	public override void OnAction()
	{
		float chance = UnityEngine.Random.Range(0.0f, 100.0f);
		if ((float)m_values[0] > chance)
		{
			var target = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemeyBySight(m_unit, m_unit.Ablility.m_sightDistance);
			if (null == target)
				return;

			// m_values[1] is passed as the percentage applied to the caster's attack. The final
			// true argument is also passed to SetDamage.
			float res = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[1]);
			target.SetDamage(eELEMENT.LIGHT, res, m_unit.ID, (int)m_unit.Ablility.m_level, true);
			KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(null, "vfx/kvfx_thunderbolt_0001", "", target.TM.position, 1.0f, 1.0f);
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_thunder_0001");
		}
	}
}

public class KBuffTriggerThunder2 : KBuff
{
	public KBuffTriggerThunder2() { }
	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		m_type = eBUFF_TYPE.TriggerThunder2;
		base.Init(unit, durationTime, value);

		m_accumTime = 0.0f;
	}

	public override void OnActive()
	{

	}

	public override void Tick()
	{
	}

	public override void OnDeative()
	{
		
	}

	public override void OnAction()
	{
		// Unlike KBuffTriggerThunder, no chance is rolled. Every action strikes when an enemy is
		// in sight, and the roll here picks the attack percentage between m_values[0] and
		// m_values[1].
		float chance = UnityEngine.Random.Range(m_values[0], m_values[1]);
		var target = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemeyBySight(m_unit, m_unit.Ablility.m_sightDistance);
		if (null == target)
			return;

		float res = KUtil.GetPercentValue(m_unit.Ablility.Attack, chance);
		target.SetDamage(eELEMENT.LIGHT, res, m_unit.ID, (int)m_unit.Ablility.m_level, true);
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(null, "vfx/kvfx_thunderbolt_0001", "", target.TM.position, 1.0f, 1.0f);
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_thunder_0001");
	}
}

public class KBuffTriggerFireBall : KBuff
{
	private int actionCount;

	public KBuffTriggerFireBall() { }
	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		m_type = eBUFF_TYPE.TriggerFireBall;
		base.Init( unit, durationTime, value);

		m_accumTime = 0.0f;
	}

	public override void OnActive()
	{

	}

	public override void Tick()
	{

	}

	public override void OnDeative()
	{

	}

	public override void OnAction()
	{
		// Counts every action, so with m_values[0] = 3 the skill fires on actions 3, 6, 9 and so
		// on.
		actionCount++;

		// skill check
		if (0 != actionCount % m_values[0])
			return;

		m_unit.SetNextState(eUNIT_STATE.SKILL);
	}
}

public class KBuffHitAttackSpeedDuration : KBuff
{
	private int m_hitTick;
	private int targetActorID;

	public KBuffHitAttackSpeedDuration() { }
	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		m_type = eBUFF_TYPE.HitAttackSpeedDuration;

		base.Init(unit, durationTime, value);
	}

	public override void OnActive()
	{

	}

	public override void Tick()
	{

	}

	public override void OnDeative()
	{

	}

	public override void OnHit(KUnit unit)
	{
		// A unit can be hit several times in one app tick. Remembering the last tick handled keeps
		// this logic to once per tick.
		if (m_hitTick == KMonoSingleton<KApp>.Instance.m_tick)
			return;

		m_hitTick = KMonoSingleton<KApp>.Instance.m_tick;

		// The granted AttackSpeed buff receives the first two values of this buff.
		List<ObscuredFloat> values = new List<ObscuredFloat>();
		values.Add(m_values[0]);
		values.Add(m_values[1]);

		float duration_time = 3.0f;

		// 타겟이 바뀌면 버프 초기화
		if(null == m_unit.TagetActor)
		{
			targetActorID = 0;
			m_unit.AgentBuff.ReleaseBuff(eBUFF_TYPE.AttackSpeed);
		}
		else if (targetActorID != m_unit.TagetActor.ID)
		{
			targetActorID = m_unit.TagetActor.ID;
			m_unit.AgentBuff.ReleaseBuff(eBUFF_TYPE.AttackSpeed);
		}
		else
		{
			m_unit.AgentBuff.AddBuff(eBUFF_TYPE.AttackSpeed, m_unit, duration_time, values, false);
		}
	}
}

public class KBuffHitDefenseReduceRevisionLevel : KBuff
{
	public KBuffHitDefenseReduceRevisionLevel() { }

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		m_type = eBUFF_TYPE.HitDefenseReduceRevisionLevel;

		base.Init(unit, durationTime, value);
	}

	public override void OnActive()
	{

	}

	public override void Tick()
	{

	}

	public override void OnDeative()
	{

	}

	public override void OnHit(KUnit unit)
	{
		// Both levels are truncated to int before the float division. For example, levels 10 and
		// 20 give a rate of 0.5, while a higher caster level is capped at 1.
		float my_level = (int)m_unit.Ablility.m_level;
		float target_level = (int)unit.Ablility.m_level;

		float rate = my_level / target_level;
		
		if(rate > 1)
		{
			rate = 1;
		}

		List<ObscuredFloat> values = new List<ObscuredFloat>();
		// Only the first value is scaled by the level rate. The second value is passed through
		// unchanged to the DefReduce debuff on the hit unit.
		values.Add( m_values[0] * rate );
		values.Add( m_values[1] );

		float duration_time = DEFINE.BUFF_FIXED_TIME_1;

		unit.AgentBuff.AddDebuff(eBUFF_TYPE.DefReduce, unit, duration_time, values, false);
	}
}
