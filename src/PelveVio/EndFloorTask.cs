/*
 * Reports a finished floor to the host server: the floor ID, experience and gold gained, monster
 * kill info, dropped items and whether a warp stone was used. Start sends all of it in one request
 * with the task's Id. Execute forwards current-money and drop-count packets to their RPC handlers
 * while waiting, and finishes only when the end-floor response arrives.
 */
namespace PelveVio {
	using System.Collections.Generic;
	
	public class EndFloorTask : TransactionTask {

		ushort m_floorId;
		int m_getExp;
		int m_getGold;
		bool m_useWarpStone;
		/// <summary>
		/// The constructor replaces this initializer's list with the caller's list. The task holds
		/// that same list object, so changes the caller makes before Start are what the request is
		/// built from.
		/// </summary>
		List<TypeDefine.W2SimpleItem> m_items = new List<TypeDefine.W2SimpleItem>();
		TypeDefine.MonsterKillInfo m_killInfo = new TypeDefine.MonsterKillInfo();

		public EndFloorTask(ushort floorId, int getExp, int getGold, ref List<TypeDefine.W2SimpleItem> dropItems, TypeDefine.MonsterKillInfo kilInfo, bool useWarpStone) : base(6000) {
			m_floorId = floorId;
			m_getExp = getExp;
			m_getGold = getGold;
			m_items = dropItems;
			m_killInfo = kilInfo;
			m_useWarpStone = useWarpStone;
			SetName(GetType().Name);
			TransactionTaskManager.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction) {
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction) return;
			base.Start(DoNotCallThisFunction);
			KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_END_FLOOR(Id, m_floorId, m_getExp, m_getGold, m_killInfo, m_items, m_useWarpStone));
		}

		public override void Success() {
			base.Success();
		}

		public override void Error() {

		}

		/// <summary>
		/// Of the three packets handled, only PKT_HS2C_END_FLOOR returns ER_Done; unlisted
		/// protocols keep the task waiting.
		/// </summary>
		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) {
			switch (protocol) {
			case HS_C_Packet.PKT_HS2C_CURRENT_MONEY.ID: {
					var pkt = new HS_C_Packet.PKT_HS2C_CURRENT_MONEY(ref reader);
					return HANDLE_HS2C_CURRENT_MONEY(ref pkt);
				}
			case HS_C_Packet.PKT_HS2C_END_FLOOR.ID: {
						var pkt = new HS_C_Packet.PKT_HS2C_END_FLOOR(ref reader);
						return HANDLE_HS2C_END_FLOOR(ref pkt);
					}
			case HS_C_Packet.PKT_HS2C_DROP_ITEM_COUNT.ID: {
						var pkt = new HS_C_Packet.PKT_HS2C_DROP_ITEM_COUNT(ref reader);
						return HANDLE_HS2C_DROP_ITEM_COUNT(ref pkt);
					}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_CURRENT_MONEY(ref HS_C_Packet.PKT_HS2C_CURRENT_MONEY pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_CURRENT_MONEY(ref pkt);
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_END_FLOOR(ref HS_C_Packet.PKT_HS2C_END_FLOOR pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_END_FLOOR(ref pkt);
			return ETransactionResult.ER_Done;
		}

		public ETransactionResult HANDLE_HS2C_DROP_ITEM_COUNT(ref HS_C_Packet.PKT_HS2C_DROP_ITEM_COUNT pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_DROP_ITEM_COUNT(ref pkt);
			return ETransactionResult.ER_Progress;
		}

	}
}
