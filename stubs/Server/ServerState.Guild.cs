// Stand-in game server: the guilds (members, applicants, intro and notice, donated points, the guild dungeon, holy item pieces) and each account's guild values.
using System;
using System.Collections.Generic;
using TypeDefine;

namespace Server
{
	/// <summary>
	/// One guild. m_info is the W2GuildInfo the client is sent (name, owner, intro, notice,
	/// member count, total donated points); m_members holds the owner first.
	/// </summary>
	public class ServerGuild
	{
		public W2GuildInfo							m_info = new W2GuildInfo();
		public List<AccountState>					m_members = new List<AccountState>();
		public List<AccountState>					m_applicants = new List<AccountState>();

		/// <summary>
		/// The guild dungeon: m_dungeonPoint is what the members have donated towards opening it,
		/// m_dungeonStatus 1 while it is open (m_instanceInfo its id and end time).
		/// </summary>
		public W2GuildDungeon						m_dungeon = new W2GuildDungeon();

		/// <summary>
		/// Holy item pieces won in the guild dungeon, per piece type.
		/// </summary>
		public List<W2GuildHolyItem>				m_holyItems = new List<W2GuildHolyItem>();

		/// <summary>
		/// How often the dungeon has been opened (its holy item type goes round the kinds).
		/// </summary>
		public int									m_dungeonOpenCount;

		/// <summary>
		/// Holy item kinds (the guild window's six slots, piece types 1..6).
		/// </summary>
		public const int							HolyItemKinds = 6;

		public bool IsOwner(AccountState account)
		{
			return m_members.Count > 0 && m_members[0] == account;
		}
	}

	public partial class AccountState
	{
		/// <summary>
		/// The guild the account belongs to, and the one it asked to join (null: none).
		/// </summary>
		public ServerGuild							m_guild;
		public ServerGuild							m_guildWaiting;

		/// <summary>
		/// Action points the account may donate (W2BaseGuildInfo.m_actionPoint), and what it has
		/// donated to its guild (W2GuildUserInfo.m_actionPoint).
		/// </summary>
		public long									m_actionPoint;
		public int									m_donatedPoint;

		/// <summary>
		/// Guild dungeon points (accumulated, current), holy item points, and the entries to
		/// the guild dungeon used.
		/// </summary>
		public ulong								m_guildDungeonPoint;
		public int									m_currentGuildDungeonPoint;
		public ulong								m_holyItemPoint;
		public int									m_guildDungeonJoinCount;

		/// <summary>
		/// When the account last signed in (the guild member list's last connection).
		/// </summary>
		public string								m_lastConnectedTime = ServerState.NoText;

		public W2BaseGuildInfo GuildBaseInfo()
		{
			W2BaseGuildInfo info = new W2BaseGuildInfo();
			info.m_guildId = m_guild != null ? m_guild.m_info.m_guildId : 0;
			info.m_belongToGuild = m_guild != null ? 1 : 0;
			info.m_actionPoint = m_actionPoint;
			info.m_accumulateDungeonPoint = m_guildDungeonPoint;
			info.m_currentDungeonPoint = m_currentGuildDungeonPoint;
			info.m_holyItemPoint = m_holyItemPoint;
			info.m_dungeonId = m_guild != null ? m_guild.m_dungeon.m_instanceInfo.m_instanceWorldId : 0;
			info.m_dungeonJoinCount = m_guildDungeonJoinCount;
			return info;
		}

		/// <summary>
		/// The account as a line of its guild's member list (belongToGuild 0: an applicant).
		/// </summary>
		public W2GuildUserInfo GuildUserInfo(bool member)
		{
			W2GuildUserInfo info = new W2GuildUserInfo();
			info.m_heroId = m_hero.m_heroId;
			info.m_userName = m_info.m_name;
			info.m_heroLevel = m_hero.m_heroLevel;
			info.m_lastConnectdTime = m_lastConnectedTime;
			info.m_belongToGuild = member ? 1 : 0;
			info.m_actionPoint = m_donatedPoint;
			info.m_accumuateDungeonPoint = m_guildDungeonPoint;
			info.m_currentDungeonPoint = m_currentGuildDungeonPoint;
			info.m_holyItemPoint = m_holyItemPoint;
			info.m_dungeonId = GuildBaseInfo().m_dungeonId;
			info.m_dungeonJoinCount = m_guildDungeonJoinCount;
			return info;
		}
	}

	public partial class ServerState
	{
		/// <summary>
		/// Diamonds a new guild costs, and the most guilds a recommendation lists.
		/// </summary>
		public const int								GuildCreateCost = 100;

		/// <summary>
		/// What the server sends for a text that has none: the game's PacketWriter cannot write
		/// a null string.
		/// </summary>
		public const string								NoText = "";
		public const int								GuildRecommendCount = 10;

