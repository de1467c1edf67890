/*
 * Asks the host server to buy one shop entry with mileage and waits for the answer. The
 * constructor keeps the index and calls the task manager's Next. Start sends the request with this
 * task's Id. Execute parses incoming packets and hands the buy response to the host network's RPC
 * handler.
 */
namespace PelveVio {
	public class BuyMileageShopItemTask : TransactionTask {

		int m_shopIndex;

		public BuyMileageShopItemTask(int shopIndex) : base(6000) {
			m_shopIndex = shopIndex;
			SetName(GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction) {
			// Any value other than the manager's current StartCode leaves the task unstarted and
			// sends nothing.
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction) return;
			base.Start(DoNotCallThisFunction);
			KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_BUY_SHOP_ITEM_BY_MILEAGE(Id, m_shopIndex));
		}

		public override void Success() {
			base.Success();
		}

		public override void Error() {
			
		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) {
			switch (protocol) {
				case HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM.ID: {
						var pkt = new HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM(ref reader);
						return HANDLE_HS2C_BUY_SHOP_ITEM(ref pkt);
					}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_BUY_SHOP_ITEM(ref HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_BUY_SHOP_ITEM(ref pkt);
			return ETransactionResult.ER_Done;
		}

	}
}
