using UnityEngine;
using System.Collections.Generic;
namespace HS_C_Packet
{
	/// <summary>
	/// Battle progress report, packet ID 8011; it has no task ID, and the monster list, gold and
	/// drop list together must fit in 2048 bytes or the send overflows the buffer.
	/// </summary>
	public struct SND_C2HS_INSTANCE_WORLD_BATTLE_INFO : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_INSTANCE_WORLD_BATTLE_INFO m_pkt;

		public SND_C2HS_INSTANCE_WORLD_BATTLE_INFO(List<ushort> monsterIds,int getGold,List<TypeDefine.W2SimpleItem> dropItems)
		{
			m_pkt = new PKT_C2HS_INSTANCE_WORLD_BATTLE_INFO(ref monsterIds,ref getGold,ref dropItems);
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
			ushort PACKET_ID = 8011;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
