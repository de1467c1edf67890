/*
 * Asks the host to open the gamble fever box and waits for the reply. The request carries nothing
 * beyond the task Id. Start sends it only when its argument matches the manager's StartCode.
 * Execute finishes on HS2C_OPEN_GAMBLE_FEVER_BOX after forwarding that packet to the host
 * connection.
 */
using UnityEngine;
using System.Security.Cryptography;



namespace PelveVio
{
	public class GambleOpenFeverBoxTask : TransactionTask
	{		

		public GambleOpenFeverBoxTask() : base( 6000 )
		{
			// There are no fields to set, so the constructor only names the task and calls the
			// manager's Next.
			SetName( GetType().Name );
			
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
base.Start( DoNotCallThisFunction );
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_OPEN_GAMBLE_FEVER_BOX( Id ) );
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
			case (ushort)EInGame_Packet.HS2C_OPEN_GAMBLE_FEVER_BOX:
				{
					HS_C_Packet.PKT_HS2C_OPEN_GAMBLE_FEVER_BOX outPkt = new HS_C_Packet.PKT_HS2C_OPEN_GAMBLE_FEVER_BOX(ref reader);
					result = HANDLE_HS2C_OPEN_GAMBLE_FEVER_BOX(ref outPkt);
				}
				break;
			}

			return result;
		}
		public ETransactionResult HANDLE_HS2C_OPEN_GAMBLE_FEVER_BOX(ref HS_C_Packet.PKT_HS2C_OPEN_GAMBLE_FEVER_BOX pkt)
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_OPEN_GAMBLE_FEVER_BOX(ref pkt);

			return ETransactionResult.ER_Done;
		}
	}
}
