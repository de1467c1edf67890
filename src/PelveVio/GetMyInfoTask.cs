/*
 * Sends SND_C2HS_GET_MY_INFO, tagged with the task's Id, when started with the manager's
 * StartCode. It then parses the matching reply and forwards it to m_hostNet's RPC handler before
 * reporting ER_Done.
 */
using UnityEngine;

namespace PelveVio
{
    public class GetMyInfoTask : TransactionTask
    {

        public GetMyInfoTask() : base(6000)
        {

            SetName(this.GetType().Name);
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            // A call whose argument differs from the manager's StartCode returns before
            // base.Start, so nothing is sent.
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
            base.Start(DoNotCallThisFunction);
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_MY_INFO(Id));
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
            case HS_C_Packet.PKT_HS2C_GET_MY_INFO.Id:
                {
                    // The reply packet is built from the reader only when the protocol id matches,
                    // and is handed on by ref to the handler below.
                    var pkt = new HS_C_Packet.PKT_HS2C_GET_MY_INFO(ref reader);
                    return HANDLE_HS2C_GET_MY_INFO(ref pkt);
                }
            }
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_GET_MY_INFO(ref HS_C_Packet.PKT_HS2C_GET_MY_INFO pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_INFO(ref pkt);
			            // The task reports done as soon as the RPC handler returns, whatever the
			            // reply contained.
			            return ETransactionResult.ER_Done;
        }
    }
}
