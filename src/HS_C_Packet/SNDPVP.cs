/*
 * Frames the client-to-server PvP requests: ending a battle, claiming the previous season's reward
 * and choosing presets. Each struct writes a zero head, the protocol id, then the payload, and
 * asks for 2048 bytes. All three return 1 from IsEncrypt.
 */
using PelveVio;
using UnityEngine;

namespace HS_C_Packet
{
	public struct SND_C2HS_PVP_END_BATTLE : ISND
	{
		public PKT_C2HS_PVP_END_BATTLE m_pkt;
		
		public SND_C2HS_PVP_END_BATTLE(uint taskId, ulong targetHeroId, int victoryFlag)
		{
			// targetHeroId is a ulong and victoryFlag an int; both are forwarded with the task id
			// as given, and the flag's range is not checked.
			m_pkt = new PKT_C2HS_PVP_END_BATTLE(ref taskId, ref targetHeroId, ref victoryFlag);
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
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_PVP_END_BATTLE;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_REWARD_PREV_SEASON_PVP : ISND
	{
		public PKT_C2HS_REWARD_PREV_SEASON_PVP m_pkt;
		
		public SND_C2HS_REWARD_PREV_SEASON_PVP(uint taskId)
		{
			m_pkt = new PKT_C2HS_REWARD_PREV_SEASON_PVP(ref taskId);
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
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_REWARD_PREV_SEASON_PVP;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	public struct SND_C2HS_PVP_SELECT_PRESET_INDEX : ISND
	{
		public PKT_C2HS_PVP_SELECT_PRESET_INDEX m_pkt;
		
		public SND_C2HS_PVP_SELECT_PRESET_INDEX(uint taskId, int selectedPvPPresetIndex1, int selectedPvPPresetIndex2)
		{
			// The two preset indexes keep their argument order, first then second, in the payload
			// constructor call, so swapping the arguments at the call site swaps them in the
			// payload.
			m_pkt = new PKT_C2HS_PVP_SELECT_PRESET_INDEX(ref taskId, ref selectedPvPPresetIndex1, ref selectedPvPPresetIndex2);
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
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_PVP_SELECT_PRESET_INDEX;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
}
