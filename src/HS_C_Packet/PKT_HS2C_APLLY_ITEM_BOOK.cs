/*
 * Reply with a result byte and item book info. Serialize writes the byte and then passes the
 * writer to the nested object's own Serialize; the reader constructor mirrors that.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_APLLY_ITEM_BOOK
	{
		public byte m_result;
		public TypeDefine.W2CollectedItemBookInfo m_itemBook = new TypeDefine.W2CollectedItemBookInfo();
		
		public enum Result : byte
		{
			SUCCESS											= 0,
			UNKNOWN_ERROR									= 1,
			DUPULICATE_PACKET								= 2,
			LOCKED_ITEM										= 3,
		}
		
		public PKT_HS2C_APLLY_ITEM_BOOK()
		{
		}
		public PKT_HS2C_APLLY_ITEM_BOOK( ref Byte result, ref TypeDefine.W2CollectedItemBookInfo itemBook )
		{
			this.m_result = result;
			this.m_itemBook = itemBook;
		}

		public PKT_HS2C_APLLY_ITEM_BOOK( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			// Fills in place the instance already created by the field initializer.
			m_itemBook.UnSerialize(ref reader);
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			m_itemBook.Serialize(ref ar);
		}
	}
}
