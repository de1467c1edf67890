using PelveVio;
using System.Collections.Generic;

namespace HS_C_Packet {
	/// <summary>
	/// 다른 플레이어 장착 아이템 정보 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_OTHER_PLAYER_EQUIP_INFOS {
		// ttt_net_txt('장착한 아이템 목록(+코스튬)', W2Item)
		public List<TypeDefine.W2Item> m_items = new List<TypeDefine.W2Item>();
		
		// ttt_net_default
		public PKT_HS2C_OTHER_PLAYER_EQUIP_INFOS() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_OTHER_PLAYER_EQUIP_INFOS(ref List<TypeDefine.W2Item> items) {
			m_items = items;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_OTHER_PLAYER_EQUIP_INFOS(ref PacketReader reader) : this() { 
			//	'Item Info'
			m_items = new List<TypeDefine.W2Item>();
			// The list holds equipped items as W2Item records; an empty list is a zero count.
			ushort m_items_size = (ushort)0;
			reader.Read(out m_items_size);
			for( ushort i = 0; i < m_items_size ; ++i ) {
				TypeDefine.W2Item tmp = new TypeDefine.W2Item();
				tmp.UnSerialize(ref reader);
				m_items.Add(tmp);
			}
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			//	'Item Info'
			{
				// The count is truncated to ushort, as in the other list writers.
				ushort m_items_size = (ushort)m_items.Count;
				ar.Write(m_items_size);
				for( ushort i = 0; i < m_items_size; ++i) {
					TypeDefine.W2Item tmp = (TypeDefine.W2Item)this.m_items[i];
					tmp.Serialize(ref ar);
				}
			}
		}
	}
}
