using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Ranking page request, packet ID 4500; beginRank sets where the returned list starts for the
	/// given rank type.
	/// </summary>
	public struct SND_C2HS_GET_RANKING : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_GET_RANKING m_pkt;

		public SND_C2HS_GET_RANKING(uint taskId,int rankType,int beginRank)
		{
			m_pkt = new PKT_C2HS_GET_RANKING(ref taskId,ref rankType,ref beginRank);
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
			ushort PACKET_ID = 4500;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
