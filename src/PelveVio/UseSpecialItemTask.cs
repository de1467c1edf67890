/*
 * Sends a use-special-item request with an int buff index once the transaction manager starts this
 * task. It finishes when the matching reply has been parsed and forwarded to m_hostNet's RPC
 * handler. The buff index is fixed at construction.
 */
using UnityEngine;

namespace PelveVio
{
    public class UseSpecialItemTask : TransactionTask
    {
        int m_buffIndex;
        public UseSpecialItemTask(int buffIndex) : base(6000)
        {

            // The field is assigned before SetName and Next(), so it is ready before the manager
            // is notified.
            m_buffIndex = buffIndex;
            SetName(this.GetType().Name);
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            // Without the manager's current StartCode, this call returns before base.Start and
            // sends nothing.
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
			base.Start(DoNotCallThisFunction);
            // The buff index is sent after the task's Id, with no range check in this class.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_USE_SPECIAL_ITEM(Id, m_buffIndex));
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
            case HS_C_Packet.PKT_HS2C_USE_SPECIAL_ITEM.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_USE_SPECIAL_ITEM(ref reader);
                    return HANDLE_HS2C_USE_SPECIAL_ITEM(ref pkt);
                }
            }
            // Any other protocol id leaves the task in progress.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_USE_SPECIAL_ITEM(ref HS_C_Packet.PKT_HS2C_USE_SPECIAL_ITEM pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_USE_SPECIAL_ITEM(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
