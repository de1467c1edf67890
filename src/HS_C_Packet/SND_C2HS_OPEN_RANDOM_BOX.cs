using UnityEngine;
using System.Collections.Generic;
namespace HS_C_Packet
{
	/// <summary>
	/// Random box open request, packet ID 3502; the whole item ID list must fit within the
	/// 2048-byte buffer.
	/// </summary>
	public struct SND_C2HS_OPEN_RANDOM_BOX : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_OPEN_RANDOM_BOX m_pkt;

		public SND_C2HS_OPEN_RANDOM_BOX(uint taskId,List<ulong> itemIds)
		{
			m_pkt = new PKT_C2HS_OPEN_RANDOM_BOX(ref taskId,ref itemIds);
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
			ushort PACKET_ID = 3502;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
