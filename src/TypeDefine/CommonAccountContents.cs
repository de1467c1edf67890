/*
 * Holds one account-wide status value and writes it to, or reads it from, a packet.
 */
namespace TypeDefine {

	public class CommonAccountContents {
		public int m_faceBookEventStatus;
		public CommonAccountContents() {
			
		}
		public virtual void Serialize(ref PelveVio.PacketWriter ar) {
			ar.Write(m_faceBookEventStatus);

		}
		/// <summary>
		/// Must read the same fields in the same order that Serialize writes them.
		/// </summary>
		public virtual void UnSerialize(ref PelveVio.PacketReader reader) {
			reader.Read(out m_faceBookEventStatus);
		}

	}

}
