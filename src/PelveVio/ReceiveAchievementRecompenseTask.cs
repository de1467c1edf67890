/*
 * Sends a receive-achievement-recompense request that names an achievement type and a reward
 * count. When the reply with the matching protocol id arrives, it is parsed and forwarded to
 * m_hostNet's RPC handler, and the task is done. Both ints are captured when the task is
 * constructed.
 */
using UnityEngine;

namespace PelveVio
{
    public class ReceiveAchievementRecompenseTask : TransactionTask
    {
        int m_achieveType;
        int m_rewardCount;
        public ReceiveAchievementRecompenseTask(int achieveType, int rewardCount) : base(6000)
        {

            // Both values are assigned before SetName and Next(), so they are ready before the
            // manager is notified.
            m_achieveType = achieveType;
            m_rewardCount = rewardCount;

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
            // The values are sent in constructor order after the task's Id, with no validation in
            // this class.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE(Id, m_achieveType, m_rewardCount));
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
            case HS_C_Packet.PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref reader);
                    return HANDLE_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref pkt);
                }
            }
            // Any reply other than the recompense packet keeps the task in progress.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref HS_C_Packet.PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref pkt);
             return ETransactionResult.ER_Done;
        }
    }
}
