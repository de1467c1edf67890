/*
 * Sends a quick-reward request for a level dungeon, with a dungeon index and a count. The task
 * completes when the matching reply has been forwarded to m_hostNet's RPC handler. Both values are
 * fixed at construction and sent unchanged.
 */
using UnityEngine;

namespace PelveVio
{
    public class QuickRewardLevelDungeonTask : TransactionTask
    {
        int m_dungeonIndex;
        int m_count;
        public QuickRewardLevelDungeonTask(int dungeonIndex, int count) : base(6000)
        {
            // Here the name is set before the fields, but both fields are still assigned before
            // Next() is called.
            SetName(this.GetType().Name);
            m_dungeonIndex = dungeonIndex;
            m_count = count;
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
            base.Start(DoNotCallThisFunction);
            // The packet carries the task's Id, the dungeon index and the count, in that order.
            // Neither int is range-checked here, so zero or negative values go out as given.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_QUICK_REWARD_LEVEL_DUNGEON(Id, m_dungeonIndex, m_count));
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
            case HS_C_Packet.PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON(ref reader);
                    return HANDLE_HS2C_QUICK_REWARD_LEVEL_DUNGEON(ref pkt);
                }
            }
            // Unmatched protocol ids return ER_Progress and leave the reader untouched.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_QUICK_REWARD_LEVEL_DUNGEON(ref HS_C_Packet.PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_QUICK_REWARD_LEVEL_DUNGEON(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
