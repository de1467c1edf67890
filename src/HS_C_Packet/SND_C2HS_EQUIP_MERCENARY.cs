using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Mercenary equip request, packet ID 6500; equipSlot is an int here, while item equip uses
	/// ushort slots.
	/// </summary>
	public struct SND_C2HS_EQUIP_MERCENARY : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_EQUIP_MERCENARY m_pkt;

		public SND_C2HS_EQUIP_MERCENARY(uint taskId,ulong mercenaryID,int equipSlot)
		{
			m_pkt = new PKT_C2HS_EQUIP_MERCENARY(ref taskId,ref mercenaryID,ref equipSlot);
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
			ushort PACKET_ID = 6500;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
