using PelveVio;
using System;

namespace HS_C_Packet {
	/// <summary>
	/// PvP 대기실 입장 요구 <br/>
	/// C -> HS
	/// </summary>
        public class PKT_C2HS_ENTER_PVP_WAITING_ROOM {
		// ttt_net_txt('t패킷 유알디', S4 )
		public uint m_taskId;
		
		// ttt_net_default
		public PKT_C2HS_ENTER_PVP_WAITING_ROOM() {
		}
		
		// ttt_net_oper_new
		public PKT_C2HS_ENTER_PVP_WAITING_ROOM(ref uint taskId) {
			// The task ID is the only field the request carries.
			m_taskId = taskId;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_C2HS_ENTER_PVP_WAITING_ROOM(ref PacketReader reader) : this() { 
			reader.Read(out this.m_taskId);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_taskId);
		}
	}
	/// <summary>
	/// PvP 시즌 보상 정보 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_PVP_PREV_SEASON_REWARD_INFO {
		// ttt_net_txt('시즌 보상 정보', W2SeasonContentsPrevSeasonInfo)
		public TypeDefine.W2SeasonContentsPrevSeasonInfo m_rewardInfo = new TypeDefine.W2SeasonContentsPrevSeasonInfo();
		
		// ttt_net_default
		public PKT_HS2C_PVP_PREV_SEASON_REWARD_INFO() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_PVP_PREV_SEASON_REWARD_INFO(ref TypeDefine.W2SeasonContentsPrevSeasonInfo rewardInfo) {
			m_rewardInfo = rewardInfo;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_PVP_PREV_SEASON_REWARD_INFO(ref PacketReader reader) : this() {
			// The whole payload is one W2SeasonContentsPrevSeasonInfo record, with no result byte
			// in front of it.
			m_rewardInfo.UnSerialize(ref reader);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			m_rewardInfo.Serialize(ref ar);
		}
	}
	/// <summary>
	/// PvP 대기실 입장 응답 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_ENTER_PVP_WAITING_ROOM {
		// ttt_net_txt('요청 결과 Flag', enum(Result))
		public byte m_result;               // PKT_HS2C_ENTER_PVP_WAITING_ROOM.Result

		// ttt_net_txt('시즌 진행 상황', W2SeasonContentsCurrSeasonInfo)
		public TypeDefine.W2SeasonContentsCurrSeasonInfo m_currSeasonInfo = new TypeDefine.W2SeasonContentsCurrSeasonInfo();
		
		// ttt_net_default
		public PKT_HS2C_ENTER_PVP_WAITING_ROOM() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_ENTER_PVP_WAITING_ROOM(ref byte result, ref TypeDefine.W2SeasonContentsCurrSeasonInfo currSeasonInfo) {
			m_result = result;
			m_currSeasonInfo = currSeasonInfo;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_ENTER_PVP_WAITING_ROOM(ref PacketReader reader) : this() {
			// The season info is read even when the result is not SUCCESS, because the writer
			// always sends it after the result byte.
			reader.Read(out this.m_result);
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
			/// CONDITION_FAIL_LEVEL is code 3 under implicit numbering.
			/// </summary>
			CONDITION_FAIL_LEVEL,       // 요구 레벨보다 유저가 낮음
		}
	}
}
