/*
 * Outgoing message for PelveVio.ISND that wraps a PKT_C2FR_CHECK_VERSION body. RPC writes ushort
 * protocol 0 and packet id 1 before the body.
 */
namespace FR_C_Packet {
	public struct SND_C2FR_CHECK_VERSION : PelveVio.ISND {
		public PKT_C2FR_CHECK_VERSION m_pkt;
		
		public SND_C2FR_CHECK_VERSION(uint taskId, System.Collections.Generic.List<int> clientVersion, byte OSType, int packetVersion) {
			m_pkt = new PKT_C2FR_CHECK_VERSION(ref taskId, ref clientVersion, ref OSType, ref packetVersion);
		}
		/// <summary>
		/// Returns 0, unlike the auth senders, which return 1.
		/// </summary>
		public byte IsEncrypt() { return 0; }
		public int GetBufferSize() {
			const int SIZEOF = 2048;
			return SIZEOF;
		}
		public void RPC(ref PelveVio.PacketWriter ar) {
			ushort protocol = 0;
			ar.Write(protocol);
			const ushort packet_id = 1;
			ar.Write(packet_id);
			m_pkt.Serialize(ref ar);
		}
	}
}
