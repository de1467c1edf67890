using System;
using System.Collections.Generic;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Host cipher key (code 7, sent in clear): the special key index, then a UInt16 count and the
	/// encrypted key bytes.
	/// </summary>
	public class PKT_HS2C_CIPHER_KEY
	{
		public Int16 m_specialkeyIndex;
		public List<Byte> m_cipherKey = new List<Byte>();

		public PKT_HS2C_CIPHER_KEY()
		{
		}
		public PKT_HS2C_CIPHER_KEY( ref Int16 specialkeyIndex, ref List<Byte> cipherKey )
		{
			this.m_specialkeyIndex = specialkeyIndex;
			this.m_cipherKey = cipherKey;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_CIPHER_KEY( ref PacketReader reader ) : this()
		{
			reader.Read( out m_specialkeyIndex );
			m_cipherKey = new List<Byte>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				Byte s;
				reader.Read( out s );
				m_cipherKey.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_specialkeyIndex );
			UInt16 arCnt0 = (UInt16)m_cipherKey.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				ar.Write( m_cipherKey[i] );
			}
		}
	}
}
