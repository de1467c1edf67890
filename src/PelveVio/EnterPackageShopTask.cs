/*
 * Asks the host server to open the package shop and waits for its reply. Start checks the
 * manager's start code, calls base.Start and sends a request that carries only the task's Id.
 * Execute forwards the enter-package-shop response to the host network's RPC handler and returns
 * ER_Done, and leaves the task in progress for any other protocol.
 */
namespace PelveVio {
	public class EnterPackageShopTask : TransactionTask {

		public EnterPackageShopTask() : base(6000) {
			SetName(GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction) {
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction) return;
			base.Start(DoNotCallThisFunction);
			KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_ENTER_PACKAGE_SHOP(Id));
		}

		public override void Success() {
			base.Success();
		}

		public override void Error() {
			
		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) {
			switch (protocol) {
				case HS_C_Packet.PKT_HS2C_ENTER_PACKAGE_SHOP.ID: {
						var pkt = new HS_C_Packet.PKT_HS2C_ENTER_PACKAGE_SHOP(ref reader);
						return HANDLE_HS2C_ENTER_PACKAGE_SHOP(ref pkt);
					}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_ENTER_PACKAGE_SHOP(ref HS_C_Packet.PKT_HS2C_ENTER_PACKAGE_SHOP pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_ENTER_PACKAGE_SHOP(ref pkt);
			return ETransactionResult.ER_Done;
		}

	}
}
