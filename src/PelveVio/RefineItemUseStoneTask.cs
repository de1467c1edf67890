/*
 * Sends an item id and a refine count to the host connection as SND_C2HS_REFINE_ITEM_USE_STONE.
 * The task completes on the host's HS2C_REFINE_ITEM reply, which is forwarded to the host
 * connection's handler. The constructor stores both values and calls the task manager's Next().
 * Start sends only when passed the manager's StartCode.
 */
namespace PelveVio
{
	/*!
	 * \brief			RefineItemUseStoneTask TransactionTask Class
	 * \file			Trans_RefineItemUseStoneTask.cs
	 * \date			2016-08-13
	 */
	public class RefineItemUseStoneTask : TransactionTask
	{
		private ulong m_itemID;
		/// <summary>
		/// The count is sent as given, so zero or negative counts reach the host unchanged.
		/// </summary>
		private int m_refineCount;
		public RefineItemUseStoneTask(ulong itemID, int refineCount)
			: base()
		{
			m_itemID = itemID;
			m_refineCount = refineCount;
			SetName(this.GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction)
		{
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;

			base.Start(DoNotCallThisFunction);
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(
						new HS_C_Packet.SND_C2HS_REFINE_ITEM_USE_STONE(
							Id,
							m_itemID,
							m_refineCount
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
			switch (protocol)
			{
				// The awaited reply is HS2C_REFINE_ITEM, not a protocol named after the use-stone
				// request; any other protocol keeps ER_Progress.
				case (ushort)HS_C_Packet.Protocols.HS2C_REFINE_ITEM:
				{
					HS_C_Packet.PKT_HS2C_REFINE_ITEM pkt = new HS_C_Packet.PKT_HS2C_REFINE_ITEM(ref reader);
					return HANDLE_HS2C_REFINE_ITEM(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_REFINE_ITEM(ref HS_C_Packet.PKT_HS2C_REFINE_ITEM pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_REFINE_ITEM(ref pkt);
			return ETransactionResult.ER_Done;
		}
	}
}
