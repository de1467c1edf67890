using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Special item use request, packet ID 3507, which identifies the item by its buff index rather
	/// than by an item ID.
	/// </summary>
	public struct SND_C2HS_USE_SPECIAL_ITEM : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_USE_SPECIAL_ITEM m_pkt;

		public SND_C2HS_USE_SPECIAL_ITEM(uint taskId,int buffIndex)
		{
			m_pkt = new PKT_C2HS_USE_SPECIAL_ITEM(ref taskId,ref buffIndex);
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
			ushort PACKET_ID = 3507;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
