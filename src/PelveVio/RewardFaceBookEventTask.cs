/*
 * Sends a reward-facebook-event request tagged with the task's Id once the transaction manager
 * starts the task. The matching reply is parsed, passed to m_hostNet's RPC handler, and the task
 * reports ER_Done. Nothing but the Id goes into the request.
 */
using UnityEngine;

namespace PelveVio
{
    public class RewardFaceBookEventTask : TransactionTask
    {
        ulong m_itemId;
        public RewardFaceBookEventTask() : base(6000)
        {

            SetName(this.GetType().Name);
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            // Calls without the manager's current StartCode return early, before base.Start and
            // before any packet is sent.
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
            base.Start(DoNotCallThisFunction);
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_REWARD_FACEBOOK_EVENT(Id));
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
            case HS_C_Packet.PKT_HS2C_REWARD_FACEBOOK_EVENT.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_REWARD_FACEBOOK_EVENT(ref reader);
                    // The reply is read from the reader only on a protocol match.
                    return HANDLE_HS2C_REWARD_FACEBOOK_EVENT(ref pkt);
                }
            }
            // Other replies keep the task in progress.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_REWARD_FACEBOOK_EVENT(ref HS_C_Packet.PKT_HS2C_REWARD_FACEBOOK_EVENT pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_REWARD_FACEBOOK_EVENT(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
