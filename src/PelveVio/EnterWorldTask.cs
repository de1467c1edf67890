/*
 * Asks the host server to enter a world floor, sending the floor ID and the moebius flag. Execute
 * forwards drop-count packets to their RPC handler while the task keeps waiting, and completes
 * once the enter-world response has been passed on.
 */
namespace PelveVio {

	public class EnterWorldTask : TransactionTask {

		ushort m_moebiusFlag;
		ushort m_floorId;
		int m_getExp;

		public EnterWorldTask(ushort floorId, ushort moebiusFlag) : base(6000) {
			m_moebiusFlag = moebiusFlag;
			m_floorId = floorId;
			SetName(GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction) {
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction) return;
			base.Start(DoNotCallThisFunction);
			// The floor ID goes out first and the flag second, the reverse of the constructor's
			// parameter order.
			KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_ENTER_WORLD(Id, m_floorId, m_moebiusFlag));
		}

		public override void Success() {
			base.Success();
		}

		public override void Error() {
		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) {
			switch (protocol) {
			case HS_C_Packet.PKT_HS2C_ENTER_WORLD.ID: {
					var pkt = new HS_C_Packet.PKT_HS2C_ENTER_WORLD(ref reader);
					return HANDLE_HS2C_ENTER_WORLD(ref pkt);
				}
			case HS_C_Packet.PKT_HS2C_DROP_ITEM_COUNT.ID: {
					var pkt = new HS_C_Packet.PKT_HS2C_DROP_ITEM_COUNT(ref reader);
					return HANDLE_HS2C_DROP_ITEM_COUNT(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_ENTER_WORLD(ref HS_C_Packet.PKT_HS2C_ENTER_WORLD pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_ENTER_WORLD(ref pkt);
			return ETransactionResult.ER_Done;
		}

		/// <summary>
		/// Because this returns ER_Progress, drop counts can arrive any number of times without
		/// ending the task.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_DROP_ITEM_COUNT(ref HS_C_Packet.PKT_HS2C_DROP_ITEM_COUNT pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_DROP_ITEM_COUNT(ref pkt);
			return ETransactionResult.ER_Progress;
		}
	}
}
