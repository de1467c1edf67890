/*
 * Sends a resurrection request that carries only the task's Id. The task completes when the
 * resurrection reply is parsed and forwarded to m_hostNet's RPC handler. It needs no arguments and
 * stores no state.
 */
using UnityEngine;

namespace PelveVio
{
    public class ResurrectionTask : TransactionTask
    {
        public ResurrectionTask() : base(6000)
        {

            SetName(this.GetType().Name);
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            // Start does nothing unless it receives the manager's current StartCode, so a stray
            // call cannot send a second request.
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
            base.Start(DoNotCallThisFunction);
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_RESURRECTION(Id));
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
            case HS_C_Packet.PKT_HS2C_RESURRECTION.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_RESURRECTION(ref reader);
                    // Only this protocol id causes a parse, and the handler's result becomes the
                    // task's result.
                    return HANDLE_HS2C_RESURRECTION(ref pkt);
                }
            }
            // Unmatched replies leave the task pending.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_RESURRECTION(ref HS_C_Packet.PKT_HS2C_RESURRECTION pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_RESURRECTION(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
