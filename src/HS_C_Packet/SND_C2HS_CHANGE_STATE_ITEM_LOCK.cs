using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Requests an item lock state change under packet ID 3021; the state value is sent as given,
	/// with no range check here.
	/// </summary>
	public struct SND_C2HS_CHANGE_STATE_ITEM_LOCK : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_CHANGE_STATE_ITEM_LOCK m_pkt;

		public SND_C2HS_CHANGE_STATE_ITEM_LOCK(uint taskId,ulong itemId,int state)
		{
			m_pkt = new PKT_C2HS_CHANGE_STATE_ITEM_LOCK(ref taskId,ref itemId,ref state);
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
			ushort PACKET_ID = 3021;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
