/*
 * Tells the host server the client is ready in the instance world with the given ID, then waits
 * for the acknowledgment. Start sends the ID along with the task's Id after the start code check.
 * The ready response is the only protocol Execute handles; it goes to the host network's RPC
 * handler and ends the task.
 */
namespace PelveVio {

	public class ReadyInstanceWorldTask : TransactionTask {
		ulong m_instanceWorldID;

		public ReadyInstanceWorldTask(ulong instanceWorldID) : base(6000) {
			m_instanceWorldID = instanceWorldID;
			SetName(GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction) {
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction) return;
			base.Start(DoNotCallThisFunction);
			KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_READY_INSTANCE_WORLD(Id, m_instanceWorldID));
		}

		public override void Success() {
			base.Success();
		}

		public override void Error() {	
		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) {
			switch (protocol) {
				case HS_C_Packet.PKT_HS2C_READY_INSTANCE_WORLD.ID: {
						var pkt = new HS_C_Packet.PKT_HS2C_READY_INSTANCE_WORLD(ref reader);
						return HANDLE_HS2C_READY_INSTANCE_WORLD(ref pkt);
					}
			}
			// Other protocols are left unread, and the task stays in progress.
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_READY_INSTANCE_WORLD(ref HS_C_Packet.PKT_HS2C_READY_INSTANCE_WORLD pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_READY_INSTANCE_WORLD(ref pkt);
			return ETransactionResult.ER_Done;
		}

	}
}
