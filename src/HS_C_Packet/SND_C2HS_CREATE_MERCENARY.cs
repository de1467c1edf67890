using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Asks the server to create a mercenary by index under packet ID 3025; the index is not
	/// validated on the client.
	/// </summary>
	public struct SND_C2HS_CREATE_MERCENARY : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_CREATE_MERCENARY m_pkt;

		public SND_C2HS_CREATE_MERCENARY(uint taskId,int mercenaryIndex)
		{
			m_pkt = new PKT_C2HS_CREATE_MERCENARY(ref taskId,ref mercenaryIndex);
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
			ushort PACKET_ID = 3025;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
