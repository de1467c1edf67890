/*
 * Asks the host connection to unequip a costume by its ulong id. The task completes when the
 * HS2C_UNEQUIP_COSTUME_ITEM reply is forwarded to the host connection's handler. The constructor
 * stores the id and calls the task manager's Next(). Start, gated on the manager's StartCode,
 * sends SND_C2HS_UNEQUIP_COSTUME_ITEM with the task Id first.
 */
namespace PelveVio
{
	/*!
	 * \brief			UnEquipCostumeTask TransactionTask Class
	 * \file			Trans_UnEquipCostumeTask.cs
	 * \date			2016-08-13
	 */
	public class UnEquipCostumeTask : TransactionTask
	{
		private ulong m_costumeId;
		public UnEquipCostumeTask(ulong costumeId)
			: base()
		{
			m_costumeId = costumeId;
			SetName(this.GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction)
		{
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;

			base.Start(DoNotCallThisFunction);
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(
						new HS_C_Packet.SND_C2HS_UNEQUIP_COSTUME_ITEM(
							Id,
							m_costumeId
						));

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
			// Only the costume reply is parsed. The plain item and rune unequip replies, like any
			// other protocol, keep this task at ER_Progress.
			switch (protocol)
			{
				case (ushort)HS_C_Packet.Protocols.HS2C_UNEQUIP_COSTUME_ITEM:
				{
					HS_C_Packet.PKT_HS2C_UNEQUIP_COSTUME_ITEM pkt = new HS_C_Packet.PKT_HS2C_UNEQUIP_COSTUME_ITEM(ref reader);
					return HANDLE_HS2C_UNEQUIP_COSTUME_ITEM(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_UNEQUIP_COSTUME_ITEM(ref HS_C_Packet.PKT_HS2C_UNEQUIP_COSTUME_ITEM pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_UNEQUIP_COSTUME_ITEM(ref pkt);
			return ETransactionResult.ER_Done;
		}
	}
}
