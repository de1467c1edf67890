/*
 * Carries the OS type byte, then the client version and packet version ints. The reader
 * constructor and Serialize use this same order.
 */
namespace FR_C_Packet {
	public class PKT_C2FR_CHECK_VERSION_NEW
	{
		public byte m_OSType = 0;  // OS 유형
		public int m_clientVersion = 0;  // 버전
		public int m_packetVersion = 0;  // 패킷버전

		public PKT_C2FR_CHECK_VERSION_NEW() { }
		public PKT_C2FR_CHECK_VERSION_NEW(ref byte OSType, ref int clientVersion, ref int packetVersion)
		{
			m_OSType = OSType;
			m_clientVersion = clientVersion;
			m_packetVersion = packetVersion;
		}

		public PKT_C2FR_CHECK_VERSION_NEW(ref PelveVio.PacketReader reader)
			:this()
		{
			// The single-byte OS type is read first, before either int, and Serialize writes it
			// first too.
			reader.Read(out m_OSType);
			reader.Read(out m_clientVersion);
			reader.Read(out m_packetVersion);
		}

		public void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_OSType);
			ar.Write(m_clientVersion);
			ar.Write(m_packetVersion);
		}
	}
}
