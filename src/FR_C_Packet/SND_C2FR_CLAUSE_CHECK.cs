namespace FR_C_Packet {
	/// <summary>
	/// Send wrapper for the clause check, with packet id 505, marked for encryption.
	/// </summary>
	public struct SND_C2FR_CLAUSE_CHECK : PelveVio.ISND {
		public PKT_C2FR_CLAUSE_CHECK m_pkt;
		
		public SND_C2FR_CLAUSE_CHECK(uint taskId, int isGuest) {
			m_pkt = new PKT_C2FR_CLAUSE_CHECK(ref taskId, ref isGuest);
		}
		public byte IsEncrypt() { return 1; }
		public int GetBufferSize() {
			const int SIZEOF = 2048;
			return SIZEOF;
		}
		public void RPC(ref PelveVio.PacketWriter ar) {
			ushort protocol = 0;
			ar.Write(protocol);
			const ushort packet_id = 505;
			ar.Write(packet_id);
			m_pkt.Serialize(ref ar);
		}
	}
}
