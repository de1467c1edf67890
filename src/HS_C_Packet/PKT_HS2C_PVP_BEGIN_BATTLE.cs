using PelveVio;

namespace HS_C_Packet {
	/// <summary>
	/// PvP 전투 시작 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_PVP_BEGIN_BATTLE {
		// ttt_net_txt('결과 Flag', enum (Result) )
		public byte m_result;				// Result
		
		// ttt_net_default
		public PKT_HS2C_PVP_BEGIN_BATTLE() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_PVP_BEGIN_BATTLE(ref byte result) {
			m_result = result;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_PVP_BEGIN_BATTLE(ref PacketReader reader) : this() {
			reader.Read(out this.m_result);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_result);
		}
		
		// ttt_net_enum(Common/Byte)
		public enum Result : byte {
			SUCCESS,                    // 성공
			UNKNOWN_ERROR,        		// 알수없는 오류
			DUPULICATE_PACKET,          // 잦은 빈도로 인한 중복 패킷
			NOT_FOUND_PLAYER,           // 상대를 찾을 수 없음
			TIME_OVER,                  // 제한 시간이 초과됨
			/// <summary>
			/// NOT_SAME_RANK is code 5; it pairs with the rank sent in the begin-battle request.
			/// </summary>
			NOT_SAME_RANK,              // 상대의 필드 정보 확인용 랭킹이 일치 하지 않음
		}
	}
}
