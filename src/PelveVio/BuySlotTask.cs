/*
 * Asks the host server to buy a slot at the given shop inventory index and waits for the matching
 * reply. That reply goes to the host network's RPC handler before the task reports done. The
 * request goes out only from Start, after the manager's start code check passes.
 */
namespace PelveVio {
	public class BuySlotTask : TransactionTask {

		int m_shopInventoryIndex;

		/// <summary>
		/// The parameter named shopIndex is stored as the inventory index sent in the slot request.
		/// </summary>
		public BuySlotTask(int shopIndex) : base(6000) {
			m_shopInventoryIndex = shopIndex;
			SetName(GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction) {
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction) return;
			base.Start(DoNotCallThisFunction);
			KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_BUY_SHOP_SLOT(Id, m_shopInventoryIndex));
		}

		public override void Success() {
			base.Success();
		}

		public override void Error() {
		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) {
			switch (protocol) {
			case HS_C_Packet.PKT_HS2C_BUY_SHOP_SLOT.ID: {
						var pkt = new HS_C_Packet.PKT_HS2C_BUY_SHOP_SLOT(ref reader);
						return HANDLE_HS2C_BUY_SHOP_SLOT(ref pkt);
					}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_BUY_SHOP_SLOT(ref HS_C_Packet.PKT_HS2C_BUY_SHOP_SLOT pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_BUY_SHOP_SLOT(ref pkt);
			return ETransactionResult.ER_Done;
		}

	}
}
