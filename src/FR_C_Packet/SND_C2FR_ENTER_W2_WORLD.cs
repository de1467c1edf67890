namespace FR_C_Packet {
	/// <summary>
	/// Send wrapper for the world selection, with packet id 507, marked for encryption.
	/// </summary>
	public struct SND_C2FR_ENTER_W2_WORLD : PelveVio.ISND {
		public PKT_C2FR_ENTER_W2_WORLD m_pkt;
		
		public SND_C2FR_ENTER_W2_WORLD(uint taskId, ushort serverGroup) {
			m_pkt = new PKT_C2FR_ENTER_W2_WORLD(ref taskId, ref serverGroup);
		}
		public byte IsEncrypt() { return 1; }
		public int GetBufferSize() {
			const int SIZEOF = 2048;
			return SIZEOF;
		}
		public void RPC(ref PelveVio.PacketWriter ar) {
			ushort protocol = 0;
			ar.Write(protocol);
			const ushort packet_id = 507;
			ar.Write(packet_id);
			m_pkt.Serialize(ref ar);
		}
	}
}
