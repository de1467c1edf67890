/*
 * Carries a ranking reply made of a result byte, a rank type and one W2RankingInfo for the player.
 * The reader constructor reads the two scalars and then has m_playerRank read its own fields, in
 * the same order Serialize writes them.
 */
using PelveVio;

namespace HS_C_Packet
{
    public class PKT_HS2C_GET_RANKING
    {

        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR,
            DUPULICATE_PACKET,
        };
        public byte m_result;
        public int m_rankType;
        public TypeDefine.W2RankingInfo m_playerRank = new TypeDefine.W2RankingInfo();

        //------------

        public PKT_HS2C_GET_RANKING()
        {
        }

        public PKT_HS2C_GET_RANKING( ref byte result, ref int rankType, ref TypeDefine.W2RankingInfo playerRank )
        {
            m_result = result;
            m_rankType = rankType;
            m_playerRank = playerRank;
        }

        
        public PKT_HS2C_GET_RANKING( ref PacketReader reader ) : this()
        {
		    reader.Read( out m_result );
		    reader.Read( out m_rankType );
		    // The field's existing instance, created by its initializer, is filled in place from
		    // the reader.
		    m_playerRank.UnSerialize( ref reader );
	    }

        public void Serialize( ref PacketWriter ar ) 
        {
            ar.Write( m_result );
            ar.Write( m_rankType );
            m_playerRank.Serialize( ref ar );
        }
    }
}
