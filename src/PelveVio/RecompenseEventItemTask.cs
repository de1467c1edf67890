/*
 * Sends SND_C2HS_GET_REWARD_EVENT_ITEM, with a 64-bit event id and an int day index, once the
 * manager starts this task. It ends after the GET_REWARD_EVENT_ITEM reply has been parsed and
 * passed to m_hostNet's RPC handler. The class name and the packet names differ, so search by
 * packet name when tracing traffic.
 */
using UnityEngine;

namespace PelveVio
{
    public class RecompenseEventItemTask : TransactionTask
    {
        ulong m_eventId;
        int m_dayIndex;
        public RecompenseEventItemTask(ulong eventId, int dayIndex) : base(6000)
        {
            // The event id and day index are stored before Next() so they are in place when the
            // task can be started.
            m_eventId = eventId;
            m_dayIndex = dayIndex;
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
            // The task's Id travels first, followed by the event id and then the day index.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_REWARD_EVENT_ITEM(Id, m_eventId, m_dayIndex));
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
            case HS_C_Packet.PKT_HS2C_GET_REWARD_EVENT_ITEM.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GET_REWARD_EVENT_ITEM(ref reader);
                    return HANDLE_HS2C_GET_REWARD_EVENT_ITEM(ref pkt);
                }
            }
            // Replies with other protocol ids return ER_Progress, so the task keeps waiting.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_GET_REWARD_EVENT_ITEM(ref HS_C_Packet.PKT_HS2C_GET_REWARD_EVENT_ITEM pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_REWARD_EVENT_ITEM(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
