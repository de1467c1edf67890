// Stand-in game server: host handlers for guilds: guild info, recommendation and search, create, join request and approval, leave, kick, disband, intro and notice, donating action points, the member ranking.
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// The account's guild values (head 0): its base info, and when it is in a guild the
		/// guild, its members and applicants, its dungeon and holy items.
		/// </summary>
		public void PushGuildInfo()
		{
			W2BaseGuildInfo baseInfo = m_account.GuildBaseInfo();
			Push(HS_C_Protocol.HS2C_GUILD_MY_BASE_GUILD_INFO, new PKT_HS2C_GUILD_MY_BASE_GUILD_INFO(ref baseInfo).Serialize);
			ServerGuild guild = m_account.m_guild;
			if (guild == null)
			{
				return;
			}
			W2GuildInfo info = guild.m_info;
			Push(HS_C_Protocol.HS2C_GUILD_MY_GUILD_INFO, new PKT_HS2C_GUILD_MY_GUILD_INFO(ref info).Serialize);
			PushGuildUsers();
			W2GuildDungeon dungeon = guild.m_dungeon;
			Push(HS_C_Protocol.HS2C_GUILD_MY_GUILD_DUNGEON_INFO, new PKT_HS2C_GUILD_MY_GUILD_DUNGEON_INFO(ref dungeon).Serialize);
			List<W2GuildHolyItem> holyItems = guild.m_holyItems;
			Push(HS_C_Protocol.HS2C_GUILD_HOLY_ITEM_INFO, new PKT_HS2C_GUILD_HOLY_ITEM_INFO(ref holyItems).Serialize);
		}

		private void PushGuildUsers()
		{
			ServerGuild guild = m_account.m_guild;
			List<W2GuildUserInfo> users = new List<W2GuildUserInfo>();
			for (int i = 0; i < guild.m_members.Count; ++i)
			{
				users.Add(guild.m_members[i].GuildUserInfo(true));
			}
			for (int i = 0; i < guild.m_applicants.Count; ++i)
			{
				users.Add(guild.m_applicants[i].GuildUserInfo(false));
			}
			Push(HS_C_Protocol.HS2C_GUILD_MY_GUILD_USER_INFO, new PKT_HS2C_GUILD_MY_GUILD_USER_INFO(ref users).Serialize);
		}

		/// <summary>
		/// Sends the guild values again to account when it is signed in (another player's
		/// change that concerns it).
		/// </summary>
		private static void PushGuildInfoTo(AccountState account)
		{
			if (account.m_session != null)
			{
				account.m_session.PushGuildInfo();
			}
		}

		[HostHandler(HS_C_Protocol.C2HS_GUILD_GET_GUILD_INFO)]
		private void OnGuildGetGuildInfo(ref PacketReader reader)
		{
			PKT_C2HS_GUILD_GET_GUILD_INFO pkt = new PKT_C2HS_GUILD_GET_GUILD_INFO(ref reader);
			PushGuildInfo();
			byte result = (byte)PKT_HS2C_GUILD_GET_GUILD_INFO.Result.SUCCESS;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GUILD_GET_GUILD_INFO, new PKT_HS2C_GUILD_GET_GUILD_INFO(ref result).Serialize);
		}

		/// <summary>
		/// Guilds with room that the account is not in, most members first, then the end of
		/// the list.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GUILD_RECOMMAND_LIST)]
		private void OnGuildRecommandList(ref PacketReader reader)
		{
			PKT_C2HS_GUILD_RECOMMAND_LIST pkt = new PKT_C2HS_GUILD_RECOMMAND_LIST(ref reader);
			List<ServerGuild> open = m_server.State.m_guilds.FindAll(delegate (ServerGuild guild)
			{
				return guild != m_account.m_guild && guild.m_members.Count < DEFINE.GUILD_MEMBER_MAX_COUNT;
			});
			open.Sort(delegate (ServerGuild a, ServerGuild b) { return b.m_members.Count.CompareTo(a.m_members.Count); });
			List<W2GuildInfo> list = new List<W2GuildInfo>();
			for (int i = 0; i < open.Count && i < ServerState.GuildRecommendCount; ++i)
			{
				list.Add(open[i].m_info);
			}
			Push(HS_C_Protocol.HS2C_GUILD_LIST, new PKT_HS2C_GUILD_LIST(ref list).Serialize);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GUILD_RECOMMAND_LIST_END, new PKT_HS2C_GUILD_RECOMMAND_LIST_END().Serialize);
		}

		[HostHandler(HS_C_Protocol.C2HS_GUILD_FIND_GUILD_BY_GUILDNAME)]
		private void OnGuildFindByName(ref PacketReader reader)
		{
			PKT_C2HS_GUILD_FIND_GUILD_BY_GUILDNAME pkt = new PKT_C2HS_GUILD_FIND_GUILD_BY_GUILDNAME(ref reader);
			ServerGuild guild = pkt.m_guildName != null ? m_server.State.FindGuildByName(pkt.m_guildName) : null;
			byte result = (byte)PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME.Result.NOT_FOUND;
			if (guild != null)
			{
				List<W2GuildInfo> list = new List<W2GuildInfo>();
				list.Add(guild.m_info);
				Push(HS_C_Protocol.HS2C_GUILD_LIST, new PKT_HS2C_GUILD_LIST(ref list).Serialize);
				result = (byte)PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME.Result.SUCCESS;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GUILD_FIND_GUILD_BY_GUILDNAME, new PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME(ref result).Serialize);
		}

		/// <summary>
		/// A new guild for GuildCreateCost diamonds; the name follows the nickname rule and is
		/// unique.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GUILD_CREATE_GUILD)]
		private void OnGuildCreate(ref PacketReader reader)
		{
			PKT_C2HS_GUILD_CREATE_GUILD pkt = new PKT_C2HS_GUILD_CREATE_GUILD(ref reader);
			ServerState state = m_server.State;
			PKT_HS2C_GUILD_CREATE_GUILD.Result result = PKT_HS2C_GUILD_CREATE_GUILD.Result.SUCCESS;
			if (m_account.m_guild != null)
			{
				result = PKT_HS2C_GUILD_CREATE_GUILD.Result.DUPULICATE_GUILD;
			}
			else if (!AccountState.IsValidNickName(pkt.m_guildName))
			{
				result = PKT_HS2C_GUILD_CREATE_GUILD.Result.ERROR_GUILD_NAME;
			}
			else if (state.FindGuildByName(pkt.m_guildName) != null)
			{
				result = PKT_HS2C_GUILD_CREATE_GUILD.Result.DUPULICATE_GUILD_NAME;
			}
			else if (m_account.m_info.m_cash < ServerState.GuildCreateCost)
			{
				result = PKT_HS2C_GUILD_CREATE_GUILD.Result.ERROR_ACTION_POINT;
			}
			else
			{
				m_account.m_info.m_cash -= ServerState.GuildCreateCost;
				state.CreateGuild(m_account, pkt.m_guildName);
				PushCurrentMoney();
				PushGuildInfo();
			}
			byte code = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GUILD_CREATE_GUILD, new PKT_HS2C_GUILD_CREATE_GUILD(ref code).Serialize);
		}

		[HostHandler(HS_C_Protocol.C2HS_GUILD_JOIN_WAITING)]
		private void OnGuildJoinWaiting(ref PacketReader reader)
		{
			PKT_C2HS_GUILD_JOIN_WAITING pkt = new PKT_C2HS_GUILD_JOIN_WAITING(ref reader);
			ServerGuild guild = m_server.State.FindGuild(pkt.m_guildId);
			PKT_HS2C_GUILD_JOIN_WAITING.Result result = PKT_HS2C_GUILD_JOIN_WAITING.Result.SUCCESS;
			if (guild == null)
			{
				result = PKT_HS2C_GUILD_JOIN_WAITING.Result.UNKNOWN_ERROR;
			}
			else if (m_account.m_guild != null)
			{
				result = PKT_HS2C_GUILD_JOIN_WAITING.Result.DUPULICATE_GUILD;
			}
			else if (m_account.m_guildWaiting != null)
			{
				result = PKT_HS2C_GUILD_JOIN_WAITING.Result.AlREADY_WAITING_GUILD;
			}
			else if (guild.m_members.Count >= DEFINE.GUILD_MEMBER_MAX_COUNT)
			{
				result = PKT_HS2C_GUILD_JOIN_WAITING.Result.USER_COUNT_OVER;
			}
			else
			{
				guild.m_applicants.Add(m_account);
				m_account.m_guildWaiting = guild;
				for (int i = 0; i < guild.m_members.Count; ++i)
				{
					PushGuildInfoTo(guild.m_members[i]);
				}
			}
			byte code = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GUILD_JOIN_WAITING, new PKT_HS2C_GUILD_JOIN_WAITING(ref code).Serialize);
		}

		/// <summary>
		/// The owner takes an applicant (by hero id) into the guild.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GUILD_JOIN_APPROVAL)]
		private void OnGuildJoinApproval(ref PacketReader reader)
		{
			PKT_C2HS_GUILD_JOIN_APPROVAL pkt = new PKT_C2HS_GUILD_JOIN_APPROVAL(ref reader);
			ServerGuild guild = m_account.m_guild;
			AccountState applicant = guild != null ? guild.m_applicants.Find(delegate (AccountState a) { return a.m_hero.m_heroId == pkt.m_heroId; }) : null;
			PKT_HS2C_GUILD_JOIN_APPROVAL.Result result = PKT_HS2C_GUILD_JOIN_APPROVAL.Result.SUCCESS;
			if (guild == null || !guild.IsOwner(m_account))
			{
				result = PKT_HS2C_GUILD_JOIN_APPROVAL.Result.NOT_OWNER;
			}
			else if (applicant == null)
			{
				result = guild.m_members.Exists(delegate (AccountState a) { return a.m_hero.m_heroId == pkt.m_heroId; })
					? PKT_HS2C_GUILD_JOIN_APPROVAL.Result.DUPLICATE_JOIN_GUILD
					: PKT_HS2C_GUILD_JOIN_APPROVAL.Result.ERROR_USER_NAME;
			}
			else if (applicant.m_guild != null)
			{
				result = PKT_HS2C_GUILD_JOIN_APPROVAL.Result.JOIN_ANOTHER_GUILD;
			}
			else if (guild.m_members.Count >= DEFINE.GUILD_MEMBER_MAX_COUNT)
			{
				result = PKT_HS2C_GUILD_JOIN_APPROVAL.Result.USER_COUNT_OVER;
			}
			else
			{
				m_server.State.JoinGuild(guild, applicant);
				PushGuildInfoTo(applicant);
				PushGuildInfo();
			}
			byte code = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GUILD_JOIN_APPROVAL, new PKT_HS2C_GUILD_JOIN_APPROVAL(ref code).Serialize);
		}

		/// <summary>
		/// A member leaves; the owner cannot (the guild is disbanded instead).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GUILD_OUT_USER_SELF)]
		private void OnGuildOutUserSelf(ref PacketReader reader)
		{
			PKT_C2HS_GUILD_OUT_USER_SELF pkt = new PKT_C2HS_GUILD_OUT_USER_SELF(ref reader);
			ServerGuild guild = m_account.m_guild;
			PKT_HS2C_GUILD_OUT_USER_SELF.Result result = PKT_HS2C_GUILD_OUT_USER_SELF.Result.SUCCESS;
			if (guild == null)
			{
				result = PKT_HS2C_GUILD_OUT_USER_SELF.Result.NOT_BELONG_TO_GUILD;
			}
			else if (guild.IsOwner(m_account))
			{
				result = PKT_HS2C_GUILD_OUT_USER_SELF.Result.UNKNOWN_ERROR;
			}
			else
			{
				m_server.State.LeaveGuild(m_account);
				PushGuildInfo();
				for (int i = 0; i < guild.m_members.Count; ++i)
				{
					PushGuildInfoTo(guild.m_members[i]);
				}
			}
			byte code = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GUILD_OUT_USER_SELF, new PKT_HS2C_GUILD_OUT_USER_SELF(ref code).Serialize);
		}

		/// <summary>
		/// The owner removes a member, or turns an applicant down (the client's reject button
		/// sends this too).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GUILD_OUT_USER_KICK)]
		private void OnGuildOutUserKick(ref PacketReader reader)
		{
			PKT_C2HS_GUILD_OUT_USER_KICK pkt = new PKT_C2HS_GUILD_OUT_USER_KICK(ref reader);
			ServerGuild guild = m_account.m_guild;
			PKT_HS2C_GUILD_OUT_USER_KICK.Result result = PKT_HS2C_GUILD_OUT_USER_KICK.Result.SUCCESS;
			AccountState member = guild != null ? guild.m_members.Find(delegate (AccountState a) { return a.m_hero.m_heroId == pkt.m_heroId; }) : null;
			AccountState applicant = guild != null ? guild.m_applicants.Find(delegate (AccountState a) { return a.m_hero.m_heroId == pkt.m_heroId; }) : null;
			if (guild == null || !guild.IsOwner(m_account))
			{
				result = PKT_HS2C_GUILD_OUT_USER_KICK.Result.NOT_OWNER;
			}
			else if (member == m_account)
			{
				result = PKT_HS2C_GUILD_OUT_USER_KICK.Result.IMPASSIBLE_KICK_ONWER;
			}
			else if (member != null)
			{
				m_server.State.LeaveGuild(member);
				PushGuildInfoTo(member);
				PushGuildInfo();
			}
			else if (applicant != null)
			{
				guild.m_applicants.Remove(applicant);
				applicant.m_guildWaiting = null;
				PushGuildInfo();
			}
			else
			{
				result = PKT_HS2C_GUILD_OUT_USER_KICK.Result.NOT_SAME_GUILD;
			}
			byte code = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GUILD_OUT_USER_KICK, new PKT_HS2C_GUILD_OUT_USER_KICK(ref code).Serialize);
		}

		/// <summary>
		/// The owner disbands the guild once nobody else is in it.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GUILD_DELETE_GUILD)]
		private void OnGuildDelete(ref PacketReader reader)
		{
			PKT_C2HS_GUILD_DELETE_GUILD pkt = new PKT_C2HS_GUILD_DELETE_GUILD(ref reader);
			ServerGuild guild = m_account.m_guild;
			PKT_HS2C_GUILD_DELETE_GUILD.Result result = PKT_HS2C_GUILD_DELETE_GUILD.Result.SUCCESS;
			if (guild == null || !guild.IsOwner(m_account))
			{
				result = PKT_HS2C_GUILD_DELETE_GUILD.Result.NOT_OWNER;
			}
			else if (guild.m_members.Count > 1)
			{
				result = PKT_HS2C_GUILD_DELETE_GUILD.Result.ERROR_USER_COUNT;
			}
			else
			{
				for (int i = 0; i < guild.m_applicants.Count; ++i)
				{
					guild.m_applicants[i].m_guildWaiting = null;
				}
				guild.m_applicants.Clear();
				m_server.State.LeaveGuild(m_account);
				m_server.State.m_guilds.Remove(guild);
				PushGuildInfo();
			}
			byte code = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GUILD_DELETE_GUILD, new PKT_HS2C_GUILD_DELETE_GUILD(ref code).Serialize);
		}

		/// <summary>
		/// The owner's new intro or notice: UNKNOWN_ERROR from another member or with a banned
		/// word (SLANG_ID).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GUILD_UPDATE_DESCRIPTION)]
		private void OnGuildUpdateDescription(ref PacketReader reader)
		{
			PKT_C2HS_GUILD_UPDATE_DESCRIPTION pkt = new PKT_C2HS_GUILD_UPDATE_DESCRIPTION(ref reader);
			byte result = (byte)PKT_HS2C_GUILD_UPDATE_DESCRIPTION.Result.UNKNOWN_ERROR;
			if (CanEditGuildText(pkt.m_description))
			{
				m_account.m_guild.m_info.m_description = pkt.m_description;
				result = (byte)PKT_HS2C_GUILD_UPDATE_DESCRIPTION.Result.SUCCESS;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GUILD_UPDATE_DESCRIPTION, new PKT_HS2C_GUILD_UPDATE_DESCRIPTION(ref result).Serialize);
		}

		[HostHandler(HS_C_Protocol.C2HS_GUILD_UPDATE_NOTICE)]
		private void OnGuildUpdateNotice(ref PacketReader reader)
		{
			PKT_C2HS_GUILD_UPDATE_NOTICE pkt = new PKT_C2HS_GUILD_UPDATE_NOTICE(ref reader);
			byte result = (byte)PKT_HS2C_GUILD_UPDATE_NOTICE.Result.UNKNOWN_ERROR;
			if (CanEditGuildText(pkt.m_notice))
			{
				m_account.m_guild.m_info.m_notice = pkt.m_notice;
				result = (byte)PKT_HS2C_GUILD_UPDATE_NOTICE.Result.SUCCESS;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GUILD_UPDATE_NOTICE, new PKT_HS2C_GUILD_UPDATE_NOTICE(ref result).Serialize);
		}

		private bool CanEditGuildText(string text)
		{
			return text != null && m_account.m_guild != null && m_account.m_guild.IsOwner(m_account) && !ServerState.ContainsSlang(text);
		}

		/// <summary>
		/// A member gives action points to the guild: they count for the member and the guild,
		/// and fill the guild dungeon's donation until MAX_GUILD_DONATE_POINT opens the dungeon.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GUILD_DONATION_POINT)]
		private void OnGuildDonationPoint(ref PacketReader reader)
		{
			PKT_C2HS_GUILD_DONATION_POINT pkt = new PKT_C2HS_GUILD_DONATION_POINT(ref reader);
			ServerGuild guild = m_account.m_guild;
			PKT_HS2C_GUILD_DONATION_POINT.Result result = PKT_HS2C_GUILD_DONATION_POINT.Result.SUCCESS;
			int donated = 0;
			if (guild == null)
			{
				result = PKT_HS2C_GUILD_DONATION_POINT.Result.NOT_MEMBER;
			}
			else if (pkt.m_actionPoint <= 0 || pkt.m_actionPoint > m_account.m_actionPoint)
			{
				result = PKT_HS2C_GUILD_DONATION_POINT.Result.NOT_ENUGHT_POINT;
			}
			else
			{
				donated = pkt.m_actionPoint;
				m_account.m_actionPoint -= donated;
				m_account.m_donatedPoint += donated;
				guild.m_info.m_totalActionPoint += donated;
				if (guild.m_dungeon.m_dungeonStatus == 0)
				{
					guild.m_dungeon.m_dungeonPoint = System.Math.Min(DEFINE.MAX_GUILD_DONATE_POINT, guild.m_dungeon.m_dungeonPoint + donated);
					if (guild.m_dungeon.m_dungeonPoint >= DEFINE.MAX_GUILD_DONATE_POINT)
					{
						m_server.State.OpenGuildDungeon(guild);
					}
				}
			}
			long current = m_account.m_actionPoint;
			int guildPoint = guild != null ? guild.m_dungeon.m_dungeonPoint : 0;
			byte code = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GUILD_DONATION_POINT, new PKT_HS2C_GUILD_DONATION_POINT(ref code, ref donated, ref current, ref guildPoint).Serialize);
		}

		/// <summary>
		/// The member list again, for the guild ranking window.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GUILD_REFRESH_USER)]
		private void OnGuildRefreshUser(ref PacketReader reader)
		{
			PKT_C2HS_GUILD_REFRESH_USER pkt = new PKT_C2HS_GUILD_REFRESH_USER(ref reader);
			byte result = (byte)PKT_HS2C_GUILD_REFRESH_USER.Result.UNKNOWN_ERROR;
			if (m_account.m_guild != null)
			{
				PushGuildUsers();
				result = (byte)PKT_HS2C_GUILD_REFRESH_USER.Result.SUCCESS;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GUILD_REFRESH_USER, new PKT_HS2C_GUILD_REFRESH_USER(ref result).Serialize);
		}
	}
}
