/*
 * Buys one shop entry from the host server and also takes in the mail data the server sends with
 * the purchase reply. After Start sends the request with the task's Id, Execute parses each
 * incoming packet by protocol ID. The three mail list packets go to the host network's RPC
 * handlers while the task keeps waiting, and only the buy response ends it.
 */
namespace PelveVio {
	public class BuyShopItemTask : TransactionTask {

		int m_shopIndex;
		
		public BuyShopItemTask(int shopIndex) : base(6000) {
			m_shopIndex = shopIndex;
			SetName(GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}
		
		public override void Start(int DoNotCallThisFunction) {
			// Start does nothing unless the argument equals the manager's StartCode, so only a
			// caller holding that code sends the request.
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction) return;
			base.Start(DoNotCallThisFunction);
			KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_BUY_SHOP_ITEM(Id, m_shopIndex));
		}

		public override void Success() {
			base.Success();
		}

		public override void Error() {
		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) {
			switch (protocol) {
			case HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST.ID: {
					var pkt = new HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST(ref reader);
					return HANDLE_HS2C_GET_MY_MAIL_LIST(ref pkt);
				}
			case HS_C_Packet.PKT_HS2C_GET_MY_MAIL_ITEM_LIST.ID: {
					var pkt = new HS_C_Packet.PKT_HS2C_GET_MY_MAIL_ITEM_LIST(ref reader);
					return HANDLE_HS2C_GET_MY_MAIL_ITEM_LIST(ref pkt);
				}
			case HS_C_Packet.PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST.ID: {
					var pkt = new HS_C_Packet.PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref reader);
					return HANDLE_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref pkt);
				}
			case HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM.ID: {
					var pkt = new HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM(ref reader);
					return HANDLE_HS2C_BUY_SHOP_ITEM(ref pkt);
				}
			}
			// Any protocol not listed is left unread, and the task keeps waiting.
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_GET_MY_MAIL_LIST(ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_GET_MY_MAIL_LIST(ref pkt);
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_GET_MY_MAIL_ITEM_LIST(ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_ITEM_LIST pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_GET_MY_MAIL_ITEM_LIST(ref pkt);
			return ETransactionResult.ER_Progress;
		}
		public ETransactionResult HANDLE_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref pkt);
			return ETransactionResult.ER_Progress;
		}

		/// <summary>
		/// This is the only handler here that returns ER_Done; the three mail handlers return
		/// ER_Progress.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_BUY_SHOP_ITEM(ref HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_BUY_SHOP_ITEM(ref pkt);
			return ETransactionResult.ER_Done;
		}

	}
}
