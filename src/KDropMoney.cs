/*
 * Money drop that, once picked up, glides toward the pickup transform. On arrival it raises its
 * amount by the champion's gold bonuses, credits the gold to the player's champion info, removes
 * itself from the actor manager and refreshes the bag gold display.
 */
using UnityEngine;

public class KDropMoney : KDropItem
{
    public int m_money;

    public KDropMoney() { }

    public override bool Init ()
    {
        base.Init();

		m_type = eDROPITEM_TYPE.MONEY;

        return true;
    }

    protected override void PICKUP_ENTER ()
    {
        // The glide restarts from the drop's current position, so the interpolation in
        // PICKUP_UPDATE begins here.
        m_pickupWeight = 0f;
        m_stayPosition = m_tm.position;	
    }

    protected override void PICKUP_UPDATE ()
    {
        // If the collector is gone or dead mid-flight, the drop falls back to STAY and no gold is
        // credited.
        if( m_pickupUnit == null || m_pickupUnit.IsDie() )
        {
            SetNextState(eDROPITEM_STATE.STAY);
            return;
        }
        
        // Weight grows by four per second, so the glide takes about 0.25 seconds.
        m_pickupWeight += KTime.deltaTime * 4f;

        if( m_pickupWeight >= 1f ) 
        {
            m_currentState = eDROPITEM_STATE.DISAPPEAR;

            float goldBonusTotal = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_goldBonus;
            
            // Package multipliers count only above 1. For example, m_goldBonus 10, multiple gold 2
            // and a floor blessing give 10 + 2 + 200 = 212, which is then passed to
            // GetPercentValue.
            if(1 < KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_packageMultipleGold)
            {
                goldBonusTotal += (float)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_packageMultipleGold;
            }

            if(1 < KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_packageMultipleExpGold)
            {
                goldBonusTotal += (float)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_packageMultipleExpGold;
            }

            if(true == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloorBlessing)
            {
                goldBonusTotal += 200f;
            }
            
            m_money += KUtil.GetPercentValue(m_money, goldBonusTotal);
			m_money = Mathf.CeilToInt(m_money);

			KChampionInfo info = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
			info.m_gainGold += m_money;            

			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.PickupGold(m_money);            
			KMonoSingletonGeneratable<KActorManager>.Instance.RemoveDrop(this);
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateBagGold();
        }

        m_tm.position = Vector3.Lerp(m_stayPosition, m_tmPickup.position, m_pickupWeight);
    }

    protected override void PICKUP_EXIT ()
    {
    }
}
