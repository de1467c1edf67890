using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Gamble request, packet ID 7500; gambleCount is sent unchecked, so the client must limit it
	/// before sending.
	/// </summary>
	public struct SND_C2HS_GAMBLE_ITEM : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_GAMBLE_ITEM m_pkt;

		public SND_C2HS_GAMBLE_ITEM(uint taskId,int gambleIndex,int gambleCount)
		{
			m_pkt = new PKT_C2HS_GAMBLE_ITEM(ref taskId,ref gambleIndex,ref gambleCount);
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
			ushort PACKET_ID = 7500;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
