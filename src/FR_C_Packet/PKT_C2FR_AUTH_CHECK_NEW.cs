/*
 * Carries task id, vendor type, an auth token string, email and user id. The reader constructor
 * and Serialize read and write them in that same order, so a field added or moved must change in
 * both methods.
 */
namespace FR_C_Packet {
	public class PKT_C2FR_AUTH_CHECK_NEW
	{
		public uint m_taskId = 0;  // 작업 고유번호
		public byte m_vendorType = 0;  // 벤더 종류
		public string m_authToken;  // 인증용 접근 토큰
		public string m_email;  // 이메일
		public string m_userId;  // 유저ID

		public PKT_C2FR_AUTH_CHECK_NEW() { }
		public PKT_C2FR_AUTH_CHECK_NEW(ref uint taskId, ref byte vendorType, ref string authToken, ref string email, ref string userId)
		{
			m_taskId = taskId;
			m_vendorType = vendorType;
			m_authToken = authToken;
			m_email = email;
			m_userId = userId;
		}

		public PKT_C2FR_AUTH_CHECK_NEW(ref PelveVio.PacketReader reader)
			:this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_vendorType);
			// The token is read third, between vendor type and email; any change to the order here
			// needs the same change in Serialize.
			reader.Read(out m_authToken);
			reader.Read(out m_email);
			reader.Read(out m_userId);
		}

		public void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_vendorType);
			ar.Write(m_authToken);
			ar.Write(m_email);
			ar.Write(m_userId);
		}
	}
}
