using UnityEngine;
using System.Collections.Generic;
namespace HS_C_Packet
{
	/// <summary>
	/// Item cube request with packet ID 3019; the item ID list is passed by reference into the
	/// packet, so later edits to it by the caller may show up in the sent body.
	/// </summary>
	public struct SND_C2HS_ITEM_CUBE : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_ITEM_CUBE m_pkt;

		public SND_C2HS_ITEM_CUBE(uint taskId,List<ulong> itemIds)
		{
			m_pkt = new PKT_C2HS_ITEM_CUBE(ref taskId,ref itemIds);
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
			ushort PACKET_ID = 3019;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
