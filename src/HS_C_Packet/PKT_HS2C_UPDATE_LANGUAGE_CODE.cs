using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply to the language change (code 514): the language code now stored.
	/// </summary>
	public class PKT_HS2C_UPDATE_LANGUAGE_CODE
	{
		public const ushort Id = (ushort)HS_C_Protocol.HS2C_UPDATE_LANGUAGE_CODE;

		public Int32 m_languageCode;

		public PKT_HS2C_UPDATE_LANGUAGE_CODE()
		{
		}
		public PKT_HS2C_UPDATE_LANGUAGE_CODE( ref Int32 languageCode )
		{
			this.m_languageCode = languageCode;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_UPDATE_LANGUAGE_CODE( ref PacketReader reader ) : this()
		{
			reader.Read( out m_languageCode );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_languageCode );
		}
	}
}
