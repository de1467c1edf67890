/*
 * Sends a reward-quest request for one quest index once the manager starts this task. The task
 * finishes when the matching reply has been parsed and forwarded to m_hostNet's RPC handler. The
 * quest index is fixed at construction.
 */
using UnityEngine;

namespace PelveVio
{
    public class RewardQuestTask : TransactionTask
    {
        int m_questIndex;
        public RewardQuestTask(int questIndex) : base(6000)
        {

            // Assigned before Next(), so the index is set by the time the manager is notified.
            m_questIndex = questIndex;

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
            // The packet carries the task's Id and then the quest index; the int is not
            // range-checked here.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_REWARD_QUEST(Id, m_questIndex));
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
            case HS_C_Packet.PKT_HS2C_REWARD_QUEST.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_REWARD_QUEST(ref reader);
                    // Only the reward-quest protocol id is parsed; its handler's ER_Done ends the
                    // task.
                    return HANDLE_HS2C_REWARD_QUEST(ref pkt);
                }
            }
            // Any other reply leaves the task waiting.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_REWARD_QUEST(ref HS_C_Packet.PKT_HS2C_REWARD_QUEST pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_REWARD_QUEST(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
