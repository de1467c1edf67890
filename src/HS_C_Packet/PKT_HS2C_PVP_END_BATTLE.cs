using PelveVio;

namespace HS_C_Packet {
	/// <summary>
	/// PvP 전투 끝 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_PVP_END_BATTLE {
		// ttt_net_txt('결과 Flag', enum (Result) )
		public byte m_result;				// Result
		
		// ttt_net_txt('현재 진행중인 시즌 컨텐츠 상담 정보', W2SeasonContentsCurrSeasonInfo)
		public TypeDefine.W2SeasonContentsCurrSeasonInfo m_currSeasonInfo = new TypeDefine.W2SeasonContentsCurrSeasonInfo();
		
		// ttt_net_default
		public PKT_HS2C_PVP_END_BATTLE() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_PVP_END_BATTLE(ref byte result, ref TypeDefine.W2SeasonContentsCurrSeasonInfo currSeasonInfo) {
			m_result = result;
			m_currSeasonInfo = currSeasonInfo;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_PVP_END_BATTLE(ref PacketReader reader) : this() {
			reader.Read(out this.m_result);
			// The season info follows the result byte for every result code, including YOU_LOSE.
			m_currSeasonInfo.UnSerialize(ref reader);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_result);
			m_currSeasonInfo.Serialize(ref ar);
		}
		
		// ttt_net_enum(Common/Byte)
		public enum Result : byte {
			SUCCESS,                    // 성공
			UNKNOWN_ERROR,        		// 알수없는 오류
			DUPULICATE_PACKET,          // 잦은 빈도로 인한 중복 패킷
			/// <summary>
			/// YOU_LOSE is code 3 and CHANGE_TARGET_RANK is code 4 under implicit numbering.
			/// </summary>
			YOU_LOSE,          			// 패배함
			CHANGE_TARGET_RANK,		 	// 타겟의 랭킹이 변경 됨
		}
	}
}
