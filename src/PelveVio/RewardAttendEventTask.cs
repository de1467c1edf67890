/*
 * Sends a reward-attend-event request that carries only the task's Id, and waits for the matching
 * reply. Once that reply has been parsed and handed to m_hostNet's RPC handler, Execute returns
 * ER_Done and the task finishes.
 */
using UnityEngine;

namespace PelveVio
{
    public class RewardAttendEventTask : TransactionTask
    {
        ulong m_itemId;
        /// <summary>
        /// Passes 6000 to the base task; the constructor takes no arguments and only names and
        /// registers the task.
        /// </summary>
        public RewardAttendEventTask() : base(6000)
        {

            SetName(this.GetType().Name);
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
            base.Start(DoNotCallThisFunction);
            // The request is sent only after base.Start, and only when the StartCode check passes.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_REWARD_ATTEND_EVENT(Id));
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
            switch(protocol)
            {
            case HS_C_Packet.PKT_HS2C_REWARD_ATTEND_EVENT.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_REWARD_ATTEND_EVENT(ref reader);
                    return HANDLE_HS2C_REWARD_ATTEND_EVENT(ref pkt);
                }
            }
            // Any other protocol id returns ER_Progress without reading from the reader.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_REWARD_ATTEND_EVENT(ref HS_C_Packet.PKT_HS2C_REWARD_ATTEND_EVENT pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_REWARD_ATTEND_EVENT(ref pkt);
             return ETransactionResult.ER_Done;
        }
    }
}
