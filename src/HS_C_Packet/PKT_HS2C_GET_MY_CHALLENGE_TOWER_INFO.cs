using System;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply to the tower info request (code 1015): result, previous season, current season.
	/// </summary>
	public class PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO
	{
		public Byte m_result;
		public W2SeasonContentsPrevSeasonInfo m_prevSeasonInfo = new W2SeasonContentsPrevSeasonInfo();
		public W2SeasonContentsCurrSeasonInfo m_currSeasonInfo = new W2SeasonContentsCurrSeasonInfo();

		/// <summary>
		/// Codes carried in m_result as a single byte; the numeric values are on the wire.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
			DUPULICATE_PACKET = 2,
		}

		public PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO()
		{
		}
		public PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO( ref Byte result, ref W2SeasonContentsPrevSeasonInfo prevSeasonInfo, ref W2SeasonContentsCurrSeasonInfo currSeasonInfo )
		{
			this.m_result = result;
			this.m_prevSeasonInfo = prevSeasonInfo;
			this.m_currSeasonInfo = currSeasonInfo;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			m_prevSeasonInfo.UnSerialize( ref reader );
			m_currSeasonInfo.UnSerialize( ref reader );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			m_prevSeasonInfo.Serialize( ref ar );
			m_currSeasonInfo.Serialize( ref ar );
		}
	}
}
