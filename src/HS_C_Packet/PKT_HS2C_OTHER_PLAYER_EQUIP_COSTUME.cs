using PelveVio;
namespace HS_C_Packet {
	/// <summary>
	/// 다른 플레이어 장착 코스튬 정보 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_OTHER_PLAYER_EQUIP_COSTUME {
		// ttt_net_txt('장착한 코스튬 정보', W2CostumeInfo)
		public TypeDefine.W2CostumeInfo m_costume = new TypeDefine.W2CostumeInfo();
		
		// ttt_net_default
		public PKT_HS2C_OTHER_PLAYER_EQUIP_COSTUME() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_OTHER_PLAYER_EQUIP_COSTUME(ref TypeDefine.W2CostumeInfo costume) {
			m_costume = costume;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_OTHER_PLAYER_EQUIP_COSTUME(ref PacketReader reader) : this() { 
			// The costume is filled into the pre-built field object instead of a new one.
			m_costume.UnSerialize(ref reader);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			m_costume.Serialize(ref ar);
		}
	}
}
