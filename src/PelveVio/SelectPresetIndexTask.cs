/*
 * Sends a select-preset-index request with one int preset index once the manager starts this task.
 * The task finishes when the matching reply has been parsed and passed to m_hostNet's RPC handler.
 * The index is captured at construction and sent unchanged.
 */
using UnityEngine;

namespace PelveVio
{
    public class SelectPresetIndexTask : TransactionTask
    {
        int m_presetIndex;
        public SelectPresetIndexTask(int presetIndex) : base(6000)
        {

            // Stored before Next() so that the index is already set when the manager is notified.
            m_presetIndex = presetIndex;

            SetName(this.GetType().Name);
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            // Without the manager's current StartCode, Start returns before base.Start and nothing
            // is sent.
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
            base.Start(DoNotCallThisFunction);
            // The preset index follows the task's Id in the request.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_SELECT_PRESET_INDEX(Id, m_presetIndex));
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
            case HS_C_Packet.PKT_HS2C_SELECT_PRESET_INDEX.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_SELECT_PRESET_INDEX(ref reader);
                    return HANDLE_HS2C_SELECT_PRESET_INDEX(ref pkt);
                }
            }
            // Unmatched replies keep the task in progress.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_SELECT_PRESET_INDEX(ref HS_C_Packet.PKT_HS2C_SELECT_PRESET_INDEX pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_SELECT_PRESET_INDEX(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
