/*
 * Outgoing message for PelveVio.ISND that wraps a PKT_C2FR_AUTH_CHECK_GUEST body. RPC writes
 * protocol 0 and packet id 503 as ushorts ahead of it.
 */
namespace FR_C_Packet {
	public struct SND_C2FR_AUTH_CHECK_GUEST : PelveVio.ISND {
		public PKT_C2FR_AUTH_CHECK_GUEST m_pkt;
		
		/// <summary>
		/// Plain parameters are passed by ref into the packet constructor; only local copies are
		/// referenced.
		/// </summary>
		public SND_C2FR_AUTH_CHECK_GUEST(uint taskId, byte vendorType, string deviceId) {
			m_pkt = new PKT_C2FR_AUTH_CHECK_GUEST(ref taskId, ref vendorType, ref deviceId);
		}
		public byte IsEncrypt() { return 1; }
		public int GetBufferSize() {
			const int SIZEOF = 2048;
			return SIZEOF;
		}
		public void RPC(ref PelveVio.PacketWriter ar) {
			ushort protocol = 0;
			ar.Write(protocol);
			const ushort packet_id = 503;
			ar.Write(packet_id);
			m_pkt.Serialize(ref ar);
		}
	}
}
