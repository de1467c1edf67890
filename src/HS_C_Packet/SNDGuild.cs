/*
 * Builds the client-to-server guild and guild-dungeon requests, one ISND struct per request type.
 * Each constructor wraps its arguments in the matching PKT_ payload and keeps it in m_pkt. RPC
 * later writes the frame in three parts: a zero ushort head, the protocol id from EProtocol_HS_C,
 * then m_pkt.Serialize. IsEncrypt and GetBufferSize return constants: every struct here reports
 * 2048, and only the create-guild request returns 1 from IsEncrypt. A default-constructed struct
 * skips the constructor, so m_pkt is filled only when one of the declared constructors runs.
 */
using PelveVio;
using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Smallest form of the pattern: the task id is the whole input, and everything else in the
	/// struct is constant.
	/// </summary>
	public struct SND_C2HS_GUILD_GET_GUILD_INFO : ISND
	{
		/// <summary>
		/// The field is public and mutable, so code holding this struct can change the payload
		/// between construction and RPC.
		/// </summary>
		public PKT_C2HS_GUILD_GET_GUILD_INFO m_pkt;
		
		public SND_C2HS_GUILD_GET_GUILD_INFO(uint taskId)
		{
			// taskId is passed by ref, but the ref points at this constructor's own parameter, so
			// nothing the PKT constructor does to it reaches the caller's variable.
			m_pkt = new PKT_C2HS_GUILD_GET_GUILD_INFO(ref taskId);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			// 2048 is the size reported for this request, and every struct in this file reports
			// the same value, so it is not tuned to any one payload.
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			// The head is written as zero before the protocol id. Every RPC here uses the order
			// head, protocol, body, and moving one write shifts every later field in the frame.
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_GET_GUILD_INFO;
			ar.Write(protocol);
			
			// The body comes last, so whatever layout this payload's Serialize produces follows
			// the two fixed ushort fields.
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_GUILD_CREATE_GUILD : ISND
	{
		public PKT_C2HS_GUILD_CREATE_GUILD m_pkt;
		
		public SND_C2HS_GUILD_CREATE_GUILD(uint taskId, string guildName)
		{
			// guildName goes in by ref as a string reference. Reassigning it inside the PKT
			// constructor would change only this parameter, and a null name is passed on with no
			// check here.
			m_pkt = new PKT_C2HS_GUILD_CREATE_GUILD(ref taskId, ref guildName);
		}
		
		public byte IsEncrypt()
		{
			// Returns 1, the only guild request that does; every other struct in this file returns
			// 0 from IsEncrypt.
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
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_CREATE_GUILD;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_GUILD_JOIN_WAITING : ISND
	{
		public PKT_C2HS_GUILD_JOIN_WAITING m_pkt;
		
		public SND_C2HS_GUILD_JOIN_WAITING(uint taskId, ulong guildId)
		{
			// Takes a 64-bit guild id alongside the task id; both reach the payload constructor as
			// refs to this constructor's parameters.
			m_pkt = new PKT_C2HS_GUILD_JOIN_WAITING(ref taskId, ref guildId);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_JOIN_WAITING;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_GUILD_JOIN_APPROVAL : ISND
	{
		public PKT_C2HS_GUILD_JOIN_APPROVAL m_pkt;
		
		public SND_C2HS_GUILD_JOIN_APPROVAL(uint taskId, ulong heroId)
		{
			// Names the member by heroId rather than by a guild id; that ulong is the only
			// argument besides the task id.
			m_pkt = new PKT_C2HS_GUILD_JOIN_APPROVAL(ref taskId, ref heroId);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_JOIN_APPROVAL;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_GUILD_OUT_USER_SELF : ISND
	{
		public PKT_C2HS_GUILD_OUT_USER_SELF m_pkt;
		
		public SND_C2HS_GUILD_OUT_USER_SELF(uint taskId)
		{
			// Unlike the kick request below, no hero id is sent, only the task id.
			m_pkt = new PKT_C2HS_GUILD_OUT_USER_SELF(ref taskId);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_OUT_USER_SELF;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_GUILD_OUT_USER_KICK : ISND
	{
		public PKT_C2HS_GUILD_OUT_USER_KICK m_pkt;
		
		public SND_C2HS_GUILD_OUT_USER_KICK(uint taskId, ulong heroId)
		{
			// Same shape as the approval request, task id plus heroId; the protocol id written in
			// RPC is what tells the two frames apart.
			m_pkt = new PKT_C2HS_GUILD_OUT_USER_KICK(ref taskId, ref heroId);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_OUT_USER_KICK;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_GUILD_DELETE_GUILD : ISND
	{
		public PKT_C2HS_GUILD_DELETE_GUILD m_pkt;
		
		public SND_C2HS_GUILD_DELETE_GUILD(uint taskId)
		{
			m_pkt = new PKT_C2HS_GUILD_DELETE_GUILD(ref taskId);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			// The protocol constant must match the payload type in m_pkt; each struct pairs one
			// PKT_ type with the enum member that has the same suffix.
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_DELETE_GUILD;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_GUILD_RECOMMAND_LIST : ISND
	{
		public PKT_C2HS_GUILD_RECOMMAND_LIST m_pkt;
		
		public SND_C2HS_GUILD_RECOMMAND_LIST(uint taskId)
		{
			m_pkt = new PKT_C2HS_GUILD_RECOMMAND_LIST(ref taskId);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_RECOMMAND_LIST;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_GUILD_FIND_GUILD_BY_GUILDNAME : ISND
	{
		public PKT_C2HS_GUILD_FIND_GUILD_BY_GUILDNAME m_pkt;
		
		public SND_C2HS_GUILD_FIND_GUILD_BY_GUILDNAME(uint taskId, string guildName)
		{
			m_pkt = new PKT_C2HS_GUILD_FIND_GUILD_BY_GUILDNAME(ref taskId, ref guildName);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_FIND_GUILD_BY_GUILDNAME;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_GUILD_FIND_GUILD_BY_OWNERNAME : ISND
	{
		public PKT_C2HS_GUILD_FIND_GUILD_BY_OWNERNAME m_pkt;
		
		public SND_C2HS_GUILD_FIND_GUILD_BY_OWNERNAME(uint taskId, string ownerName)
		{
			// Both find requests take a single string, and only the payload type and the protocol
			// id differ between them.
			m_pkt = new PKT_C2HS_GUILD_FIND_GUILD_BY_OWNERNAME(ref taskId, ref ownerName);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_FIND_GUILD_BY_OWNERNAME;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_GUILD_UPDATE_DESCRIPTION : ISND
	{
		public PKT_C2HS_GUILD_UPDATE_DESCRIPTION m_pkt;
		
		public SND_C2HS_GUILD_UPDATE_DESCRIPTION(uint taskId, string description)
		{
			m_pkt = new PKT_C2HS_GUILD_UPDATE_DESCRIPTION(ref taskId, ref description);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_UPDATE_DESCRIPTION;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_GUILD_UPDATE_NOTICE : ISND
	{
		public PKT_C2HS_GUILD_UPDATE_NOTICE m_pkt;
		
		public SND_C2HS_GUILD_UPDATE_NOTICE(uint taskId, string notice)
		{
			// Same single-string shape as the description update; an empty or null notice is
			// passed on as given.
			m_pkt = new PKT_C2HS_GUILD_UPDATE_NOTICE(ref taskId, ref notice);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_UPDATE_NOTICE;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_GUILD_DONATION_POINT : ISND
	{
		public PKT_C2HS_GUILD_DONATION_POINT m_pkt;
		
		public SND_C2HS_GUILD_DONATION_POINT(uint taskId, int actionPoint)
		{
			// actionPoint is a signed int with no range check here, so zero or negative values go
			// to the payload unchanged.
			m_pkt = new PKT_C2HS_GUILD_DONATION_POINT(ref taskId, ref actionPoint);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_DONATION_POINT;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_ENTER_GUILD_DUNGEON : ISND
	{
		public PKT_C2HS_ENTER_GUILD_DUNGEON m_pkt;
		
		public SND_C2HS_ENTER_GUILD_DUNGEON(uint taskId, ulong dungeonId, int dungeonLevel)
		{
			// The PKT constructor receives the three values in argument order: task id, dungeonId,
			// then dungeonLevel.
			m_pkt = new PKT_C2HS_ENTER_GUILD_DUNGEON(ref taskId, ref dungeonId, ref dungeonLevel);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_ENTER_GUILD_DUNGEON;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_LEAVE_GUILD_DUNGEON : ISND
	{
		public PKT_C2HS_LEAVE_GUILD_DUNGEON m_pkt;
		
		public SND_C2HS_LEAVE_GUILD_DUNGEON(uint taskId, int isClear)
		{
			// isClear is an int, not a bool, so any value, not only 0 or 1, is forwarded to the
			// payload.
			m_pkt = new PKT_C2HS_LEAVE_GUILD_DUNGEON(ref taskId, ref isClear);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_LEAVE_GUILD_DUNGEON;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
	
	
	public struct SND_C2HS_GUILD_REFRESH_USER : ISND
	{
		public PKT_C2HS_GUILD_REFRESH_USER m_pkt;
		
		public SND_C2HS_GUILD_REFRESH_USER(uint taskId)
		{
			// Task id only, like the info and delete requests; no guild or hero id travels with
			// it.
			m_pkt = new PKT_C2HS_GUILD_REFRESH_USER(ref taskId);
		}
		
		public byte IsEncrypt()
		{
			return 0;
		}
		
		public int GetBufferSize()
		{
			return 2048;
		}
		
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			ushort head = 0;
			ar.Write(head);
			
			ushort protocol = (ushort)EProtocol_HS_C.PROTOCOL_C2HS_GUILD_REFRESH_USER;
			ar.Write(protocol);
			
			m_pkt.Serialize(ref ar);
		}
	}
}
