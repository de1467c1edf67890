/*
 * Sends a cube request with a list of item ids and waits for HS2C_ITEM_CUBE. Construction stores
 * the list and calls the manager's Next. Once its argument matches StartCode, Start calls
 * base.Start and sends. Execute forwards the matching reply to the host connection and reports
 * ER_Done, leaving other protocols in progress.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;



namespace PelveVio
{
	public class ItemCubeTask : TransactionTask
	{

		public ItemCubeTask( List<ulong> itemlist ) : base( 6000 )
		{
			// The list is held by reference, so changes the caller makes before Start runs show up
			// in the request.
			m_itemlist = itemlist;
			SetName( GetType().Name );
			
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
base.Start( DoNotCallThisFunction );
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_ITEM_CUBE( Id, m_itemlist ) );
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
			case (ushort)FIELD_GC_Protocol.HS2C_ITEM_CUBE:
				{
					HS_C_Packet.PKT_HS2C_ITEM_CUBE outPkt = new HS_C_Packet.PKT_HS2C_ITEM_CUBE(ref reader);
					result = HANDLE_HS2C_ITEM_CUBE(ref outPkt);
				}
				break;
			}

			return result;
		}
		public ETransactionResult HANDLE_HS2C_ITEM_CUBE(ref HS_C_Packet.PKT_HS2C_ITEM_CUBE pkt)
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_ITEM_CUBE(ref pkt);

			return ETransactionResult.ER_Done;
		}

		private List<ulong> m_itemlist = new List<ulong>() ;
	}
}
