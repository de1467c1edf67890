using System;
using System.Collections.Generic;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply to a tutorial completion (code 1026): a UInt16 count, then the completed tutorial indexes.
	/// </summary>
	public class PKT_HS2C_COMPLETE_TUTORIAL
	{
		public const ushort Id = (ushort)HS_C_Protocol.HS2C_COMPLETE_TUTORIAL;

		public List<UInt32> m_tutorialIndex = new List<UInt32>();

		public PKT_HS2C_COMPLETE_TUTORIAL()
		{
		}
		public PKT_HS2C_COMPLETE_TUTORIAL( ref List<UInt32> tutorialIndex )
		{
			this.m_tutorialIndex = tutorialIndex;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_COMPLETE_TUTORIAL( ref PacketReader reader ) : this()
		{
			m_tutorialIndex = new List<UInt32>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				UInt32 s;
				reader.Read( out s );
				m_tutorialIndex.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_tutorialIndex.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				ar.Write( m_tutorialIndex[i] );
			}
		}
	}
}
