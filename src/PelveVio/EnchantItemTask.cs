/*
 * Requests an enchant on an equipment slot and handles two reply kinds. A current-money packet is
 * forwarded to the host connection but keeps the task in progress. Only the HS2C_ENCHANT_SLOT
 * reply, forwarded the same way, ends it with ER_Done. Start sends the request once the StartCode
 * check passes.
 */
using UnityEngine;
using System.Security.Cryptography;



namespace PelveVio
{
	public class EnchantItemTask : TransactionTask
	{
		ulong m_itemId;
		byte m_priceType;
		ushort m_slotType;
		int m_enchantCount;

		public EnchantItemTask(ulong itemId, byte priceType, ushort slotType, int enchantCount) : base( 6000 )
		{
			m_itemId = itemId;
			m_priceType = priceType;
			m_slotType = slotType;
			m_enchantCount = enchantCount;

			SetName( GetType().Name );
			
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
base.Start( DoNotCallThisFunction );
			
			// The request is built from the task Id, the slot type and the enchant count.
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_ENCHANT_SLOT( Id, m_slotType, m_enchantCount ) );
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
			case (ushort)InGame_General_Protocol.HS2C_CURRENT_MONEY:
				{
					HS_C_Packet.PKT_HS2C_CURRENT_MONEY outPkt = new HS_C_Packet.PKT_HS2C_CURRENT_MONEY(ref reader);
					result = HANDLE_HS2C_CURRENT_MONEY(ref outPkt);
				}
				break;
			case (ushort)FIELD_GC_Protocol.HS2C_ENCHANT_SLOT:
				{
					HS_C_Packet.PKT_HS2C_ENCHANT_SLOT outPkt = new HS_C_Packet.PKT_HS2C_ENCHANT_SLOT(ref reader);
					result = HANDLE_HS2C_ENCHANT_SLOT(ref outPkt);
				}
				break;
			}

			return result;
		}
		public ETransactionResult HANDLE_HS2C_CURRENT_MONEY(ref HS_C_Packet.PKT_HS2C_CURRENT_MONEY pkt)
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_CURRENT_MONEY(ref pkt);

			// Returning ER_Progress lets a money update be handled without ending the task, which
			// still waits for the slot reply.
			return ETransactionResult.ER_Progress;
		}
		public ETransactionResult HANDLE_HS2C_ENCHANT_SLOT(ref HS_C_Packet.PKT_HS2C_ENCHANT_SLOT pkt)
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_ENCHANT_SLOT(ref pkt);

			return ETransactionResult.ER_Done;
		}
	}
}
