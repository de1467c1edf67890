using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Item quest reward query, packet ID 3523; like item use, this request carries no task ID,
	/// only the item ID.
	/// </summary>
	public struct SND_C2HS_QUESTION_REWARD_ITEM_QUEST : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_QUESTION_REWARD_ITEM_QUEST m_pkt;

		public SND_C2HS_QUESTION_REWARD_ITEM_QUEST(ulong itemId)
		{
			m_pkt = new PKT_C2HS_QUESTION_REWARD_ITEM_QUEST(ref itemId);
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
			ushort PACKET_ID = 3523;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
