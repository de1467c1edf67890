using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Instance enter request, packet ID 8005; the instanceWorldId is the ulong ID for the instance
	/// world being entered.
	/// </summary>
	public struct SND_C2HS_ENTER_INSTANCE_WORLD : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_ENTER_INSTANCE_WORLD m_pkt;

		public SND_C2HS_ENTER_INSTANCE_WORLD(uint taskId,ulong instanceWorldId)
		{
			m_pkt = new PKT_C2HS_ENTER_INSTANCE_WORLD(ref taskId,ref instanceWorldId);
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
			ushort PACKET_ID = 8005;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
