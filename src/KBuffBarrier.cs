/*
 * Builds up barrier charges on the unit over time. m_values[0] caps the charge count and
 * m_values[1] is the seconds per charge. The barrier effect is attached when the first charge
 * appears.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffBarrier : KBuff
{
    public override void Init(KUnit unit, float durationTime, System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.Barrier;

        base.Init(unit, durationTime, value);

        // Starting the accumulator at one full interval grants a charge on the first tick.
        m_accumTime = m_values[1];
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {

        // While the barrier is full no time accrues, so a spent charge comes back only after the
        // leftover time plus new time reach another interval.
        if (m_unit.Ablility.m_barrierCount == m_values[0])
        {
            return;
        }

        m_accumTime += KTime.deltaTime;
        if (m_accumTime >= m_values[1])
        {
            m_accumTime -= m_values[1];

            // The effect is attached only when the count goes up from zero.
            if (m_unit.Ablility.m_barrierCount == 0)
            {
                var obj = KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(m_unit.Avatar.gameObject, "vfx/kvfx_barrier_0001", "root", Vector3.zero, 1, 1, -1, true);
                m_unit.AddBuffVFx(m_type, obj);
            }

            m_unit.Ablility.m_barrierCount++;

            // This clamps the count in case it was already past the cap.
            if (m_unit.Ablility.m_barrierCount > m_values[0])
            {
                m_unit.Ablility.m_barrierCount = (int)m_values[0];
            }
        }
    }

    public override void OnDeative()
    {

    }

    public override void OnAction()
    {

    }
}
