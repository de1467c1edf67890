using UnityEngine;
using System.Collections.Generic;
namespace HS_C_Packet
{
	/// <summary>
	/// Climbing reward claim, packet ID 3028; an empty or null reward index list is passed straight
	/// to the packet body.
	/// </summary>
	public struct SND_C2HS_REWARD_CLIMBING : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_REWARD_CLIMBING m_pkt;

		public SND_C2HS_REWARD_CLIMBING(uint taskId,List<int> rewardIndex)
		{
			m_pkt = new PKT_C2HS_REWARD_CLIMBING(ref taskId,ref rewardIndex);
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
			ushort PACKET_ID = 3028;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
