using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Achievement reward claim, packet ID 4003; achieveType and rewardCount are plain ints
	/// forwarded without checks, so their meaning is decided by the server.
	/// </summary>
	public struct SND_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE m_pkt;

		public SND_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE(uint taskId,int achieveType,int rewardCount)
		{
			m_pkt = new PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref taskId,ref achieveType,ref rewardCount);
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
			ushort PACKET_ID = 4003;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
