/*
 * Frames two client-to-server requests: a quick level-dungeon reward and applying an item book.
 * Both return 1 from IsEncrypt, report 2048 bytes, and write a zero head, the protocol id, then
 * the payload.
 */
using PelveVio;
using UnityEngine;

namespace HS_C_Packet
{
	public struct SND_C2HS_QUICK_REWARD_LEVEL_DUNGEON : ISND
	{
		public PKT_C2HS_QUICK_REWARD_LEVEL_DUNGEON m_pkt;
		
		public SND_C2HS_QUICK_REWARD_LEVEL_DUNGEON(uint taskId, int dungeonIndex, int count)
		{
			// count is forwarded as given; zero or negative counts are not filtered before they
			// reach the payload.
			m_pkt = new PKT_C2HS_QUICK_REWARD_LEVEL_DUNGEON(ref taskId, ref dungeonIndex, ref count);
		}
		
		public byte IsEncrypt()
		{
			return 1;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_QUICK_REWARD_LEVEL_DUNGEON;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_APLLY_ITEM_BOOK : ISND
	{
		public PKT_C2HS_APLLY_ITEM_BOOK m_pkt;
		
		public SND_C2HS_APLLY_ITEM_BOOK(uint taskId, ulong itemID)
		{
			m_pkt = new PKT_C2HS_APLLY_ITEM_BOOK(ref taskId, ref itemID);
		}
		
		public byte IsEncrypt()
		{
			return 1;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_APLLY_ITEM_BOOK;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
}
