using UnityEngine;
namespace HS_C_Packet
{
	/// <summary>
	/// Item use request, packet ID 3505; this is the only item request here sent with no task ID,
	/// and it carries a use sequence number instead.
	/// </summary>
	public struct SND_C2HS_USE_ITEM : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_USE_ITEM m_pkt;

		public SND_C2HS_USE_ITEM(ulong itemId,int useSeqNumber,int useCount)
		{
			m_pkt = new PKT_C2HS_USE_ITEM(ref itemId,ref useSeqNumber,ref useCount);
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
			ushort PACKET_ID = 3505;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
