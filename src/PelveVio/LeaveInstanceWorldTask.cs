/*
 * Tells the host server that the player is leaving an instance world, then waits for the server's
 * reply. The request carries the world ID, the monster ID list, gold gained and dropped items.
 * Execute handles only that reply: it is forwarded to the host network's RPC handler and completes
 * the task.
 */
namespace PelveVio {
	using TypeDefine;
	using System.Collections.Generic;

	public class LeaveInstanceWorldTask : TransactionTask {

		ulong m_instanceWorldID;
		int m_getGold;
		List<ushort> m_monsterIds = new List<ushort>();
		List<W2SimpleItem> m_dropItems = new List<W2SimpleItem>();

		public LeaveInstanceWorldTask(ulong instanceWorldID, List<ushort> monsterIds, int getGold, List<W2SimpleItem> dropItems) : base(6000) {
			// Both lists are the caller's own objects, not copies, so Start builds the request
			// from whatever they hold at that time.
			m_monsterIds = monsterIds;
			m_getGold = getGold;
			m_dropItems = dropItems;
			m_instanceWorldID = instanceWorldID;
			SetName(GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction) {
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction) return;
			base.Start(DoNotCallThisFunction);
			KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_LEAVE_INSTANCE_WORLD(Id, m_instanceWorldID, m_monsterIds, m_getGold, m_dropItems));
		}

		public override void Success() {
			base.Success();
		}

		public override void Error() {
		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) {
			switch (protocol) {
			case HS_C_Packet.PKT_HS2C_LEAVE_INSTANCE_WORLD.ID: {
						var pkt = new HS_C_Packet.PKT_HS2C_LEAVE_INSTANCE_WORLD(ref reader);
						return HANDLE_HS2C_LEAVE_INSTANCE_WORLD(ref pkt);
					}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_LEAVE_INSTANCE_WORLD(ref HS_C_Packet.PKT_HS2C_LEAVE_INSTANCE_WORLD pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_LEAVE_INSTANCE_WORLD(ref pkt);
			return ETransactionResult.ER_Done;
		}
	}
}
