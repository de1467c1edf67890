/*
 * Asks the host to change an item's lock state and waits for the reply. The constructor stores the
 * arguments and calls the manager's Next. Start, guarded by StartCode, sends the request tagged
 * with the task Id. Execute finishes the task only on the matching reply.
 */
using UnityEngine;
using System.Security.Cryptography;



namespace PelveVio
{
	public class ChangeStateItemLockTask : TransactionTask
	{
		ulong m_itemId;
		int m_state;
        
        public ChangeStateItemLockTask(ulong itemId, int state) : base( 6000 )
        {
			m_state = state;
			m_itemId = itemId;

            SetName( GetType().Name );

            TransactionTaskManager.Instance.Next();
        }
		
        public override void Start( int DoNotCallThisFunction )
        {
			// Any value other than the manager's current StartCode makes Start do nothing, so
			// neither base.Start nor the send runs.
			if( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
base.Start( DoNotCallThisFunction );
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_CHANGE_STATE_ITEM_LOCK( Id, m_itemId, m_state ) );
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
            // Protocols other than the lock-state reply leave the result at ER_Progress, so the
            // task keeps waiting.
            ETransactionResult result = ETransactionResult.ER_Progress;

            switch (protocol)
            {
			case (ushort)InGame_General_Protocol.HS2C_CHANGE_STATE_ITEM_LOCK:
			{
				HS_C_Packet.PKT_HS2C_CHANGE_STATE_ITEM_LOCK outPkt = new HS_C_Packet.PKT_HS2C_CHANGE_STATE_ITEM_LOCK(ref reader);
				result = HANDLE_HS2C_CHANGE_STATE_ITEM_LOCK(ref outPkt);
			}
	        break;
            }

            return result;
        }
        public ETransactionResult HANDLE_HS2C_CHANGE_STATE_ITEM_LOCK(ref HS_C_Packet.PKT_HS2C_CHANGE_STATE_ITEM_LOCK pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_CHANGE_STATE_ITEM_LOCK(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
