using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Package reward claim, packet ID 5504; packageId, packageIndex and rewardIndex together pick
	/// one reward, and they are written in that order.
	/// </summary>
	public struct SND_C2HS_REWARD_PACKAGE : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_REWARD_PACKAGE m_pkt;

		public SND_C2HS_REWARD_PACKAGE(uint taskId,ulong packageId,int packageIndex,int rewardIndex)
		{
			m_pkt = new PKT_C2HS_REWARD_PACKAGE(ref taskId,ref packageId,ref packageIndex,ref rewardIndex);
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
			ushort PACKET_ID = 5504;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
