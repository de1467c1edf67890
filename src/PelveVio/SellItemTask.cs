/*
 * Sends one sell request for a list of item ids and waits for the reply. The constructor stores
 * the list and calls the manager's Next. Start sends after the StartCode check and base.Start.
 * Execute forwards HS2C_SELL_ITEM to the host connection and reports ER_Done, keeping the task in
 * progress otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;



namespace PelveVio
{
	public class SellItemTask : TransactionTask
	{

		public SellItemTask( List<ulong> itemlist ) : base( 6000 )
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
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_SELL_ITEM( Id, m_itemlist ) );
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
			// ER_Progress is the result for every protocol except the sell reply.
			ETransactionResult result = ETransactionResult.ER_Progress;

			switch (protocol)
			{
			case (ushort)FIELD_GC_Protocol.HS2C_SELL_ITEM:
				{
					HS_C_Packet.PKT_HS2C_SELL_ITEM outPkt = new HS_C_Packet.PKT_HS2C_SELL_ITEM(ref reader);
					result = HANDLE_HS2C_SELL_ITEM(ref outPkt);
				}
				break;
			}

			return result;
		}
		public ETransactionResult HANDLE_HS2C_SELL_ITEM(ref HS_C_Packet.PKT_HS2C_SELL_ITEM pkt)
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_SELL_ITEM(ref pkt);

			return ETransactionResult.ER_Done;
		}

		private List<ulong> m_itemlist = new List<ulong>() ;
	}
}
