/*
 * Reply body built by FR_C_Receiver for packet type 1007. It carries a result byte, an int and a
 * bool, read and written in that order.
 */
namespace FR_C_Packet {
	public class PKT_FR2C_ACCOUNT_LINKED_IOS_NEW
	{
		public byte m_result = 0;  // 결과 코드
		public int m_clauseCheck = 0;  // 이용약관 상태
		/// <summary>
		/// Takes the place that the older 512 reply gives to an int server group, so the two
		/// replies differ in their last field.
		/// </summary>
		public bool m_isInspectIos = false;  // 애플 검수중

		public enum Result : byte
		{
			SUCCESS = 0,  // 성공
			UNKNOWN_ERROR = 1,  // 알수없는 오류
			NOT_EXSITS_GUEST_INFO = 2,  // 게스트 정보가 존재하지 않음
			EXSITS_ACCOUNT_INFO = 3,  // 계정 정보가 존재 함
		}

		public PKT_FR2C_ACCOUNT_LINKED_IOS_NEW() { }
		public PKT_FR2C_ACCOUNT_LINKED_IOS_NEW(ref byte result, ref int clauseCheck, ref bool isInspectIos)
		{
			m_result = result;
			m_clauseCheck = clauseCheck;
			m_isInspectIos = isInspectIos;
		}

		public PKT_FR2C_ACCOUNT_LINKED_IOS_NEW(ref PelveVio.PacketReader reader)
			:this()
		{
			reader.Read(out m_result);
			reader.Read(out m_clauseCheck);
			reader.Read(out m_isInspectIos);
		}

		public void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_result);
			ar.Write(m_clauseCheck);
			ar.Write(m_isInspectIos);
		}
	}
}
