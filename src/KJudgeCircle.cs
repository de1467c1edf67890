/*
 * A circular hit area that, on each Tick, damages every damageable enemy unit inside its radius
 * once. Hits outside an inner limit circle are weakened, and the area may bounce enemy missiles it
 * overlaps. The base lifetime countdown runs after all of this.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class KJudgeCircle : KJudge
{
	float m_radius = 1.0f;

	public KJudgeCircle ()
	{

	}

	public override bool Init ()
	{
		return true;
	}

	public override void Tick ()
	{
		// Hits are applied before the lifetime check, so the frame on which the judge expires
		// still deals damage.
		this.UpdateJudge ();

		base.Tick ();
	}

	public void SetData (float r)
	{
		m_radius = r;
	}

	void UpdateJudge ()
	{
		var unit = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit (m_masterID);
		if (null == unit) {
			// The owner supplies the ability values and the attacker for AddAttack, so without it
			// the judge queues its own removal.
			KMonoSingletonGeneratable<KJudgeManager>.Instance.RemoveJudge (this.m_ID);
			return;
		}

		Transform tm = this.transform;
		KUnit target = null;
		// This is the inner full-damage radius; for example, radius 2 with m_limitRangePer 50
		// gives 1.0, and 0 turns the reduction off.
		float limitS = m_radius * (float)unit.Ablility.m_limitRangePer * 0.01f;

		for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count; i++) {
			target = KMonoSingletonGeneratable<KActorManager>.Instance.m_units [i];
			if (null == target)
				continue;

			if (false == target.IsPossibleDamage ())
				continue;

			if (m_team == target.Team)
				continue;

			if (true == IsApplyID (target.ID))
				continue;

			// The target counts as a sphere of half its size.
			if (KUtil.IsCollisionSphere (tm.position, target.transform.position, m_radius, (float)target.Ablility.m_size * 0.5f)) {
				float fDamage = this.Damage;

				// 최대면 적용, 아니면 사망원계
				if (limitS != 0.0f && false == KUtil.IsCollisionSphere (tm.position, target.transform.position, limitS, (float)target.Ablility.m_size * 0.5f)) {
					fDamage = KUtil.GetPercentValue (fDamage, (float)unit.Ablility.m_limitRangeDamagePer);
				}

				KMonoSingletonGeneratable<KAttackManager>.Instance.AddAttack (fDamage, unit, target, this.ActionPath, false);
				this.AddApplyID (target.ID);
			}
		}

		// 버프 원계 적용
		if (unit.Team == eTEAM_TYPE.RED && unit.Ablility.m_buffChargeDamagePer != 0.0f) {
			unit.Ablility.m_buffChargeDamagePer = 0.0f;
			KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont (unit.TM.position, eBUFF_FONT.ATK_DOWN);
		}

		// 미사일 무효
		if (m_missilBounce != 0.0f) {
			for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_missiles.Count; i++) {
				KMissile missil = KMonoSingletonGeneratable<KActorManager>.Instance.m_missiles [i];
				if (null == missil)
					continue;

				if (m_team == missil.Team)
					continue;

				if (KUtil.IsCollisionSphere (tm.position, missil.TM.position, m_radius, 0.5f)) {
					// With int bounds this yields 0 to 99, so a bounce value of 30 passes for 31
					// of the 100 outcomes.
					float value = UnityEngine.Random.Range (0, 100);
					if (value <= m_missilBounce) {
						KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx ("kfx_missile_bounce_0001");
						missil.Bounce (tm.position);
						this.AddApplyID (missil.ID);
					}
				}
			}
		}
	}
}
