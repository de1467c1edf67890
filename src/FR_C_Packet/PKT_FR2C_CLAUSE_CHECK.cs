/*
 * Reply body built by FR_C_Receiver for packet type 506. It holds a single result byte read and
 * written as is.
 */
namespace FR_C_Packet {
	public class PKT_FR2C_CLAUSE_CHECK
	{
		/// <summary>
		/// Values 0 and 1 have names in Result; other bytes pass through unnamed.
		/// </summary>
		public byte m_result = 0;  // 결과 코드

		public enum Result : byte
		{
			SUCCESS = 0,  // 성공
			UNKNOWN_ERROR = 1,  // 알수없는 오류
		}

		public PKT_FR2C_CLAUSE_CHECK() { }
		public PKT_FR2C_CLAUSE_CHECK(ref byte result)
		{
			m_result = result;
		}

		public PKT_FR2C_CLAUSE_CHECK(ref PelveVio.PacketReader reader)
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
