/*
 * Asks the host connection to unequip an item by its ulong id. The task completes when the
 * HS2C_UNEQUIP_ITEM reply is parsed and handed to the host connection's handler. The constructor
 * stores the id and calls the task manager's Next(). Start sends SND_C2HS_UNEQUIP_ITEM only when
 * passed the manager's StartCode.
 */
namespace PelveVio
{
	/*!
	 * \brief			UnEquipItemTask TransactionTask Class
	 * \file			Trans_UnEquipItemTask.cs
	 * \date			2016-08-13
	 */
	public class UnEquipItemTask : TransactionTask
	{
		private ulong m_itemId;
		public UnEquipItemTask(ulong itemId)
			: base()
		{
			m_itemId = itemId;
			SetName(this.GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction)
		{
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;

			base.Start(DoNotCallThisFunction);
			// The packet carries the task Id followed by the item id.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(
						new HS_C_Packet.SND_C2HS_UNEQUIP_ITEM(
							Id,
							m_itemId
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
			// Other protocols leave the task waiting at ER_Progress.
			switch (protocol)
			{
				case (ushort)HS_C_Packet.Protocols.HS2C_UNEQUIP_ITEM:
				{
					HS_C_Packet.PKT_HS2C_UNEQUIP_ITEM pkt = new HS_C_Packet.PKT_HS2C_UNEQUIP_ITEM(ref reader);
					return HANDLE_HS2C_UNEQUIP_ITEM(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_UNEQUIP_ITEM(ref HS_C_Packet.PKT_HS2C_UNEQUIP_ITEM pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_UNEQUIP_ITEM(ref pkt);
			return ETransactionResult.ER_Done;
		}
	}
}
