/*
 * Asks the host connection to unequip a rune item by its ulong id. The task completes when the
 * HS2C_UNEQUIP_RUNE_ITEM reply is parsed and passed to the host connection's handler. The
 * constructor stores the id and calls the task manager's Next(). Start sends
 * SND_C2HS_UNEQUIP_RUNE_ITEM only when its argument equals the manager's StartCode.
 */
namespace PelveVio
{
	/*!
	 * \brief		UnEquipRuneItemTask TransactionTask Class
	 * \file		Trans_UnEquipRuneItemTask.cs
	 * \date		2016-09-19
	 */
	public class UnEquipRuneItemTask : TransactionTask
	{
		private ulong m_itemId;

		public UnEquipRuneItemTask(ulong itemId)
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
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(
				new HS_C_Packet.SND_C2HS_UNEQUIP_RUNE_ITEM(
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
			// Only the rune unequip reply is parsed; other protocols return ER_Progress.
			switch (protocol)
			{
				case (ushort)HS_C_Packet.Protocols.HS2C_UNEQUIP_RUNE_ITEM:
				{
					HS_C_Packet.PKT_HS2C_UNEQUIP_RUNE_ITEM pkt = new HS_C_Packet.PKT_HS2C_UNEQUIP_RUNE_ITEM(ref reader);
					return HANDLE_HS2C_UNEQUIP_RUNE_ITEM(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}
		public ETransactionResult HANDLE_HS2C_UNEQUIP_RUNE_ITEM(ref HS_C_Packet.PKT_HS2C_UNEQUIP_RUNE_ITEM pkt)
		{
			// The reply is forwarded, and ER_Done follows whatever it contains.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_UNEQUIP_RUNE_ITEM(
				ref pkt
				);
			return ETransactionResult.ER_Done;
		}
	}
}
