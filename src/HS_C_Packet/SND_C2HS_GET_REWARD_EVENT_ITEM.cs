using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Event reward claim, packet ID 5005; dayIndex picks the day's reward within the event given
	/// by eventId.
	/// </summary>
	public struct SND_C2HS_GET_REWARD_EVENT_ITEM : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_GET_REWARD_EVENT_ITEM m_pkt;

		public SND_C2HS_GET_REWARD_EVENT_ITEM(uint tranTaskId,ulong eventId,int dayIndex)
		{
			m_pkt = new PKT_C2HS_GET_REWARD_EVENT_ITEM(ref tranTaskId,ref eventId,ref dayIndex);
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
			ushort PACKET_ID = 5005;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
