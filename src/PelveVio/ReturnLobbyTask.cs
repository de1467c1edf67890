/*
 * Sends the host server a return-to-lobby request, then waits for the reply. The request carries
 * the return type, floor ID, experience and gold gained, kill info and item list. Execute handles
 * only the return-lobby response: it forwards it to the host network's RPC handler and completes
 * the task, and anything else keeps the task waiting.
 */
namespace PelveVio {
	using System.Collections.Generic;

	public class ReturnLobbyTask : TransactionTask {

		byte m_returnType; 
		ushort m_floorId; 
		int m_getExp;
		int m_getGold;
		int m_itemTotalCount;
		TypeDefine.MonsterKillInfo m_killInfo = new TypeDefine.MonsterKillInfo();
		/// <summary>
		/// The constructor replaces this list with the caller's own list object, so at Start the
		/// request is built from whatever that list holds then.
		/// </summary>
		List<TypeDefine.W2SimpleItem> m_items = new List<TypeDefine.W2SimpleItem>();

		public ReturnLobbyTask(byte returnType, ushort floorId, int getExp, int getGold, ref List<TypeDefine.W2SimpleItem> items, TypeDefine.MonsterKillInfo killInfo) : base(6000) {
			m_floorId = floorId;
			m_getExp = getExp;
			m_getGold = getGold;
			m_returnType = returnType;
			m_items = items;
			m_killInfo = killInfo;
			SetName(GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction) {
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction) return;
			base.Start(DoNotCallThisFunction);
			KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_RETURN_LOBBY(Id, m_returnType, m_floorId, m_getExp, m_getGold, m_killInfo, m_items));
		}

		public override void Success() {
			base.Success();
		}

		public override void Error() {

		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) {
			switch (protocol) {
			case HS_C_Packet.PKT_HS2C_RETURN_LOBBY.ID: {
						var pkt = new HS_C_Packet.PKT_HS2C_RETURN_LOBBY(ref reader);
						return HANDLE_HS2C_RETURN_LOBBY(ref pkt);
					}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_RETURN_LOBBY(ref HS_C_Packet.PKT_HS2C_RETURN_LOBBY pkt) {
			KNetwork.Instance.m_hostNet.RPC_HS2C_RETURN_LOBBY(ref pkt);
			return ETransactionResult.ER_Done;
		}

	}
}
