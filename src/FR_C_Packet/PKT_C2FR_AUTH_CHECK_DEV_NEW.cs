/*
 * Carries a request of task id, vendor type, vendor id, email and user id. The reader constructor
 * and Serialize read and write them in that fixed order, and the two must stay in step for the far
 * side to decode it.
 */
namespace FR_C_Packet {
	public class PKT_C2FR_AUTH_CHECK_DEV_NEW
	{
		public uint m_taskId = 0;  // 작업 고유번호
		public byte m_vendorType = 0;  // 벤더 종류
		public string m_vendorId;  // 벤더 '식별자&상호 검증 및 연결용'
		public string m_email;  // 이메일
		public string m_userId;  // 유저ID

		public PKT_C2FR_AUTH_CHECK_DEV_NEW() { }
		/// <summary>
		/// Copies the values only; none of the ref parameters is written back.
		/// </summary>
		public PKT_C2FR_AUTH_CHECK_DEV_NEW(ref uint taskId, ref byte vendorType, ref string vendorId, ref string email, ref string userId)
		{
			m_taskId = taskId;
			m_vendorType = vendorType;
			m_vendorId = vendorId;
			m_email = email;
			m_userId = userId;
		}

		public PKT_C2FR_AUTH_CHECK_DEV_NEW(ref PelveVio.PacketReader reader)
			:this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_vendorType);
			reader.Read(out m_vendorId);
			reader.Read(out m_email);
			reader.Read(out m_userId);
		}

		public void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_vendorType);
			ar.Write(m_vendorId);
			ar.Write(m_email);
			ar.Write(m_userId);
		}
	}
}
