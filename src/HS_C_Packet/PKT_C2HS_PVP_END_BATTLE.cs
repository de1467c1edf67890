using PelveVio;

namespace HS_C_Packet {
	/// <summary>
	/// PvP 전투 끝 <br/>
	/// C -> HS
	/// </summary>
        public class PKT_C2HS_PVP_END_BATTLE {
		// ttt_net_txt('t패킷 유알디', S4 )
		public uint m_taskId;

		// ttt_net_txt('상대 필드 정보 확인용 ID', S8 )
		public ulong m_targetHeroId;
		
		// ttt_net_txt('승패 여부', 4 )
		public int m_victoryFlag;
		
		// ttt_net_default
		public PKT_C2HS_PVP_END_BATTLE() {
		}
		
		// ttt_net_oper_new
		public PKT_C2HS_PVP_END_BATTLE(ref uint taskId, ref ulong targetHeroId, ref int victoryFlag) {
			m_taskId = taskId;
			m_targetHeroId = targetHeroId;
			m_victoryFlag = victoryFlag;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_C2HS_PVP_END_BATTLE(ref PacketReader reader) : this() {
			reader.Read(out this.m_taskId);
			reader.Read(out this.m_targetHeroId);
			// The victory flag is a four-byte int, not a bool.
			reader.Read(out this.m_victoryFlag);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_taskId);
			ar.Write(this.m_targetHeroId);
			ar.Write(this.m_victoryFlag);
		}
	}
}
