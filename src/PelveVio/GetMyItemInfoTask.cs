/*
 * Requests the item info with a packet that carries only the task's Id. The task finishes once the
 * matching reply has been parsed and forwarded to m_hostNet's RPC handler. Any other incoming
 * protocol leaves the task waiting.
 */
using UnityEngine;

namespace PelveVio
{
    public class GetMyItemInfoTask : TransactionTask
    {

        public GetMyItemInfoTask() : base(6000)
        {

            SetName(this.GetType().Name);
            // Next() is the last step of construction and comes after the name has been set.
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            // The StartCode check keeps any caller without the manager's current code from sending
            // the request.
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
			base.Start(DoNotCallThisFunction);
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_MY_ITEM_INFO(Id));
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
            case HS_C_Packet.PKT_HS2C_GET_MY_ITEM_INFO.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GET_MY_ITEM_INFO(ref reader);
                    return HANDLE_HS2C_GET_MY_ITEM_INFO(ref pkt);
                }
            }
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_GET_MY_ITEM_INFO(ref HS_C_Packet.PKT_HS2C_GET_MY_ITEM_INFO pkt)
        {
			// Parsing happens in Execute; this method only forwards the packet and then signals
			// completion.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_ITEM_INFO(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
