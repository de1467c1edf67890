using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Marks one tutorial as completed (code 1025).
	/// </summary>
	public class PKT_C2HS_COMPLETE_TUTORIAL
	{
		public UInt32 m_taskId;
		public UInt32 m_tutorialIndex;

		public PKT_C2HS_COMPLETE_TUTORIAL()
		{
		}
		public PKT_C2HS_COMPLETE_TUTORIAL( ref UInt32 taskId, ref UInt32 tutorialIndex )
		{
			this.m_taskId = taskId;
			this.m_tutorialIndex = tutorialIndex;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_COMPLETE_TUTORIAL( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_tutorialIndex );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_tutorialIndex );
		}
	}
}
