namespace FR_C_Packet {
	/// <summary>
	/// Send wrapper for deleting the guest account, with packet id 513, marked for encryption.
	/// </summary>
	public struct SND_C2FR_DELETE_GUEST_INFO : PelveVio.ISND {
		public PKT_C2FR_DELETE_GUEST_INFO m_pkt;
		
		public SND_C2FR_DELETE_GUEST_INFO(uint taskId, byte vendorType, string deviceId) {
			m_pkt = new PKT_C2FR_DELETE_GUEST_INFO(ref taskId, ref vendorType, ref deviceId);
		}
		public byte IsEncrypt() { return 1; }
		public int GetBufferSize() {
			const int SIZEOF = 2048;
			return SIZEOF;
		}
		public void RPC(ref PelveVio.PacketWriter ar) {
			ushort protocol = 0;
			ar.Write(protocol);
			const ushort packet_id = 513;
			ar.Write(packet_id);
			m_pkt.Serialize(ref ar);
		}
	}
}
