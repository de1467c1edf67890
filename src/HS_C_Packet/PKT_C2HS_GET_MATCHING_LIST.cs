using PelveVio;
using System.Collections.Generic;

namespace HS_C_Packet {
	/// <summary>
	/// 새로운 매칭 리스트 요청 <br/>
	/// C -> HS
	/// </summary>
        public class PKT_C2HS_GET_MATCHING_LIST {
		// ttt_net_txt('t패킷 유알디', S4 )
		public uint m_taskId;

		// ttt_net_default
		public PKT_C2HS_GET_MATCHING_LIST() {
		}
		
		// ttt_net_oper_new
		public PKT_C2HS_GET_MATCHING_LIST(ref uint taskId) {
			m_taskId = taskId;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_C2HS_GET_MATCHING_LIST(ref PacketReader reader) : this() { 
			reader.Read(out this.m_taskId);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_taskId);
		}
	}
	/// <summary>
	/// 매칭 리스트 정보 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_GET_MATCHING_LIST {
		// ttt_net_txt('매칭 리스트 정보', W2PvPMatchingUserInfo)
		public List<TypeDefine.W2PvPMatchingUserInfo> m_matchingList = new List<TypeDefine.W2PvPMatchingUserInfo>();
		
		// ttt_net_default
		public PKT_HS2C_GET_MATCHING_LIST() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_GET_MATCHING_LIST(ref List<TypeDefine.W2PvPMatchingUserInfo> matchingList) {
			m_matchingList = matchingList;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_GET_MATCHING_LIST(ref PacketReader reader) : this() {
			//	'매칭 리스트 정보'
			m_matchingList = new List<TypeDefine.W2PvPMatchingUserInfo>();
			// An empty list arrives as a zero count.
			ushort m_matchingList_size = (ushort)0;
			reader.Read(out m_matchingList_size);
			for( ushort i = 0; i < m_matchingList_size ; ++i ) {
				TypeDefine.W2PvPMatchingUserInfo tmp = new TypeDefine.W2PvPMatchingUserInfo();
				tmp.UnSerialize(ref reader);
				m_matchingList.Add(tmp);
			}
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			//	'매칭 리스트 정보'
			{
				// More than 65535 users would wrap the ushort count, and only the wrapped number
				// of entries would be written.
				ushort m_matchingList_size = (ushort)m_matchingList.Count;
				ar.Write(m_matchingList_size);
				for( ushort i = 0; i < m_matchingList_size; ++i) {
					TypeDefine.W2PvPMatchingUserInfo tmp = (TypeDefine.W2PvPMatchingUserInfo)this.m_matchingList[i];
					tmp.Serialize(ref ar);
				}
			}
		}
	}
	/// <summary>
	/// 매칭 리스트 전송 끝 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_GET_MATCHING_LIST_END {
		// ttt_net_default
		public PKT_HS2C_GET_MATCHING_LIST_END() {
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
		}
	}
}
