/*
 * Buys a package shop entry from the host server by index and waits for the result. Start sends
 * the request with the task's Id. Execute passes a package status packet to its RPC handler and
 * stays in progress, then completes when the package buy response arrives and has been handed to
 * the host network.
 */
namespace PelveVio {
	public class BuyShopPackageTask : TransactionTask {

		int m_shopIndex;

		public BuyShopPackageTask(int shopIndex) : base(6000) {
			m_shopIndex = shopIndex;
			SetName(GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction) {
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction) return;
			base.Start(DoNotCallThisFunction);
			KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_BUY_SHOP_PACKAGE_ITEM(Id, m_shopIndex));
		}

		public override void Success() {
			base.Success();
		}

		public override void Error() {

		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) {

			switch (protocol) {
				case HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO.ID: {
						var pkt = new HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO(ref reader);
						return HANDLE_HS2C_GET_PACKAGE_STATUS_INFO(ref pkt);
					}
				case HS_C_Packet.PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.ID: {
						var pkt = new HS_C_Packet.PKT_HS2C_BUY_SHOP_PACKAGE_ITEM(ref reader);
						return HANDLE_HS2C_BUY_SHOP_PACKAGE_ITEM(ref pkt);
					}
			}
			// Unlisted protocols leave the task waiting.
			return ETransactionResult.ER_Progress;
		}

		/// <summary>
		/// Returning ER_Progress keeps the task open, so a status packet alone never completes the
		/// purchase.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_GET_PACKAGE_STATUS_INFO(ref HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_GET_PACKAGE_STATUS_INFO(ref pkt);
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_BUY_SHOP_PACKAGE_ITEM(ref HS_C_Packet.PKT_HS2C_BUY_SHOP_PACKAGE_ITEM pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_BUY_SHOP_PACKAGE_ITEM(ref pkt);
			return ETransactionResult.ER_Done;
		}

	}
}
