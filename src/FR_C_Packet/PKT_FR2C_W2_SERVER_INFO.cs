/*
 * Reply body built by FR_C_Receiver for packet type 508. It carries an ip string, port, account
 * id, key and room index, decoded and encoded in that order.
 */
namespace FR_C_Packet {
	public class PKT_FR2C_W2_SERVER_INFO
	{
		public string m_ip;  // 월드 서버 ip
		/// <summary>
		/// Kept as a uint on the wire, so a caller passing it to an API that takes an int port has
		/// to convert it.
		/// </summary>
		public uint m_port = 0;  // 월드 서버 port
		public ulong m_accountID = 0;  // 게스트 계정 ID
		public int m_optKey = 0;  // 게스트 관전용 키
		public uint m_hostRoomIndex = 0;  // 방 인덱스

		public PKT_FR2C_W2_SERVER_INFO() { }
		public PKT_FR2C_W2_SERVER_INFO(ref string ip, ref uint port, ref ulong accountID, ref int optKey, ref uint hostRoomIndex)
		{
			m_ip = ip;
			m_port = port;
			m_accountID = accountID;
			m_optKey = optKey;
			m_hostRoomIndex = hostRoomIndex;
		}

		public PKT_FR2C_W2_SERVER_INFO(ref PelveVio.PacketReader reader)
			:this()
		{
			reader.Read(out m_ip);
			reader.Read(out m_port);
			reader.Read(out m_accountID);
			reader.Read(out m_optKey);
			reader.Read(out m_hostRoomIndex);
		}

		public void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_ip);
			ar.Write(m_port);
			ar.Write(m_accountID);
			ar.Write(m_optKey);
			ar.Write(m_hostRoomIndex);
		}
	}
}
