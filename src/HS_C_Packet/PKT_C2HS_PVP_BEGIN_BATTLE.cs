using PelveVio;

namespace HS_C_Packet {
	/// <summary>
	/// PvP 전투 시작 <br/>
	/// C -> HS
	/// </summary>
        public class PKT_C2HS_PVP_BEGIN_BATTLE {
		// ttt_net_txt('t패킷 유알디', S4 )
		public uint m_taskId;
		
		// ttt_net_txt('상대 필드 정보', S8 )
		public ulong m_targetHeroId;
		
		// ttt_net_txt('상대 필드 정보 확인용 랭킹', int )
		public int m_targetHeroRank;
		
		
		// ttt_net_default
		public PKT_C2HS_PVP_BEGIN_BATTLE() {
		}
		
		// ttt_net_oper_new
		public PKT_C2HS_PVP_BEGIN_BATTLE(ref uint taskId, ref ulong targetHeroId, ref int targetHeroRank) {
			m_taskId = taskId;
			m_targetHeroId = targetHeroId;
			m_targetHeroRank = targetHeroRank;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_C2HS_PVP_BEGIN_BATTLE(ref PacketReader reader) : this() {
			reader.Read(out this.m_taskId);
			reader.Read(out this.m_targetHeroId);
			// The rank is sent alongside the target ID; the response code NOT_SAME_RANK is defined
			// for a rank that does not match.
			reader.Read(out this.m_targetHeroRank);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_taskId);
			ar.Write(this.m_targetHeroId);
			ar.Write(this.m_targetHeroRank);
		}
	}
}
