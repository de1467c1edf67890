using UnityEngine;
using System.Collections.Generic;
namespace HS_C_Packet
{
	/// <summary>
	/// Decomposition request, packet ID 3511; the item ID list goes into the body as given,
	/// including any duplicates.
	/// </summary>
	public struct SND_C2HS_DECOMPOSITION_ITEM : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_DECOMPOSITION_ITEM m_pkt;

		public SND_C2HS_DECOMPOSITION_ITEM(uint taskId,List<ulong> itemIds)
		{
			m_pkt = new PKT_C2HS_DECOMPOSITION_ITEM(ref taskId,ref itemIds);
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
			ushort PACKET_ID = 3511;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
