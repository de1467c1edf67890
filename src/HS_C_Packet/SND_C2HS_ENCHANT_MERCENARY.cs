using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Mercenary enchant request, packet ID 3023; enchantCount is forwarded unchecked, so zero or
	/// negative counts reach the server.
	/// </summary>
	public struct SND_C2HS_ENCHANT_MERCENARY : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_ENCHANT_MERCENARY m_pkt;

		public SND_C2HS_ENCHANT_MERCENARY(uint taskId,ulong mercenaryId,int enchantCount)
		{
			m_pkt = new PKT_C2HS_ENCHANT_MERCENARY(ref taskId,ref mercenaryId,ref enchantCount);
		}

		// encryption(Y/N)
		public byte IsEncrypt ()
		{ 
			return 1;
		}
	
		//Get Buffer Size
		public int GetBufferSize()
		{
			return 2048;
		}
		
		//Send Function
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			// when usingTransmit and Receive Function should be executed by Server.
			ushort TRANSCEIVE_RECEIVER=0;
	
			//PacketID
			ushort PACKET_ID = 3023;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
