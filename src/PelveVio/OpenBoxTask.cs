/*
 * Requests opening random boxes given as a list of item ids and waits for the reply. The
 * constructor stores the list and calls the manager's Next. Start sends it with the task Id only
 * when its argument equals StartCode. Execute completes on HS2C_OPEN_RANDOM_BOX after handing the
 * parsed packet to the host connection.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;



namespace PelveVio
{
	public class OpenBoxTask : TransactionTask
	{

		public OpenBoxTask( List<ulong> itemIds ) : base( 6000 )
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
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_OPEN_RANDOM_BOX( Id, m_itemIds ) );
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
			// Until the box reply arrives, every call returns this in-progress value.
			ETransactionResult result = ETransactionResult.ER_Progress;

			switch (protocol)
			{
			case (ushort)FIELD_GC_Protocol.HS2C_OPEN_RANDOM_BOX:
				{
					HS_C_Packet.PKT_HS2C_OPEN_RANDOM_BOX outPkt = new HS_C_Packet.PKT_HS2C_OPEN_RANDOM_BOX(ref reader);
					result = HANDLE_HS2C_OPEN_RANDOM_BOX(ref outPkt);
				}
				break;
			}

			return result;
		}
		public ETransactionResult HANDLE_HS2C_OPEN_RANDOM_BOX(ref HS_C_Packet.PKT_HS2C_OPEN_RANDOM_BOX pkt)
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_OPEN_RANDOM_BOX(ref pkt);

			return ETransactionResult.ER_Done;
		}

		private List<ulong> m_itemIds = new List<ulong>() ;
	}
}
