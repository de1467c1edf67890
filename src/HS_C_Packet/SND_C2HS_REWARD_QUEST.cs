using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Quest reward claim by quest index, packet ID 7000; the index is not checked on the client.
	/// </summary>
	public struct SND_C2HS_REWARD_QUEST : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_REWARD_QUEST m_pkt;

		public SND_C2HS_REWARD_QUEST(uint taskId,int questIndex)
		{
			m_pkt = new PKT_C2HS_REWARD_QUEST(ref taskId,ref questIndex);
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
			ushort PACKET_ID = 7000;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
