using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Unequip request, packet ID 3515; only the item ID is sent, so the server has to work out the
	/// slot from it.
	/// </summary>
	public struct SND_C2HS_UNEQUIP_ITEM : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_UNEQUIP_ITEM m_pkt;

		public SND_C2HS_UNEQUIP_ITEM(uint taskId,ulong itemId)
		{
			m_pkt = new PKT_C2HS_UNEQUIP_ITEM(ref taskId,ref itemId);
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
			ushort PACKET_ID = 3515;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
