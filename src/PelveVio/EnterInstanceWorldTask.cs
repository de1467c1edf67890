/*
 * Asks the host to enter the instance world with the given id and waits for the answer. The
 * constructor stores the id and calls the manager's Next. Start sends the request tagged with Id
 * after the StartCode check. Execute returns ER_Done on HS2C_ENTER_INSTANCE_WORLD and ER_Progress
 * on anything else.
 */
using UnityEngine;
using System.Security.Cryptography;



namespace PelveVio
{
	public class EnterInstanceWorldTask : TransactionTask
	{
		ulong m_instanceWorldID;
		
		public EnterInstanceWorldTask(
			ulong instanceWorldID) : base( 6000 )
		{
			m_instanceWorldID = instanceWorldID;
			
			SetName( GetType().Name );
			
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			// A mismatched code leaves the task unstarted, and nothing is sent.
			if( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
base.Start( DoNotCallThisFunction );
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_ENTER_INSTANCE_WORLD( Id, m_instanceWorldID ) );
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
			case (ushort)EInGame_Packet.HS2C_ENTER_INSTANCE_WORLD:
				{
					HS_C_Packet.PKT_HS2C_ENTER_INSTANCE_WORLD outPkt = new HS_C_Packet.PKT_HS2C_ENTER_INSTANCE_WORLD(ref reader);
					result = HANDLE_HS2C_ENTER_INSTANCE_WORLD(ref outPkt);
				}
				break;
			}

			return result;
		}
		public ETransactionResult HANDLE_HS2C_ENTER_INSTANCE_WORLD(ref HS_C_Packet.PKT_HS2C_ENTER_INSTANCE_WORLD pkt)
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_ENTER_INSTANCE_WORLD(ref pkt);

			return ETransactionResult.ER_Done;
		}
	}
}
