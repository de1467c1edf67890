namespace FR_C_Packet {
	/// <summary>
	/// Reply to a world-entry request; m_result holds one of the Result values below.
	/// </summary>
	public class PKT_FR2C_ENTER_W2_WORLD
	{
		public byte m_result = 0;  // 결과 코드

		public enum Result : byte
		{
			SUCCESS = 0,  // 성공
			UNKNOWN_ERROR = 1,  // 알수없는 오류
			AUTH_FAIL = 2,  // 인증 실패(데이터 변조됨)
			CHECKING_SERVER = 3,  // 서버 점검중
			YOU_BLOCKED = 4,  // 차단된 계정
			SERVER_FULL = 5,  // 서버 포화
		}

		public PKT_FR2C_ENTER_W2_WORLD() { }
		public PKT_FR2C_ENTER_W2_WORLD(ref byte result)
		{
			m_result = result;
		}

		/// <summary>
		/// The reply body is a single result byte.
		/// </summary>
		public PKT_FR2C_ENTER_W2_WORLD(ref PelveVio.PacketReader reader)
			:this()
		{
			reader.Read(out m_result);
		}

		public void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_result);
		}
	}
}
