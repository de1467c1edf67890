/*
 * Requests the event list with a packet that carries only the task's Id. The task completes when
 * the event-end packet arrives. It keeps no fields, so it takes no constructor arguments.
 */
using UnityEngine;

namespace PelveVio
{
    public class GetEventListTask : TransactionTask
    {
        public GetEventListTask() : base(6000)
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
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_EVENT_LIST(Id));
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
            // Only the end packet is matched. Unlike the other replies it is not parsed from the
            // reader, and its handler is called with no payload.
            case HS_C_Packet.PKT_HS2C_GET_EVENT_END.Id:
                {
                    return HANDLE_HS2C_GET_EVENT_END();
                }
            }
            // Every other protocol id keeps the task in progress, including any that arrive before
            // the end packet.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_GET_EVENT_END()
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_EVENT_END();
            return ETransactionResult.ER_Done;
        }
    }
}
