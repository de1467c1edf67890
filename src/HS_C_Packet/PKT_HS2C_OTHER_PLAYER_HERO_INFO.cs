using PelveVio;
using System.Collections.Generic;

namespace HS_C_Packet {
	/// <summary>
	/// 다른 플레이어 영웅 정보 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_OTHER_PLAYER_HERO_INFO {
		// ttt_net_txt('캐릭터 정보', HeroInfo)
		public TypeDefine.HeroInfo m_heroInfo = new TypeDefine.HeroInfo();

		// ttt_net_txt('장착한 고용병 인포', W2MercenaryInfo)
		public List<TypeDefine.W2MercenaryInfo> m_equipMercenary = new List<TypeDefine.W2MercenaryInfo>();

		// ttt_net_default
		public PKT_HS2C_OTHER_PLAYER_HERO_INFO() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_OTHER_PLAYER_HERO_INFO(ref TypeDefine.HeroInfo heroInfo, ref List<TypeDefine.W2MercenaryInfo> equipMercenary) {
			m_heroInfo = heroInfo;
			m_equipMercenary = equipMercenary;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_OTHER_PLAYER_HERO_INFO(ref PacketReader reader) : this() { 
			// The hero record comes first and the mercenary list is read after it, so the HeroInfo
			// layout must stay fixed for the list to line up.
			m_heroInfo.UnSerialize(ref reader);
			//	'Mercenary Info'
			m_equipMercenary = new List<TypeDefine.W2MercenaryInfo>();
			ushort m_equipMercenary_size = (ushort)0;
			reader.Read(out m_equipMercenary_size);
			for( ushort i = 0; i < m_equipMercenary_size ; ++i ) {
				TypeDefine.W2MercenaryInfo tmp = new TypeDefine.W2MercenaryInfo();
				tmp.UnSerialize(ref reader);
				m_equipMercenary.Add(tmp);
			}
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			m_heroInfo.Serialize(ref ar);
			//	'Mercenary Info'
			{
				// The count is truncated to ushort; entries past 65535 would not be sent.
				ushort m_equipMercenary_size = (ushort)m_equipMercenary.Count;
				ar.Write(m_equipMercenary_size);
				for( ushort i = 0; i < m_equipMercenary_size; ++i) {
					TypeDefine.W2MercenaryInfo tmp = (TypeDefine.W2MercenaryInfo)this.m_equipMercenary[i];
					tmp.Serialize(ref ar);
				}
			}
		}
	}
}
