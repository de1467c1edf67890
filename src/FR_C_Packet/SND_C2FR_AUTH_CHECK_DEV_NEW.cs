/*
 * Packs the developer sign-in fields into a body and exposes them to the send path as an encrypted
 * message with a fixed 2048-byte buffer. RPC writes a zero protocol word and the packet id ahead
 * of the body.
 */
namespace FR_C_Packet {
	/// <summary>
	/// Send wrapper for developer sign-in, with packet id 1004, marked for encryption.
	/// </summary>
	public struct SND_C2FR_AUTH_CHECK_DEV_NEW : PelveVio.ISND {
		public PKT_C2FR_AUTH_CHECK_DEV_NEW m_pkt;
		
		public SND_C2FR_AUTH_CHECK_DEV_NEW(uint taskId, byte vendorType, string vendorId, string email, string userId) {
			m_pkt = new PKT_C2FR_AUTH_CHECK_DEV_NEW(ref taskId, ref vendorType, ref vendorId, ref email, ref userId);
		}
		public byte IsEncrypt() { return 1; }
		public int GetBufferSize() {
			const int SIZEOF = 2048;
			return SIZEOF;
		}
		public void RPC(ref PelveVio.PacketWriter ar) {
			ushort protocol = 0;
			ar.Write(protocol);
			const ushort packet_id = 1004;
			ar.Write(packet_id);
			m_pkt.Serialize(ref ar);
		}
	}
}
