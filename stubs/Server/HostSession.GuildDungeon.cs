// Stand-in game server: host handlers for the guild dungeon: entering a level of the opened dungeon, and the holy item pieces a clear wins.
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// Enters a GUILDDUNGEONLEVEL level of the guild's open dungeon (one of the day's
		/// GUILD_DUNGEON_TICKET_MAX_COUNT joins): NOT_SAME_GUILD outside a guild,
		/// NOT_EXISTS_DUNGEON while it is closed, ERROR_DUNGEON_ID for another dungeon,
		/// DUPULICATE_JOIN with no join left, UNKNOWN_ERROR for a level the table lacks or above
		/// the hero's (one per GUILD_DUGEON_SECTION_FLOOR floors cleared, at least 1).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_ENTER_GUILD_DUNGEON)]
		private void OnEnterGuildDungeon(ref PacketReader reader)
		{
			PKT_C2HS_ENTER_GUILD_DUNGEON pkt = new PKT_C2HS_ENTER_GUILD_DUNGEON(ref reader);
			ServerGuild guild = m_account.m_guild;
			ServerTable levels = ServerTables.Get("GUILDDUNGEONLEVEL");
			int heroLevel = System.Math.Max(1, m_account.m_hero.m_worldInfo.m_topFloor / WorldDefine.GUILD_DUGEON_SECTION_FLOOR + 1);
			PKT_HS2C_ENTER_GUILD_DUNGEON.Result result = PKT_HS2C_ENTER_GUILD_DUNGEON.Result.SUCCESS;
			if (guild == null)
			{
				result = PKT_HS2C_ENTER_GUILD_DUNGEON.Result.NOT_SAME_GUILD;
			}
			else if (guild.m_dungeon.m_dungeonStatus != 1)
			{
				result = PKT_HS2C_ENTER_GUILD_DUNGEON.Result.NOT_EXISTS_DUNGEON;
			}
			else if (guild.m_dungeon.m_instanceInfo.m_instanceWorldId != pkt.m_dungeonId)
			{
				result = PKT_HS2C_ENTER_GUILD_DUNGEON.Result.ERROR_DUNGEON_ID;
			}
			else if (m_account.m_guildDungeonJoinCount >= WorldDefine.GUILD_DUNGEON_TICKET_MAX_COUNT)
			{
				result = PKT_HS2C_ENTER_GUILD_DUNGEON.Result.DUPULICATE_JOIN;
			}
			else if (levels.FindRow(pkt.m_dungeonLevel) == null || pkt.m_dungeonLevel > heroLevel)
			{
				result = PKT_HS2C_ENTER_GUILD_DUNGEON.Result.UNKNOWN_ERROR;
			}
			else
			{
				++m_account.m_guildDungeonJoinCount;
				m_account.m_guildDungeonLevel = pkt.m_dungeonLevel;
			}
			byte code = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_ENTER_GUILD_DUNGEON, new PKT_HS2C_ENTER_GUILD_DUNGEON(ref code).Serialize);
		}

		/// <summary>
		/// Out of the guild dungeon. A clear wins the level's m_dropMinCount pieces of the
		/// dungeon's holy item type for the guild (and the member's holy item and dungeon points);
		/// the members are sent the guild's new piece count. UNKNOWN_ERROR when not inside.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_LEAVE_GUILD_DUNGEON)]
		private void OnLeaveGuildDungeon(ref PacketReader reader)
		{
			PKT_C2HS_LEAVE_GUILD_DUNGEON pkt = new PKT_C2HS_LEAVE_GUILD_DUNGEON(ref reader);
			ServerGuild guild = m_account.m_guild;
			byte result = (byte)PKT_HS2C_LEAVE_GUILD_DUNGEON.Result.UNKNOWN_ERROR;
			int pieceType = 0;
			int pieceCount = 0;
			if (guild != null && m_account.m_guildDungeonLevel != 0)
			{
				int level = m_account.m_guildDungeonLevel;
				m_account.m_guildDungeonLevel = 0;
				result = (byte)PKT_HS2C_LEAVE_GUILD_DUNGEON.Result.SUCCESS;
				if (pkt.m_isClear == 1)
				{
					ServerTable levels = ServerTables.Get("GUILDDUNGEONLEVEL");
					pieceType = (int)guild.m_dungeon.m_dungeonType;
					pieceCount = levels.GetInt(levels.FindRow(level), "m_dropMinCount");
					W2GuildHolyItem holy = guild.m_holyItems.Find(delegate (W2GuildHolyItem h) { return h.m_pieceType == pieceType; });
					if (holy == null)
					{
						holy = new W2GuildHolyItem();
						holy.m_guildId = guild.m_info.m_guildId;
						holy.m_pieceType = pieceType;
						guild.m_holyItems.Add(holy);
					}
					holy.m_accumPieceCount += (ulong)pieceCount;
					m_account.m_holyItemPoint += (ulong)pieceCount;
					m_account.m_guildDungeonPoint += (ulong)level;
					m_account.m_currentGuildDungeonPoint += level;
					for (int i = 0; i < guild.m_members.Count; ++i)
					{
						if (guild.m_members[i].m_session != null)
						{
							guild.m_members[i].m_session.Push(HS_C_Protocol.HS2C_GUILD_HOLY_ITEM, new PKT_HS2C_GUILD_HOLY_ITEM(ref holy).Serialize);
						}
					}
				}
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_LEAVE_GUILD_DUNGEON, new PKT_HS2C_LEAVE_GUILD_DUNGEON(ref result, ref pieceType, ref pieceCount).Serialize);
		}
	}

	public partial class AccountState
	{
		/// <summary>
		/// The guild dungeon level the account is in (0: not inside).
		/// </summary>
		public int									m_guildDungeonLevel;
	}
}
