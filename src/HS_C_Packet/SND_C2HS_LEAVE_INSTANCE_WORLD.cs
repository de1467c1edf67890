using UnityEngine;
using System.Collections.Generic;
namespace HS_C_Packet
{
	public struct SND_C2HS_LEAVE_INSTANCE_WORLD : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_LEAVE_INSTANCE_WORLD m_pkt;

		/// <summary>
		/// Leave instance request, packet ID 8013; it carries the final monster, gold and drop data
		/// along with the world ID, and large lists are limited by the 2048-byte buffer.
		/// </summary>
		public SND_C2HS_LEAVE_INSTANCE_WORLD(uint taskId,ulong instanceWorldId,List<ushort> monsterIds,int getGold,List<TypeDefine.W2SimpleItem> dropItems)
		{
			m_pkt = new PKT_C2HS_LEAVE_INSTANCE_WORLD(ref taskId,ref instanceWorldId,ref monsterIds,ref getGold,ref dropItems);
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
			ushort PACKET_ID = 8013;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
