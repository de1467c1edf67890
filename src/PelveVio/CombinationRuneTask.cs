/*
 * Requests a rune combination on a rune page from a list of rune indexes and waits for the reply.
 * The constructor stores the page and list and calls the manager's Next. Start checks StartCode,
 * runs base.Start, then sends the request with the task Id. Execute completes only on
 * HS2C_COMBINATION_RUNE.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;



namespace PelveVio
{
	public class CombinationRuneTask : TransactionTask
	{
		int m_runePage;        
        List<int> m_runeIndexList = new List<int>();
        
        public CombinationRuneTask( int runePage, List<int> runeIndexList ) : base( 6000 )
        {
            // The list is kept by reference, not copied here; if the argument is null the field
            // becomes null and the empty initializer list is lost.
            m_runeIndexList = runeIndexList;
            m_runePage      = runePage;            
            SetName( GetType().Name );

            TransactionTaskManager.Instance.Next();
        }

        public override void Start( int DoNotCallThisFunction )
        {
            if( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
                return;
base.Start( DoNotCallThisFunction );

            KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_COMBINATION_RUNE( Id, m_runePage, m_runeIndexList ) );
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
            // Unrelated protocols get this default, so the task stays in progress.
            ETransactionResult result = ETransactionResult.ER_Progress;

            switch (protocol)
            {
            case (ushort)EInGame_Packet.HS2C_COMBINATION_RUNE:
                {
                    HS_C_Packet.PKT_HS2C_COMBINATION_RUNE outPkt = new HS_C_Packet.PKT_HS2C_COMBINATION_RUNE(ref reader);
                    result = HANDLE_HS2C_COMBINATION_RUNE(ref outPkt);
                }
                break;
            }

            return result;
        }
        public ETransactionResult HANDLE_HS2C_COMBINATION_RUNE(ref HS_C_Packet.PKT_HS2C_COMBINATION_RUNE pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_COMBINATION_RUNE(ref pkt);

            return ETransactionResult.ER_Done;
        }
	}
}
