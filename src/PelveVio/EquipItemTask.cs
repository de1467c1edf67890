/*
 * Requests that an item be equipped into a slot of an equipment preset and waits for the reply.
 * The constructor fills the fields before the manager's Next call. Start sends them with the task
 * Id once StartCode matches. The HS2C_EQUIP_ITEM reply is forwarded to the host connection and
 * ends the task.
 */
using UnityEngine;
using System.Security.Cryptography;



namespace PelveVio
{
	public class EquipItemTask : TransactionTask
	{
		/// <summary>
		/// The constructor argument always overwrites this initializer value of 1.
		/// </summary>
		ushort m_presetIndex		= 1;
		ushort m_equipSlot;
		ulong m_itemId;
		public EquipItemTask( ushort presetIndex, ushort equipSlot, ulong itemId ) : base( 6000 )
		{
			m_presetIndex = presetIndex;
			m_equipSlot = equipSlot;
			m_itemId = itemId;
			SetName( GetType().Name );
			
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
base.Start( DoNotCallThisFunction );
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_EQUIP_ITEM( Id, m_presetIndex, m_equipSlot, m_itemId ) );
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
			ETransactionResult result = ETransactionResult.ER_Progress;

			switch (protocol)
			{
			case (ushort)FIELD_GC_Protocol.HS2C_EQUIP_ITEM:
				{
					HS_C_Packet.PKT_HS2C_EQUIP_ITEM outPkt = new HS_C_Packet.PKT_HS2C_EQUIP_ITEM(ref reader);
					result = HANDLE_HS2C_EQUIP_ITEM(ref outPkt);
				}
				break;
			}

			return result;
		}
		public ETransactionResult HANDLE_HS2C_EQUIP_ITEM(ref HS_C_Packet.PKT_HS2C_EQUIP_ITEM pkt)
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_EQUIP_ITEM(ref pkt);

			return ETransactionResult.ER_Done;
		}
	}
}
