/*
 * Sends a use-coupon request holding the given coupon string after the manager starts this task.
 * The task ends when the matching reply has been parsed and forwarded to m_hostNet's RPC handler.
 * The string is kept from construction and sent unchanged.
 */
using UnityEngine;

namespace PelveVio
{
    public class UseCuponTask : TransactionTask
    {
        string m_cuponString;
        public UseCuponTask(string cuponString) : base(6000)
        {

            // The string is stored before Next(), so it is set if the manager goes on to start the
            // task.
            m_cuponString = cuponString;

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
            // The coupon string follows the task's Id in the request; it is not trimmed or
            // validated here.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_USE_CUPON(Id, m_cuponString));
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
            case HS_C_Packet.PKT_HS2C_USE_CUPON.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_USE_CUPON(ref reader);
                    return HANDLE_HS2C_USE_CUPON(ref pkt);
                }
            }
            // Unmatched replies keep the task waiting.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_USE_CUPON(ref HS_C_Packet.PKT_HS2C_USE_CUPON pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_USE_CUPON(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
