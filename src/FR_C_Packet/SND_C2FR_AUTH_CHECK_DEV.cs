/*
 * Outgoing message for PelveVio.ISND that wraps a PKT_C2FR_AUTH_CHECK_DEV body. RPC writes
 * protocol 0 and packet id 501 as ushorts before the body.
 */
namespace FR_C_Packet {
	public struct SND_C2FR_AUTH_CHECK_DEV : PelveVio.ISND {
		public PKT_C2FR_AUTH_CHECK_DEV m_pkt;
		
		public SND_C2FR_AUTH_CHECK_DEV(uint taskId, byte vendorType, string vendorId, string email, string userId) {
			m_pkt = new PKT_C2FR_AUTH_CHECK_DEV(ref taskId, ref vendorType, ref vendorId, ref email, ref userId);
		}
		/// <summary>
		/// Returns 1, the same value as the other auth senders, and reports a fixed 2048 buffer
		/// size.
		/// </summary>
		public byte IsEncrypt() { return 1; }
		public int GetBufferSize() {
			const int SIZEOF = 2048;
			return SIZEOF;
		}
		public void RPC(ref PelveVio.PacketWriter ar) {
			ushort protocol = 0;
			ar.Write(protocol);
			const ushort packet_id = 501;
			ar.Write(packet_id);
			m_pkt.Serialize(ref ar);
		}
	}
}
