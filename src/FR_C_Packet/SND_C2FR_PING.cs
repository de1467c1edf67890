/*
 * Outgoing message for PelveVio.ISND that carries one int through PKT_C2FR_PING. RPC writes
 * protocol 0 and packet id 5 before it.
 */
namespace FR_C_Packet {
	public struct SND_C2FR_PING : PelveVio.ISND {
		public PKT_C2FR_PING m_pkt;
		
		public SND_C2FR_PING(int ping) {
			m_pkt = new PKT_C2FR_PING(ref ping);
		}
		/// <summary>
		/// Returns 0, matching the version check sender.
		/// </summary>
		public byte IsEncrypt() { return 0; }
		public int GetBufferSize() {
			const int SIZEOF = 2048;
			return SIZEOF;
		}
		public void RPC(ref PelveVio.PacketWriter ar) {
			ushort protocol = 0;
			ar.Write(protocol);
			const ushort packet_id = 5;
			ar.Write(packet_id);
			m_pkt.Serialize(ref ar);
		}
	}
}