		public List<ServerGuild>						m_guilds = new List<ServerGuild>();
		private ulong									m_lastGuildId = 6000000;

		public ServerGuild FindGuild(ulong guildId)
		{
			return m_guilds.Find(delegate (ServerGuild guild) { return guild.m_info.m_guildId == guildId; });
		}

		public ServerGuild FindGuildByName(string name)
		{
			return m_guilds.Find(delegate (ServerGuild guild) { return string.Equals(guild.m_info.m_guildName, name, StringComparison.OrdinalIgnoreCase); });
		}

		/// <summary>
		/// A new guild owned by owner (its only member).
		/// </summary>
		public ServerGuild CreateGuild(AccountState owner, string name)
		{
			ServerGuild guild = new ServerGuild();
			guild.m_info.m_guildId = ++m_lastGuildId;
			guild.m_info.m_guildName = name;
			guild.m_info.m_guildOwnerHeroId = owner.m_hero.m_heroId;
			guild.m_info.m_OwnerName = owner.m_info.m_name;
			guild.m_info.m_description = ServerState.NoText;
			guild.m_info.m_notice = ServerState.NoText;
			guild.m_dungeon.m_guildId = guild.m_info.m_guildId;
			guild.m_dungeon.m_instanceInfo.m_ownerUser = name;
			guild.m_dungeon.m_instanceInfo.m_createdTime = ServerState.NoText;
			guild.m_dungeon.m_instanceInfo.m_endTime = ServerState.NoText;
			m_guilds.Add(guild);
			JoinGuild(guild, owner);
			return guild;
		}

		public void JoinGuild(ServerGuild guild, AccountState account)
		{
			if (account.m_guildWaiting != null)
			{
				account.m_guildWaiting.m_applicants.Remove(account);
				account.m_guildWaiting = null;
			}
			guild.m_members.Add(account);
			guild.m_info.m_userCount = guild.m_members.Count;
			account.m_guild = guild;
			account.m_donatedPoint = 0;
		}

		/// <summary>
		/// How long an opened guild dungeon stays open.
		/// </summary>
		public static readonly TimeSpan					GuildDungeonOpenTime = TimeSpan.FromDays(1);

		/// <summary>
		/// Opens the guild dungeon (a new instance id, the next holy item kind, the donations
		/// spent, open until GuildDungeonOpenTime from now) and tells the signed-in members (OPEN_GUILD_DUNGEON after their guild values).
		/// </summary>
		public void OpenGuildDungeon(ServerGuild guild)
		{
			W2GuildDungeon dungeon = guild.m_dungeon;
			dungeon.m_dungeonStatus = 1;
			dungeon.m_dungeonType = (uint)(guild.m_dungeonOpenCount++ % ServerGuild.HolyItemKinds + 1);
			dungeon.m_dungeonPoint = 0;
			dungeon.m_instanceInfo.m_instanceWorldId = ++m_lastGuildId;
			dungeon.m_instanceInfo.m_createdTime = FormatTime(Now);
			dungeon.m_instanceInfo.m_endTime = FormatTime(Now + GuildDungeonOpenTime);
			dungeon.m_instanceInfo.m_remainSec = (int)GuildDungeonOpenTime.TotalSeconds;
			for (int i = 0; i < guild.m_members.Count; ++i)
			{
				HostSession session = guild.m_members[i].m_session;
				if (session != null)
				{
					session.PushGuildInfo();
					byte result = (byte)HS_C_Packet.PKT_HS2C_OPEN_GUILD_DUNGEON.Result.SUCCESS;
					session.Push(HS_C_Packet.HS_C_Protocol.HS2C_OPEN_GUILD_DUNGEON, new HS_C_Packet.PKT_HS2C_OPEN_GUILD_DUNGEON(ref result).Serialize);
				}
			}
		}

		/// <summary>
		/// The guild text rule: the text contains a banned fragment (SLANG_ID), ignoring
		/// case.
		/// </summary>
		public static bool ContainsSlang(string text)
		{
			ServerTable slang = ServerTables.Get("SLANG_ID");
			if (slang == null)
			{
				return false;
			}
			string lower = text.ToLowerInvariant();
			for (int i = 0; i < slang.m_rows.Count; ++i)
			{
				string word = slang.m_rows[i][0].ToLowerInvariant();
				if (word.Length > 0 && lower.Contains(word))
				{
					return true;
				}
			}
			return false;
		}

		public void LeaveGuild(AccountState account)
		{
			ServerGuild guild = account.m_guild;
			if (guild == null)
			{
				return;
			}
			guild.m_members.Remove(account);
			guild.m_info.m_userCount = guild.m_members.Count;
			account.m_guild = null;
			account.m_donatedPoint = 0;
		}
	}
}
