/*
 * Sends one identify request covering a list of item ids and waits for the reply. The constructor
 * keeps the caller's list and calls the manager's Next. Start sends it with the task Id after the
 * StartCode check. Execute ends the task once HS2C_IDENTIFY_ITEM is parsed and forwarded.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;



namespace PelveVio
{
	public class IdentifyItemTask : TransactionTask
	{

		public IdentifyItemTask( List<ulong> itemIds ) : base( 6000 )
		{
			m_itemIds = itemIds;
			SetName( GetType().Name );
			
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
base.Start( DoNotCallThisFunction );
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_IDENTIFY_ITEM( Id, m_itemIds ) );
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
			case (ushort)FIELD_GC_Protocol.HS2C_IDENTIFY_ITEM:
				{
					HS_C_Packet.PKT_HS2C_IDENTIFY_ITEM outPkt = new HS_C_Packet.PKT_HS2C_IDENTIFY_ITEM(ref reader);
					result = HANDLE_HS2C_IDENTIFY_ITEM(ref outPkt);
				}
				break;
			}

			return result;
		}
		public ETransactionResult HANDLE_HS2C_IDENTIFY_ITEM(ref HS_C_Packet.PKT_HS2C_IDENTIFY_ITEM pkt)
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_IDENTIFY_ITEM(ref pkt);

			return ETransactionResult.ER_Done;
		}

		/// <summary>
		/// This field is declared after the methods but initialized before the constructor body
		/// runs, so the constructor's assignment replaces this empty list.
		/// </summary>
		private List<ulong> m_itemIds = new List<ulong>() ;
	}
}
