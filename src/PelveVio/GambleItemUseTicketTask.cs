/*
 * Sends a ticket-based gamble request for a gamble index and count and waits for the result. It
 * differs from the plain gamble task only in the request packet that Start sends. The reply it
 * waits for is the same HS2C_GAMBLE_ITEM packet, forwarded to the same host connection handler
 * before the task reports ER_Done.
 */
using UnityEngine;
using System.Security.Cryptography;



namespace PelveVio
{
	public class GambleItemUseTicketTask : TransactionTask
	{
		public GambleItemUseTicketTask(int gambleIndex, int gambleCount ) : base( 6000 )
		{
			m_gambleIndex = gambleIndex;
			m_gambleCount = gambleCount;
			
			SetName( GetType().Name );
			
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
base.Start( DoNotCallThisFunction );
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_GAMBLE_ITEM_TICKET( Id, m_gambleIndex, m_gambleCount ) );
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
			// This task ends on the general gamble reply protocol, not on a ticket-specific one.
			case (ushort)EInGame_Packet.HS2C_GAMBLE_ITEM:
				{
					HS_C_Packet.PKT_HS2C_GAMBLE_ITEM outPkt = new HS_C_Packet.PKT_HS2C_GAMBLE_ITEM(ref reader);
					result = HANDLE_HS2C_GAMBLE_ITEM(ref outPkt);
				}
				break;
			}

			return result;
		}
		public ETransactionResult HANDLE_HS2C_GAMBLE_ITEM(ref HS_C_Packet.PKT_HS2C_GAMBLE_ITEM pkt)
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_GAMBLE_ITEM(ref pkt);

			return ETransactionResult.ER_Done;
		}

		int m_gambleIndex;        
		int m_gambleCount;    
	}
}
