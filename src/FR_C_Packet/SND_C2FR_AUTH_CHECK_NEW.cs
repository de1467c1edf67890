/*
 * Sends token sign-in with the same five-argument shape as the developer request, an auth token
 * taking the vendor id's place. RPC writes a zero protocol word, the packet id, then the
 * serialized body.
 */
namespace FR_C_Packet {
	/// <summary>
	/// Send wrapper for token sign-in, with packet id 1003, marked for encryption.
	/// </summary>
	public struct SND_C2FR_AUTH_CHECK_NEW : PelveVio.ISND {
		public PKT_C2FR_AUTH_CHECK_NEW m_pkt;
		
		public SND_C2FR_AUTH_CHECK_NEW(uint taskId, byte vendorType, string authToken, string email, string userId) {
			m_pkt = new PKT_C2FR_AUTH_CHECK_NEW(ref taskId, ref vendorType, ref authToken, ref email, ref userId);
		}
		public byte IsEncrypt() { return 1; }
		public int GetBufferSize() {
			const int SIZEOF = 2048;
			return SIZEOF;
		}
		public void RPC(ref PelveVio.PacketWriter ar) {
			ushort protocol = 0;
			ar.Write(protocol);
			const ushort packet_id = 1003;
			ar.Write(packet_id);
			m_pkt.Serialize(ref ar);
		}
	}
}
