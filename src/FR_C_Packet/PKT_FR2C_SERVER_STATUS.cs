/*
 * Reply body built by FR_C_Receiver for packet type 510. It holds a single string field.
 */
namespace FR_C_Packet {
	public class PKT_FR2C_SERVER_STATUS
	{
		/// <summary>
		/// Read and written with the PelveVio string overloads; the default constructor leaves it
		/// null.
		/// </summary>
		public string m_contens;  // 서버 상태 정보

		public PKT_FR2C_SERVER_STATUS() { }
		public PKT_FR2C_SERVER_STATUS(ref string contens)
		{
			m_contens = contens;
		}

		public PKT_FR2C_SERVER_STATUS(ref PelveVio.PacketReader reader)
			:this()
		{
			reader.Read(out m_contens);
		}

		public void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_contens);
		}
	}
}
