/*
 * Reply body built by FR_C_Receiver for packet type 514. It carries one result byte whose named
 * values are 0 and 1 in Result.
 */
namespace FR_C_Packet {
	public class PKT_FR2C_DELETE_GUEST_INFO
	{
		public byte m_result = 0;  // 결과 코드

		public enum Result : byte
		{
			SUCCESS = 0,  // 성공
			UNKNOWN_ERROR = 1,  // 알수없는 오류
		}

		public PKT_FR2C_DELETE_GUEST_INFO() { }
		public PKT_FR2C_DELETE_GUEST_INFO(ref byte result)
		{
			m_result = result;
		}

		public PKT_FR2C_DELETE_GUEST_INFO(ref PelveVio.PacketReader reader)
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
