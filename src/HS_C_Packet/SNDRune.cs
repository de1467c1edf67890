/*
 * Frames the client-to-server rune requests: combining runes by page or by item, and equipping or
 * unequipping a rune item. All four structs return 1 from IsEncrypt, report 2048 bytes, and write
 * a zero head, the protocol id, then the payload. The two combination requests carry a List<int>
 * of rune indexes, passed on as the caller's list reference.
 */
using System.Collections.Generic;
using PelveVio;
using UnityEngine;

namespace HS_C_Packet
{
	public struct SND_C2HS_COMBINATION_RUNE : ISND
	{
		public PKT_C2HS_COMBINATION_RUNE m_pkt;
		
		public SND_C2HS_COMBINATION_RUNE(uint taskId, int runePageIndex, List<int> runeIndexs)
		{
			// runeIndexs is a reference to the caller's list, and passing it by ref does not copy
			// it. The payload constructor gets that same list object, and an empty or null list is
			// forwarded without a check here.
			m_pkt = new PKT_C2HS_COMBINATION_RUNE(ref taskId, ref runePageIndex, ref runeIndexs);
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
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_COMBINATION_RUNE;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_COMBINATION_RUNE_ITEM : ISND
	{
		public PKT_C2HS_COMBINATION_RUNE_ITEM m_pkt;
		
		public SND_C2HS_COMBINATION_RUNE_ITEM(uint taskId, ulong itemId, List<int> runeIndexs)
		{
			// Same list handling as the page combination, but keyed by a 64-bit item id instead of
			// a page index.
			m_pkt = new PKT_C2HS_COMBINATION_RUNE_ITEM(ref taskId, ref itemId, ref runeIndexs);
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
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_COMBINATION_RUNE_ITEM;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_EQUIP_RUNE_ITEM : ISND
	{
		public PKT_C2HS_EQUIP_RUNE_ITEM m_pkt;
		
		public SND_C2HS_EQUIP_RUNE_ITEM(uint taskId, ulong runeItemID, int runeSlot)
		{
			// runeSlot is a plain int with no range check here; it is passed after the rune item
			// id.
			m_pkt = new PKT_C2HS_EQUIP_RUNE_ITEM(ref taskId, ref runeItemID, ref runeSlot);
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
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_EQUIP_RUNE_ITEM;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_UNEQUIP_RUNE_ITEM : ISND
	{
		public PKT_C2HS_UNEQUIP_RUNE_ITEM m_pkt;
		
		public SND_C2HS_UNEQUIP_RUNE_ITEM(uint taskId, ulong runeItemID)
		{
			m_pkt = new PKT_C2HS_UNEQUIP_RUNE_ITEM(ref taskId, ref runeItemID);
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
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_UNEQUIP_RUNE_ITEM;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
}
