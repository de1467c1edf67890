/*
 * Sends a select-community request holding a community type (one byte) and a community number
 * (unsigned 32-bit) once the manager starts this task. When the matching reply arrives it is
 * parsed and forwarded to m_hostNet's RPC handler, and the task reports ER_Done.
 */
using UnityEngine;

namespace PelveVio
{
    public class SelectCommunityTask : TransactionTask
    {
        byte m_communityType;
        uint m_communityNumber;
        public SelectCommunityTask(byte communityType, uint communityNumber) : base(6000)
        {

            // Both fields are set before SetName and Next(), so they are in place before the
            // manager is told about the task.
            m_communityType = communityType;
            m_communityNumber = communityNumber;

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
            // The type and number are sent after the task's Id with their declared widths, byte
            // and uint, and are not checked here.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_SELECT_COMMUNITY(Id, m_communityType, m_communityNumber));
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
            case HS_C_Packet.PKT_HS2C_SELECT_COMMUNITY.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_SELECT_COMMUNITY(ref reader);
                    return HANDLE_HS2C_SELECT_COMMUNITY(ref pkt);
                }
            }
            // Any other protocol id returns ER_Progress and leaves the reader unread.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_SELECT_COMMUNITY(ref HS_C_Packet.PKT_HS2C_SELECT_COMMUNITY pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_SELECT_COMMUNITY(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
