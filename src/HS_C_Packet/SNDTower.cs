/*
 * Frames the client-to-server tower requests for entering, reporting battle progress, leaving and
 * claiming the previous season's reward. Each returns 1 from IsEncrypt, reports 2048 bytes, and
 * writes a zero head, the protocol id, then the payload. The enter, leave and prev-season structs
 * are the ones sent by the matching challenge-tower tasks.
 */
using PelveVio;
using UnityEngine;

namespace HS_C_Packet
{
	public struct SND_C2HS_ENTER_TOWER : ISND
	{
		public PKT_C2HS_ENTER_TOWER m_pkt;
		
		public SND_C2HS_ENTER_TOWER(uint taskId)
		{
			m_pkt = new PKT_C2HS_ENTER_TOWER(ref taskId);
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
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_ENTER_TOWER;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_TOWER_BATTLE_INFO : ISND
	{
		public PKT_C2HS_TOWER_BATTLE_INFO m_pkt;
		
		/// <summary>
		/// The only constructor in this file that takes no task id, so just point and getExp are
		/// passed to the payload.
		/// </summary>
		public SND_C2HS_TOWER_BATTLE_INFO(int point, int getExp)
		{
			m_pkt = new PKT_C2HS_TOWER_BATTLE_INFO(ref point, ref getExp);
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
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_TOWER_BATTLE_INFO;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_LEAVE_TOWER : ISND
	{
		public PKT_C2HS_LEAVE_TOWER m_pkt;
		
		public SND_C2HS_LEAVE_TOWER(uint taskId, long point, int getExp)
		{
			// point is a long here, while LeaveChallengeTowerTask passes an int. The int widens
			// implicitly, so 150 arrives as 150L with no loss.
			m_pkt = new PKT_C2HS_LEAVE_TOWER(ref taskId, ref point, ref getExp);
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
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_LEAVE_TOWER;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_REWARD_PREV_SEASON_TOWER : ISND
	{
		public PKT_C2HS_REWARD_PREV_SEASON_TOWER m_pkt;
		
		public SND_C2HS_REWARD_PREV_SEASON_TOWER(uint taskId)
		{
			m_pkt = new PKT_C2HS_REWARD_PREV_SEASON_TOWER(ref taskId);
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
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_REWARD_PREV_SEASON_TOWER;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
}
