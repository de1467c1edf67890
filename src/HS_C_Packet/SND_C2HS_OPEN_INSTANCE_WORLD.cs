using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Instance open request, packet ID 8000; it uses a uint type, while the later instance
	/// messages use the ulong world ID.
	/// </summary>
	public struct SND_C2HS_OPEN_INSTANCE_WORLD : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_OPEN_INSTANCE_WORLD m_pkt;

		public SND_C2HS_OPEN_INSTANCE_WORLD(uint taskId,uint instanceWorldType)
		{
			m_pkt = new PKT_C2HS_OPEN_INSTANCE_WORLD(ref taskId,ref instanceWorldType);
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
			ushort PACKET_ID = 8000;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
