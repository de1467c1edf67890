using PelveVio;

namespace HS_C_Packet {
	/// <summary>
	/// PvP 전투 프리셋 선택 <br/>
	/// C -> HS
	/// </summary>
        public class PKT_C2HS_PVP_SELECT_PRESET_INDEX {
		// ttt_net_txt('t패킷 유알디', S4 )
		public uint m_taskId;

		// ttt_net_txt('PvP에서 사용하기 위한 전투 프리셋 값', int )
		public int m_selectedPvPPresetIndex1;
		
		// ttt_net_txt('PvP에서 사용하기 위한 전투 프리셋 값', int )
		public int m_selectedPvPPresetIndex2;
		// ttt_net_default
		public PKT_C2HS_PVP_SELECT_PRESET_INDEX() {
		}
		
		// ttt_net_oper_new
		public PKT_C2HS_PVP_SELECT_PRESET_INDEX(ref uint taskId, ref int selectedPvPPresetIndex1, ref int selectedPvPPresetIndex2) {
			m_taskId = taskId;
			m_selectedPvPPresetIndex1 = selectedPvPPresetIndex1;
			m_selectedPvPPresetIndex2 = selectedPvPPresetIndex2;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_C2HS_PVP_SELECT_PRESET_INDEX(ref PacketReader reader) : this() {
			reader.Read(out this.m_taskId);
			// Both preset indexes are sent as four-byte ints in order: index 1, then index 2.
			reader.Read(out this.m_selectedPvPPresetIndex1);
			reader.Read(out this.m_selectedPvPPresetIndex2);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_taskId);
			ar.Write(this.m_selectedPvPPresetIndex1);
			ar.Write(this.m_selectedPvPPresetIndex2);
		}
	}
}
