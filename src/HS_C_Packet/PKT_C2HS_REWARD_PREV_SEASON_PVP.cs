using PelveVio;

namespace HS_C_Packet {
	/// <summary>
	/// 이전 시즌 보상 수령<br/>
	/// C -> HS
	/// </summary>
        public class PKT_C2HS_REWARD_PREV_SEASON_PVP {
		// ttt_net_txt('t패킷 유알디', S4 )
		public uint m_taskId;
		
		// ttt_net_default
		public PKT_C2HS_REWARD_PREV_SEASON_PVP() {
		}
		
		// ttt_net_oper_new
		public PKT_C2HS_REWARD_PREV_SEASON_PVP(ref uint taskId) {
			m_taskId = taskId;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_C2HS_REWARD_PREV_SEASON_PVP(ref PacketReader reader) : this() { 
			// The task ID is the request's only field.
			reader.Read(out this.m_taskId);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_taskId);
		}
	}
}
