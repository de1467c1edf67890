/*
 * Carries the Game Center sign-in proof (player id, public key URL, signature, salt and timestamp)
 * plus the device id. Its constructor matches the link request argument for argument; only the
 * packet id written by RPC differs, after the same zero protocol word.
 */
namespace FR_C_Packet {
	/// <summary>
	/// Send wrapper for Game Center sign-in, with packet id 1001, marked for encryption.
	/// </summary>
	public struct SND_C2FR_AUTH_CHECK_IOS_NEW : PelveVio.ISND {
		public PKT_C2FR_AUTH_CHECK_IOS_NEW m_pkt;
		
		public SND_C2FR_AUTH_CHECK_IOS_NEW(uint taskId, byte vendorType, string userName, string playerId, string publicKeyUrl, System.Collections.Generic.List<byte> signature, System.Collections.Generic.List<byte> salt, ulong timestamp, string deviceId) {
			m_pkt = new PKT_C2FR_AUTH_CHECK_IOS_NEW(ref taskId, ref vendorType, ref userName, ref playerId, ref publicKeyUrl, ref signature, ref salt, ref timestamp, ref deviceId);
		}
		public byte IsEncrypt() { return 1; }
		public int GetBufferSize() {
			const int SIZEOF = 2048;
			return SIZEOF;
		}
		public void RPC(ref PelveVio.PacketWriter ar) {
			ushort protocol = 0;
			ar.Write(protocol);
			const ushort packet_id = 1001;
			ar.Write(packet_id);
			m_pkt.Serialize(ref ar);
		}
	}
}
