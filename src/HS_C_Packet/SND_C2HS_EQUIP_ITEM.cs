using UnityEngine;
namespace HS_C_Packet
{
	/// <summary>
	/// Equip request, packet ID 3513; preset index and equip slot are ushort, so they must be in
	/// the 0 to 65535 range.
	/// </summary>
	public struct SND_C2HS_EQUIP_ITEM : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_EQUIP_ITEM m_pkt;

		public SND_C2HS_EQUIP_ITEM(uint taskId,ushort presetIndex,ushort equipSlot,ulong itemId)
		{
			m_pkt = new PKT_C2HS_EQUIP_ITEM(ref taskId,ref presetIndex,ref equipSlot,ref itemId);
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
			ushort PACKET_ID = 3513;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
