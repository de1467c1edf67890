/*
 * Asks the host server to open the regular shop and waits for its reply. The request carries only
 * the task's Id. The enter-shop response is handed to the host network's RPC handler and ends the
 * task, while other protocols keep it waiting.
 */
namespace PelveVio {
	public class EnterShopTask : TransactionTask {

		public EnterShopTask() : base(6000) {
			SetName(GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}
	
		public override void Start(int DoNotCallThisFunction) {
			// Returns without sending when the argument differs from the manager's StartCode.
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction) return;
			base.Start(DoNotCallThisFunction);
			KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_ENTER_SHOP(Id));
		}

		public override void Success() {
		}

		public override void Error() {
			
		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) {
			switch (protocol) {
				case HS_C_Packet.PKT_HS2C_ENTER_SHOP.ID: {
						var pkt = new HS_C_Packet.PKT_HS2C_ENTER_SHOP(ref reader);
						return HANDLE_HS2C_ENTER_SHOP(ref pkt);
					}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_ENTER_SHOP(ref HS_C_Packet.PKT_HS2C_ENTER_SHOP pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_ENTER_SHOP(ref pkt);
			return ETransactionResult.ER_Done;
		}

	}
}
