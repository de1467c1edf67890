namespace FR_C_Packet {
	/// <summary>
	/// Reply to the newer sign-in requests; also returns terms-of-use state and the Apple review
	/// flag.
	/// </summary>
	public class PKT_FR2C_AUTH_CHECK_NEW
	{
		public byte m_result = 0;  // 결과 코드
		public int m_clauseCheck = 0;  // 이용약관 상태
		public bool m_isInspectIos = false;  // 애플 검수중

		public enum Result : byte
		{
			SUCCESS = 0,  // 성공
			UNKNOWN_ERROR = 1,  // 알수없는 오류
			AUTH_FAIL = 2,  // 인증 실패(데이터 변조됨)
			CHECKING_SERVER = 3,  // 서버 점검중
			YOU_BLOCKED = 4,  // 차단된 계정
			SERVER_FULL = 5,  // 서버 포화
			HAVE_DEVICE_INFO = 6,  // 인증 실패(이미 등록된 디바이스 아이디)
		}

		public PKT_FR2C_AUTH_CHECK_NEW() { }
		public PKT_FR2C_AUTH_CHECK_NEW(ref byte result, ref int clauseCheck, ref bool isInspectIos)
		{
			m_result = result;
			m_clauseCheck = clauseCheck;
			m_isInspectIos = isInspectIos;
		}

		/// <summary>
		/// Result, clause state and review flag are read in Serialize order.
		/// </summary>
		public PKT_FR2C_AUTH_CHECK_NEW(ref PelveVio.PacketReader reader)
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
