using UnityEngine;
using  System.Collections.Generic;
namespace HS_C_Packet
{
	/// <summary>
	/// Item identify request, packet ID 3500; the ID list is handed to the packet by reference, not
	/// copied here.
	/// </summary>
	public struct SND_C2HS_IDENTIFY_ITEM : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_IDENTIFY_ITEM m_pkt;

		public SND_C2HS_IDENTIFY_ITEM(uint taskId,List<ulong> itemIdS)
		{
			m_pkt = new PKT_C2HS_IDENTIFY_ITEM(ref taskId,ref itemIdS);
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
			ushort PACKET_ID = 3500;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
