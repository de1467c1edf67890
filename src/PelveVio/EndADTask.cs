/*
 * Reports to the host server that an ad for a shop entry has ended, then waits for the server's
 * acknowledgment. The acknowledgment is passed to the host network's RPC handler, which ends the
 * task.
 */
namespace PelveVio {
	public class EndADTask : TransactionTask {

		int m_shopIndex;
		byte m_result;

		public EndADTask(int shopIndex, byte result) : base(6000) {
			m_shopIndex = shopIndex;
			m_result = result;
			SetName(GetType().Name);
			TransactionTaskManager.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction) {
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction) return;
			base.Start(DoNotCallThisFunction);
			// The packet takes the result byte before the shop index, the reverse of the
			// constructor's parameter order.
			KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_END_AD(Id, m_result, m_shopIndex));
		}

		public override void Success() {
			base.Success();
		}

		public override void Error() {

		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) {
			switch (protocol) {
			case HS_C_Packet.PKT_HS2C_END_AD.ID: {
					var pkt = new HS_C_Packet.PKT_HS2C_END_AD(ref reader);
					return HANDLE_HS2C_END_AD(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_END_AD(ref HS_C_Packet.PKT_HS2C_END_AD pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_END_AD(ref pkt);
			return ETransactionResult.ER_Done;
		}

	}
}
