using PelveVio;
using System;
using System.Collections.Generic;

namespace HS_C_Packet {
	/// <summary>
	/// 이전 시즌 보상 수령<br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_REWARD_PREV_SEASON_PVP {
		// ttt_net_txt('결과 Flag', enum (Result) )
		public byte m_result;				// Result

		// ttt_net_txt('수령한 골드', int )
		public int m_gold;
		
		// ttt_net_txt('수령한 다이아몬드', int )
		public int m_diamond;
		
		// ttt_net_txt('수령한 아이템 목록', W2SimpleItem)
		public List<TypeDefine.W2SimpleItem> m_getItems = new List<TypeDefine.W2SimpleItem>();
		
		// ttt_net_default
		public PKT_HS2C_REWARD_PREV_SEASON_PVP() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_REWARD_PREV_SEASON_PVP(ref byte result, ref int gold, ref int diamond, ref List<TypeDefine.W2SimpleItem> getItems) {
			m_result = result;
			m_gold = gold;
			m_diamond = diamond;
			m_getItems = getItems;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_REWARD_PREV_SEASON_PVP(ref PacketReader reader) : this() { 
			// The body reads the result, then gold and diamond as four-byte ints, then a
			// ushort-counted item list.
			reader.Read(out this.m_result);
			reader.Read(out this.m_gold);
			reader.Read(out this.m_diamond);
			//	'수령한 아이템 목록'
			m_getItems = new List<TypeDefine.W2SimpleItem>();
			ushort m_getItems_size = (ushort)0;
			reader.Read(out m_getItems_size);
			for( ushort i = 0; i < m_getItems_size ; ++i ) {
				TypeDefine.W2SimpleItem tmp = new TypeDefine.W2SimpleItem();
				tmp.UnSerialize(ref reader);
				m_getItems.Add(tmp);
			}
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_result);
			ar.Write(this.m_gold);
			ar.Write(this.m_diamond);
			//	'수령한 아이템 목록'
			{
				// More than 65535 items would wrap the count and send only the wrapped number.
				ushort m_getItems_size = (ushort)m_getItems.Count;
				ar.Write(m_getItems_size);
				for( ushort i = 0; i < m_getItems_size; ++i) {
					TypeDefine.W2SimpleItem tmp = (TypeDefine.W2SimpleItem)this.m_getItems[i];
					tmp.Serialize(ref ar);
				}
			}
		}
		
		// ttt_net_enum(Common/Byte)
		public enum Result : byte {
			SUCCESS,                    // 성공
			UNKNOWN_ERROR,        		// 알수없는 오류
			DUPULICATE_PACKET,          // 잦은 빈도로 인한 중복 패킷
			/// <summary>
			/// NOT_HAVE_INVENTORY is code 3.
			/// </summary>
			NOT_HAVE_INVENTORY,         // 인벤토리가 없음
		}
	}
}
