/*
 * Requests that a rune item be equipped into a numbered slot and waits for the reply. Start sends
 * the item id and slot with the task Id, but only when its argument equals the manager's
 * StartCode. Execute keeps the task in progress until HS2C_EQUIP_RUNE_ITEM arrives, then forwards
 * it and reports ER_Done.
 */
using UnityEngine;
using System.Security.Cryptography;



namespace PelveVio
{
	public class EquipRuneItemTask : TransactionTask
	{
		ulong	m_itemId;
	    int     m_slot;
        
		public EquipRuneItemTask( ulong itemId, int slot ) : base( 6000 )
		{
			m_itemId = itemId;
			m_slot = slot;
			SetName( GetType().Name );
			
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
base.Start( DoNotCallThisFunction );
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_EQUIP_RUNE_ITEM( Id, m_itemId, m_slot ) );
		}

		public override void Success()
		{
			base.Success();
		}

		public override void Error()
		{
		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
		{
			// Unmatched protocols fall through the switch and keep this default.
			ETransactionResult result = ETransactionResult.ER_Progress;

			switch (protocol)
			{
			case (ushort)EInGame_Packet.HS2C_EQUIP_RUNE_ITEM:
				{
					HS_C_Packet.PKT_HS2C_EQUIP_RUNE_ITEM outPkt = new HS_C_Packet.PKT_HS2C_EQUIP_RUNE_ITEM(ref reader);
					result = HANDLE_HS2C_EQUIP_RUNE_ITEM(ref outPkt);
				}
				break;
			}

			return result;
		}
		public ETransactionResult HANDLE_HS2C_EQUIP_RUNE_ITEM(ref HS_C_Packet.PKT_HS2C_EQUIP_RUNE_ITEM pkt)
		{			
			KNetwork.Instance.m_hostNet.RPC_HS2C_EQUIP_RUNE_ITEM(ref pkt);

			return ETransactionResult.ER_Done;
		}
	}
}
