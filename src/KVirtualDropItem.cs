/*
 * Drop item that moves to the champion. While it stays, it is claimed once the champion is alive
 * and within 500 units. While being picked up, it lerps toward the pickup point.
 */
using UnityEngine;

public class KVirtualDropItem : KDropItem {
	protected override void STAY_UPDATE()
	{
		if ( KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie() )
			return;
		
		float RANGE = (float)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_pickupDistance;
		
		if ( KUtil.IsInsideDistance( transform.position, KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.TM.position, 500f ) )
			SetPickupUnit( KMonoSingletonGeneratable<KActorManager>.Instance.Chamion );
	}
	
	protected override void PICKUP_UPDATE()
	{
		// Weight grows four times the frame delta, so the move takes about 0.25; at 1 the item is
		// removed and placed at the pickup point.
		m_pickupWeight += KTime.deltaTime * 4.0f;
		if ( 1.0f <= m_pickupWeight )
		{
			m_currentState = eDROPITEM_STATE.DISAPPEAR;
			KMonoSingletonGeneratable<KActorManager>.Instance.RemoveVirtualDropItem( this );
		}
		
		m_tm.position = Vector3.Lerp( m_stayPosition, m_tmPickup.position, m_pickupWeight );
	}
}
