/*
 * Outgoing message that wraps a PKT_C2FR_AUTH_CHECK body for PelveVio.ISND. RPC writes a ushort
 * protocol of 0, then packet id 500, then the body.
 */
namespace FR_C_Packet {
	public struct SND_C2FR_AUTH_CHECK : PelveVio.ISND {
		public PKT_C2FR_AUTH_CHECK m_pkt;
		
		public SND_C2FR_AUTH_CHECK(uint taskId, byte vendorType, string authToken, string email, string userId) {
			m_pkt = new PKT_C2FR_AUTH_CHECK(ref taskId, ref vendorType, ref authToken, ref email, ref userId);
		}
		/// <summary>
		/// Returns 1 here, while the version check and ping messages return 0.
		/// </summary>
		public byte IsEncrypt() { return 1; }
		public int GetBufferSize() {
			const int SIZEOF = 2048;
			return SIZEOF;
		}
		public void RPC(ref PelveVio.PacketWriter ar) {
			ushort protocol = 0;
			ar.Write(protocol);
			const ushort packet_id = 500;
			ar.Write(packet_id);
			m_pkt.Serialize(ref ar);
		}
	}
}
