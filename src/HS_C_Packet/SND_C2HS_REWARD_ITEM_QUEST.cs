using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Item quest reward claim, packet ID 3525; it pairs the task ID with the item ID of the quest
	/// item.
	/// </summary>
	public struct SND_C2HS_REWARD_ITEM_QUEST : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_REWARD_ITEM_QUEST m_pkt;

		public SND_C2HS_REWARD_ITEM_QUEST(uint taskId,ulong itemId)
		{
			m_pkt = new PKT_C2HS_REWARD_ITEM_QUEST(ref taskId,ref itemId);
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
			ushort PACKET_ID = 3525;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
