/*
 * Asks the host server to open an instance world of the given type and waits for the matching
 * reply. Start sends the request only when its argument matches the manager's StartCode. Execute
 * ignores other protocols and finishes once the open-instance-world response has been handed to
 * the host network's RPC handler.
 */
namespace PelveVio {

	public class OpenInstanceWorldTask : TransactionTask {

		/// <summary>
		/// This value is sent unchanged in the open request; the task never reads it otherwise.
		/// </summary>
		uint m_instanceWorldType;

		public OpenInstanceWorldTask(uint instanceWorldType) : base(6000) {
			m_instanceWorldType = instanceWorldType;
			SetName(GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction) {
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction) return;
			base.Start(DoNotCallThisFunction);
			KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_OPEN_INSTANCE_WORLD(Id, m_instanceWorldType));
		}

		public override void Success() {
			base.Success();
		}

		public override void Error() {		
		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) {
			switch (protocol) {
			case HS_C_Packet.PKT_HS2C_OPEN_INSTANCE_WORLD.ID: {
						var pkt = new HS_C_Packet.PKT_HS2C_OPEN_INSTANCE_WORLD(ref reader);
						return HANDLE_HS2C_OPEN_INSTANCE_WORLD(ref pkt);
					}
			}
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_OPEN_INSTANCE_WORLD(ref HS_C_Packet.PKT_HS2C_OPEN_INSTANCE_WORLD pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_OPEN_INSTANCE_WORLD(ref pkt);
			return ETransactionResult.ER_Done;
		}
	}
}
