/*
 * Asks for the costume with the given 64-bit id to be equipped once the transaction manager starts
 * this task. The task ends when the equip reply arrives and has been forwarded to m_hostNet's RPC
 * handler.
 */
using UnityEngine;

namespace PelveVio
{
    public class EquipCostumeTask : TransactionTask
    {
        ulong m_costumeId;
        /// <summary>
        /// Passes 6000 to the base task and names the task after its runtime type, so a subclass
        /// would report its own name.
        /// </summary>
        public EquipCostumeTask(ulong costumeId) : base(6000)
        {

            m_costumeId = costumeId;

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
            // The request is sent only after base.Start has run. It carries the task's Id
            // alongside the costume id.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_EQUIP_COSTUME_ITEM(Id, m_costumeId));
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
            case HS_C_Packet.PKT_HS2C_EQUIP_COSTUME_ITEM.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_EQUIP_COSTUME_ITEM(ref reader);
                    return HANDLE_HS2C_EQUIP_COSTUME_ITEM(ref pkt);
                }
            }
            // Replies with other protocol ids return ER_Progress, so the task keeps waiting.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_EQUIP_COSTUME_ITEM(ref HS_C_Packet.PKT_HS2C_EQUIP_COSTUME_ITEM pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_EQUIP_COSTUME_ITEM(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
