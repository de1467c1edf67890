/*
 * Carries a task id and a server group id. They are decoded and encoded in that order by the
 * reader constructor and Serialize.
 */
namespace FR_C_Packet {
	public class PKT_C2FR_ENTER_W2_WORLD
	{
		public uint m_taskId = 0;  // 작업 고유번호
		/// <summary>
		/// A ushort, so group ids range from 0 to 65535 on the wire.
		/// </summary>
		public ushort m_serverGroup = 0;  // 그룹 ID

		public PKT_C2FR_ENTER_W2_WORLD() { }
		public PKT_C2FR_ENTER_W2_WORLD(ref uint taskId, ref ushort serverGroup)
		{
			m_taskId = taskId;
			m_serverGroup = serverGroup;
		}

		public PKT_C2FR_ENTER_W2_WORLD(ref PelveVio.PacketReader reader)
			:this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_serverGroup);
		}

		public void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_serverGroup);
		}
	}
}
