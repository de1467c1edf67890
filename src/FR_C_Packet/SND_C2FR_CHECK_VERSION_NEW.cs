namespace FR_C_Packet {
	/// <summary>
	/// Send wrapper for the version check, with packet id 1000, sent unencrypted (it goes out before
	/// the cipher key).
	/// </summary>
	public struct SND_C2FR_CHECK_VERSION_NEW : PelveVio.ISND {
		public PKT_C2FR_CHECK_VERSION_NEW m_pkt;
		
		public SND_C2FR_CHECK_VERSION_NEW(byte OSType, int clientVersion, int packetVersion) {
			m_pkt = new PKT_C2FR_CHECK_VERSION_NEW(ref OSType, ref clientVersion, ref packetVersion);
		}
		public byte IsEncrypt() { return 0; }
		public int GetBufferSize() {
			const int SIZEOF = 2048;
			return SIZEOF;
		}
		public void RPC(ref PelveVio.PacketWriter ar) {
			ushort protocol = 0;
			ar.Write(protocol);
			const ushort packet_id = 1000;
			ar.Write(packet_id);
			m_pkt.Serialize(ref ar);
		}
	}
}
