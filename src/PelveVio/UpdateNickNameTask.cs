/*
 * Sends an update-nick-name request carrying a string once the manager starts this task. The task
 * completes when the matching reply has been parsed and forwarded to m_hostNet's RPC handler. The
 * string is passed to the packet as given.
 */
using UnityEngine;

namespace PelveVio
{
    public class UpdateNickNameTask : TransactionTask
    {
        string m_nickName;
        public UpdateNickNameTask(string nickName) : base(6000)
        {

            // The constructor stores the string reference as received; no length or content check
            // is made in this class.
            m_nickName = nickName;

            SetName(this.GetType().Name);
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            // Calls without the manager's current StartCode return before base.Start, so the
            // request is not sent.
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
            base.Start(DoNotCallThisFunction);
            // The packet takes the task's Id and then the nickname string.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_UPDATE_NICK_NAME(Id, m_nickName));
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
            case HS_C_Packet.PKT_HS2C_UPDATE_NICK_NAME.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_UPDATE_NICK_NAME(ref reader);
                    return HANDLE_HS2C_UPDATE_NICK_NAME(ref pkt);
                }
            }
            // Any other protocol id returns ER_Progress.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_UPDATE_NICK_NAME(ref HS_C_Packet.PKT_HS2C_UPDATE_NICK_NAME pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_UPDATE_NICK_NAME(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
