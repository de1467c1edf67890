/*
 * Carries task id, vendor type and device id in that order. Decode and Serialize mirror each other
 * for a round trip.
 */
namespace FR_C_Packet {
	public class PKT_C2FR_DELETE_GUEST_INFO
	{
		public uint m_taskId = 0;  // 작업 고유번호
		public byte m_vendorType = 0;  // 벤더 종류
		public string m_deviceId;  // 디바이스 아이디

		public PKT_C2FR_DELETE_GUEST_INFO() { }
		/// <summary>
		/// Assigns the three values; the ref parameters are not modified.
		/// </summary>
		public PKT_C2FR_DELETE_GUEST_INFO(ref uint taskId, ref byte vendorType, ref string deviceId)
		{
			m_taskId = taskId;
			m_vendorType = vendorType;
			m_deviceId = deviceId;
		}

		public PKT_C2FR_DELETE_GUEST_INFO(ref PelveVio.PacketReader reader)
			:this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_vendorType);
			reader.Read(out m_deviceId);
		}

		public void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_vendorType);
			ar.Write(m_deviceId);
		}
	}
}
