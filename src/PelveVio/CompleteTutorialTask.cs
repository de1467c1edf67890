/*
 * Sends a complete-tutorial request through m_hostNet once the transaction manager starts this
 * task. It then waits for the matching reply and passes it to m_hostNet's RPC handler, which ends
 * the task with ER_Done. The constructor registers the task with the manager by calling Next().
 */
using UnityEngine;

namespace PelveVio
{
    public class CompleteTutorialTask : TransactionTask
    {
        uint m_tutorialIndex;
        public CompleteTutorialTask(uint tutorialIndex) : base(6000)
        {

            // The index is stored before Next() is called, so it is already set if the manager
            // goes on to start this task.
            m_tutorialIndex = tutorialIndex;

            SetName(this.GetType().Name);
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            // A caller that passes anything other than the manager's current StartCode is ignored:
            // base.Start does not run and no packet is sent.
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
            base.Start(DoNotCallThisFunction);
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_COMPLETE_TUTORIAL(Id, m_tutorialIndex));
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
            case HS_C_Packet.PKT_HS2C_COMPLETE_TUTORIAL.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_COMPLETE_TUTORIAL(ref reader);
                    return HANDLE_HS2C_COMPLETE_TUTORIAL(ref pkt);
                }
            }
            // Any other protocol id leaves the task pending, and this method does not read from
            // the reader.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_COMPLETE_TUTORIAL(ref HS_C_Packet.PKT_HS2C_COMPLETE_TUTORIAL pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_COMPLETE_TUTORIAL(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
