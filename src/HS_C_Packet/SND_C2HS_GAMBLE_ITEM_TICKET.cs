using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Ticket gamble request, packet ID 7502; it has the same fields as the regular gamble request
	/// but a separate ID.
	/// </summary>
	public struct SND_C2HS_GAMBLE_ITEM_TICKET : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_GAMBLE_ITEM_TICKET m_pkt;

		public SND_C2HS_GAMBLE_ITEM_TICKET(uint taskId,int gambleIndex,int gambleCount)
		{
			m_pkt = new PKT_C2HS_GAMBLE_ITEM_TICKET(ref taskId,ref gambleIndex,ref gambleCount);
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
			ushort PACKET_ID = 7502;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
