using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Costume unequip request, packet ID 3519; it uses the same field layout as the costume equip
	/// request but a different ID.
	/// </summary>
	public struct SND_C2HS_UNEQUIP_COSTUME_ITEM : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_UNEQUIP_COSTUME_ITEM m_pkt;

		public SND_C2HS_UNEQUIP_COSTUME_ITEM(uint taskId,ulong costumeId)
		{
			m_pkt = new PKT_C2HS_UNEQUIP_COSTUME_ITEM(ref taskId,ref costumeId);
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
			ushort PACKET_ID = 3519;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
