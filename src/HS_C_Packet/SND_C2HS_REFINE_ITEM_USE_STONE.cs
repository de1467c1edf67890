using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Wraps the item refine request; packet ID 3018 must match what the server expects for this
	/// message, or it will be routed to the wrong handler.
	/// </summary>
	public struct SND_C2HS_REFINE_ITEM_USE_STONE : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_REFINE_ITEM_USE_STONE m_pkt;

		public SND_C2HS_REFINE_ITEM_USE_STONE(uint taskId,ulong itemID,int refineCount)
		{
			m_pkt = new PKT_C2HS_REFINE_ITEM_USE_STONE(ref taskId,ref itemID,ref refineCount);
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
			ushort PACKET_ID = 3018;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			// The header (receiver, then ID) must be written before the body, since the reader
			// takes these two fields first.
			m_pkt.Serialize(ref ar);			
		}
	}
}
