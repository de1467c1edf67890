using PelveVio;

namespace HS_C_Packet {
	/// <summary>
	/// PvP 전투 끝 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_PVP_END_BATTLE_INFO {
		// ttt_net_txt('전투 종료 후 변경된 내 랭킹 정보', W2RankingInfo)
		public TypeDefine.W2RankingInfo m_playerRank = new TypeDefine.W2RankingInfo();
		
		// ttt_net_txt('매칭 된 유저 나온 전투 리스트에서 삭제 해야 됨.', W2PvPMatchingUserInfo)
		public TypeDefine.W2PvPMatchingUserInfo m_matchingList = new TypeDefine.W2PvPMatchingUserInfo();
		
		// ttt_net_default
		public PKT_HS2C_PVP_END_BATTLE_INFO() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_PVP_END_BATTLE_INFO(ref TypeDefine.W2RankingInfo playerRank, ref TypeDefine.W2PvPMatchingUserInfo matchingList) {
			m_playerRank = playerRank;
			m_matchingList = matchingList;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_PVP_END_BATTLE_INFO(ref PacketReader reader) : this() {
			// The ranking record is read first and the matching-user record second; swapping them
			// would misparse both.
			m_playerRank.UnSerialize(ref reader);
			m_matchingList.UnSerialize(ref reader);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			m_playerRank.Serialize(ref ar);
			m_matchingList.Serialize(ref ar);
		}
	}
}
