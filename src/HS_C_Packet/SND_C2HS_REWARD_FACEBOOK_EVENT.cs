using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Claims the Facebook event reward, packet ID 5011; the body is only the task ID, so
	/// eligibility is checked by the server.
	/// </summary>
	public struct SND_C2HS_REWARD_FACEBOOK_EVENT : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_REWARD_FACEBOOK_EVENT m_pkt;

		public SND_C2HS_REWARD_FACEBOOK_EVENT(uint tranTaskId)
		{
			m_pkt = new PKT_C2HS_REWARD_FACEBOOK_EVENT(ref tranTaskId);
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
			ushort PACKET_ID = 5011;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
