/*
 * Sends a travel-bag-to-storage request for a list of items and waits for the reply. The
 * constructor stores the list and calls the manager's Next. Start sends after the StartCode check
 * and base.Start. Execute finishes on HS2C_TRAVELBAG_TO_STORAGE_ITEM, forwarding that packet to
 * the host connection.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;



namespace PelveVio
{
	public class ItemTravelBagToStorageTask : TransactionTask
	{

		public ItemTravelBagToStorageTask( List<ulong> itemlist ) : base( 6000 )
		{
			m_itemlist = itemlist;
			SetName( GetType().Name );
			
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
base.Start( DoNotCallThisFunction );
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_TRAVELBAG_TO_STORAGE_ITEM( Id, m_itemlist ) );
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
			// Only this reply ends the task; any other protocol passed to Execute leaves it at
			// ER_Progress.
			case (ushort)FIELD_GC_Protocol.HS2C_TRAVELBAG_TO_STORAGE_ITEM:
				{
					HS_C_Packet.PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM outPkt = new HS_C_Packet.PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref reader);
					result = HANDLE_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref outPkt);

				}
				break;
			}

			return result;
		}
		public ETransactionResult HANDLE_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref HS_C_Packet.PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM pkt)
		{
			// Forwarding happens before ER_Done is returned, so the host handler sees the reply
			// before the task completes.
			KNetwork.Instance.m_hostNet.RPC_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref pkt);

			return ETransactionResult.ER_Done;
		}

		private List<ulong> m_itemlist = new List<ulong>() ;
	}
}
