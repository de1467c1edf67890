/*
 * Sends a rune combination request for one item, with a list of rune indexes, and waits for the
 * matching reply. Construction stores the arguments and calls the manager's Next. Start sends once
 * the StartCode check passes. Execute ends the task when the HS2C_COMBINATION_RUNE_ITEM reply has
 * been parsed and handed to the host connection.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;



namespace PelveVio
{
	public class CombinationRuneItemTask : TransactionTask
	{
		ulong	m_itemID;
	    List<int>     m_runeIndexList = new List<int>();
        
		public CombinationRuneItemTask( ulong itemID, List<int> runeIndexList ) : base( 6000 )
		{
	        // The caller's list reference replaces the initializer's empty list, so changes the
	        // caller makes before Start runs appear in the sent packet.
	        m_runeIndexList = runeIndexList;
			m_itemID = itemID;
			SetName( GetType().Name );
			
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
base.Start( DoNotCallThisFunction );
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_COMBINATION_RUNE_ITEM( Id, m_itemID, m_runeIndexList ) );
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
            case (ushort)EInGame_Packet.HS2C_COMBINATION_RUNE_ITEM:
                {
                    HS_C_Packet.PKT_HS2C_COMBINATION_RUNE_ITEM outPkt = new HS_C_Packet.PKT_HS2C_COMBINATION_RUNE_ITEM(ref reader);
                    result = HANDLE_HS2C_COMBINATION_RUNE_ITEM(ref outPkt);
                }
                break;
            }

            return result;
        }
        /// <summary>
        /// The packet constructor reads the reply; this method only forwards it and always reports
        /// ER_Done.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_COMBINATION_RUNE_ITEM(ref HS_C_Packet.PKT_HS2C_COMBINATION_RUNE_ITEM pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_COMBINATION_RUNE_ITEM(ref pkt);

            return ETransactionResult.ER_Done;
        }
	}
}
