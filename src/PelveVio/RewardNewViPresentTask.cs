/*
 * Sends SND_C2HS_REWARD_NEWVI_USER with only the task's Id after the manager starts the task. It
 * completes when the REWARD_NEWVI_USER reply has been parsed and forwarded to m_hostNet's RPC
 * handler. The class name differs from the packet names it uses.
 */
using UnityEngine;

namespace PelveVio
{
    public class RewardNewViPresentTask : TransactionTask
    {
        ushort m_floorId;
        /// <summary>
        /// The constructor takes no arguments; it names the task after its runtime type and
        /// notifies the manager with Next().
        /// </summary>
        public RewardNewViPresentTask() : base(6000)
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
            // The send follows base.Start and runs only when the StartCode check passes.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_REWARD_NEWVI_USER(Id));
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
            case HS_C_Packet.PKT_HS2C_REWARD_NEWVI_USER.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_REWARD_NEWVI_USER(ref reader);
                    return HANDLE_HS2C_REWARD_NEWVI_USER(ref pkt);
                }
            }
            // Unmatched protocol ids return ER_Progress.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_REWARD_NEWVI_USER(ref HS_C_Packet.PKT_HS2C_REWARD_NEWVI_USER pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_REWARD_NEWVI_USER(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
