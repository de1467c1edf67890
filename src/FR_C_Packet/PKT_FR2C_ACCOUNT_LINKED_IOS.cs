/*
 * Reply body built by FR_C_Receiver for packet type 512. It carries a result byte and two int
 * fields, decoded and encoded in that order.
 */
namespace FR_C_Packet {
	public class PKT_FR2C_ACCOUNT_LINKED_IOS
	{
		/// <summary>
		/// Raw byte of the Result enum. Casting it to Result gives names to 0 through 3; any other
		/// byte still casts, just without a name.
		/// </summary>
		public byte m_result = 0;  // 결과 코드
		public int m_clauseCheck = 0;  // 이용약관 상태
		public int m_serverGroupId = 0;  // 서버 그룹

		public enum Result : byte
		{
			SUCCESS = 0,  // 성공
			UNKNOWN_ERROR = 1,  // 알수없는 오류
			NOT_EXSITS_GUEST_INFO = 2,  // 게스트 정보가 존재하지 않음
			EXSITS_ACCOUNT_INFO = 3,  // 계정 정보가 존재 함
		}

		public PKT_FR2C_ACCOUNT_LINKED_IOS() { }
		public PKT_FR2C_ACCOUNT_LINKED_IOS(ref byte result, ref int clauseCheck, ref int serverGroupId)
		{
			m_result = result;
			m_clauseCheck = clauseCheck;
			m_serverGroupId = serverGroupId;
		}

		public PKT_FR2C_ACCOUNT_LINKED_IOS(ref PelveVio.PacketReader reader)
			:this()
		{
			reader.Read(out m_result);
			reader.Read(out m_clauseCheck);
			reader.Read(out m_serverGroupId);
		}

		public void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_result);
			ar.Write(m_clauseCheck);
			ar.Write(m_serverGroupId);
		}
	}
}
