/*
 * Requests a refine of one item with a refine count and waits for the reply. The constructor
 * stores both values and calls the manager's Next. Start sends them with the task Id after the
 * StartCode check. Execute finishes on HS2C_REFINE_ITEM, forwarding it to the host connection, and
 * stays in progress for anything else.
 */
using UnityEngine;
using System.Security.Cryptography;



namespace PelveVio
{
	public class RefineItemTask : TransactionTask
	{
		ulong m_itemID;
		int m_refineCount;

		public RefineItemTask( ulong itemID, int refineCount) : base( 6000 )
		{
			m_itemID = itemID;
			m_refineCount = refineCount;
			SetName( GetType().Name );
			
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
base.Start( DoNotCallThisFunction );
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_REFINE_ITEM( Id, m_itemID, m_refineCount ) );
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
			case (ushort)FIELD_GC_Protocol.HS2C_REFINE_ITEM:
				{
					HS_C_Packet.PKT_HS2C_REFINE_ITEM outPkt = new HS_C_Packet.PKT_HS2C_REFINE_ITEM(ref reader);
					result = HANDLE_HS2C_REFINE_ITEM(ref outPkt);
				}
				break;
			}

			return result;
		}
		/// <summary>
		/// The handler always reports ER_Done, whatever the reply contains.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_REFINE_ITEM(ref HS_C_Packet.PKT_HS2C_REFINE_ITEM pkt)
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_REFINE_ITEM(ref pkt);

			return ETransactionResult.ER_Done;
		}
	}
}
