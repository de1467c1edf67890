// Stand-in game server: host handlers for PvP: the waiting room, the attack and defence presets, the match list, a fight against another player's hero and its result (honor for each fight), the last season's reward.
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// Opponents one match list offers, the season points a won fight gives, and the honor
		/// (spent on the level dungeon's quick clears) a won and a lost fight give.
		/// </summary>
		public const int MatchingCount = 5;
		public const int PvpWinPoint = 10;
		public const int PvpWinHonor = 10;
		public const int PvpLoseHonor = 5;

		/// <summary>
		/// The last season's reward state (head 0), then this season's points and tickets.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_ENTER_PVP_WAITING_ROOM)]
		private void OnEnterPvpWaitingRoom(ref PacketReader reader)
		{
			PKT_C2HS_ENTER_PVP_WAITING_ROOM pkt = new PKT_C2HS_ENTER_PVP_WAITING_ROOM(ref reader);
			W2SeasonContentsPrevSeasonInfo prev = m_account.m_pvpPrevSeason;
			Push(HS_C_Protocol.HS2C_PVP_PREV_SEASON_REWARD_INFO, new PKT_HS2C_PVP_PREV_SEASON_REWARD_INFO(ref prev).Serialize);
			byte result = (byte)PKT_HS2C_ENTER_PVP_WAITING_ROOM.Result.SUCCESS;
			W2SeasonContentsCurrSeasonInfo curr = m_account.m_pvpCurrSeason;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_ENTER_PVP_WAITING_ROOM, new PKT_HS2C_ENTER_PVP_WAITING_ROOM(ref result, ref curr).Serialize);
		}

		/// <summary>
		/// The attack (1) and defence (2) presets: NOT_HAVE_PRESET outside 1..presetCount,
		/// CURRENT_PRESET when nothing changes.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_PVP_SELECT_PRESET_INDEX)]
		private void OnPvpSelectPresetIndex(ref PacketReader reader)
		{
			PKT_C2HS_PVP_SELECT_PRESET_INDEX pkt = new PKT_C2HS_PVP_SELECT_PRESET_INDEX(ref reader);
			HeroInfo hero = m_account.m_hero;
			PKT_HS2C_PVP_SELECT_PRESET_INDEX.Result result = PKT_HS2C_PVP_SELECT_PRESET_INDEX.Result.SUCCESS;
			if (pkt.m_selectedPvPPresetIndex1 < 1 || pkt.m_selectedPvPPresetIndex1 > hero.m_presetCount
				|| pkt.m_selectedPvPPresetIndex2 < 1 || pkt.m_selectedPvPPresetIndex2 > hero.m_presetCount)
			{
				result = PKT_HS2C_PVP_SELECT_PRESET_INDEX.Result.NOT_HAVE_PRESET;
			}
			else if (pkt.m_selectedPvPPresetIndex1 == hero.m_selectedPvPPresetIndex1 && pkt.m_selectedPvPPresetIndex2 == hero.m_selectedPvPPresetIndex2)
			{
				result = PKT_HS2C_PVP_SELECT_PRESET_INDEX.Result.CURRENT_PRESET;
			}
			else
			{
				hero.m_selectedPvPPresetIndex1 = pkt.m_selectedPvPPresetIndex1;
				hero.m_selectedPvPPresetIndex2 = pkt.m_selectedPvPPresetIndex2;
			}
			byte code = (byte)result;
			int index1 = hero.m_selectedPvPPresetIndex1;
			int index2 = hero.m_selectedPvPPresetIndex2;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_PVP_SELECT_PRESET_INDEX, new PKT_HS2C_PVP_SELECT_PRESET_INDEX(ref code, ref index1, ref index2).Serialize);
		}

		/// <summary>
		/// The players just above the account in the PvP ranking (then just below), each with
		/// its place, then the end of the list.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GET_MATCHING_LIST)]
		private void OnGetMatchingList(ref PacketReader reader)
		{
			PKT_C2HS_GET_MATCHING_LIST pkt = new PKT_C2HS_GET_MATCHING_LIST(ref reader);
			List<AccountState> ladder = m_server.State.PvpLadder();
			int me = ladder.IndexOf(m_account);
			List<W2PvPMatchingUserInfo> list = new List<W2PvPMatchingUserInfo>();
			for (int i = me - 1; i >= 0 && list.Count < MatchingCount; --i)
			{
				list.Add(MatchingInfo(ladder, i));
			}
			for (int i = me + 1; i < ladder.Count && list.Count < MatchingCount; ++i)
			{
				list.Add(MatchingInfo(ladder, i));
			}
			Push(HS_C_Protocol.HS2C_GET_MATCHING_LIST, new PKT_HS2C_GET_MATCHING_LIST(ref list).Serialize);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GET_MATCHING_LIST_END, new PKT_HS2C_GET_MATCHING_LIST_END().Serialize);
		}

		private W2PvPMatchingUserInfo MatchingInfo(List<AccountState> ladder, int place)
		{
			AccountState other = ladder[place];
			W2PvPMatchingUserInfo info = new W2PvPMatchingUserInfo();
			info.m_heroId = other.m_hero.m_heroId;
			info.m_name = other.m_info.m_name;
			info.m_heroLevel = other.m_hero.m_heroLevel;
			info.m_rankValue = place + 1;
			info.m_revengeflag = m_account.m_pvpBeatenBy.Contains(other.m_hero.m_heroId) ? 1 : 0;
			return info;
		}

		/// <summary>
		/// A fight against another player's hero for a ticket: its hero, equipped mercenaries,
		/// defence preset items and costume (head 0), then the reply. NOT_FOUND_PLAYER for an
		/// unknown hero or the account's own, NOT_SAME_RANK when its place moved, UNKNOWN_ERROR
		/// without a ticket.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_PVP_BEGIN_BATTLE)]
		private void OnPvpBeginBattle(ref PacketReader reader)
		{
			PKT_C2HS_PVP_BEGIN_BATTLE pkt = new PKT_C2HS_PVP_BEGIN_BATTLE(ref reader);
			List<AccountState> ladder = m_server.State.PvpLadder();
			AccountState target = ladder.Find(delegate (AccountState a) { return a.m_hero.m_heroId == pkt.m_targetHeroId; });
			PKT_HS2C_PVP_BEGIN_BATTLE.Result result = PKT_HS2C_PVP_BEGIN_BATTLE.Result.SUCCESS;
			if (target == null || target == m_account)
			{
				result = PKT_HS2C_PVP_BEGIN_BATTLE.Result.NOT_FOUND_PLAYER;
			}
			else if (ladder.IndexOf(target) + 1 != pkt.m_targetHeroRank)
			{
				result = PKT_HS2C_PVP_BEGIN_BATTLE.Result.NOT_SAME_RANK;
			}
			else if (m_account.m_pvpCurrSeason.m_ticketCount < 1)
			{
				result = PKT_HS2C_PVP_BEGIN_BATTLE.Result.UNKNOWN_ERROR;
			}
			else
			{
				--m_account.m_pvpCurrSeason.m_ticketCount;
				m_account.m_pvpTarget = target;
				HeroInfo hero = target.m_hero;
				List<W2MercenaryInfo> mercenaries = target.m_mercenaries.FindAll(delegate (W2MercenaryInfo m) { return m.m_equipSlot != 0; });
				Push(HS_C_Protocol.HS2C_OTHER_PLAYER_HERO_INFO, new PKT_HS2C_OTHER_PLAYER_HERO_INFO(ref hero, ref mercenaries).Serialize);
				List<W2Item> items = new List<W2Item>();
				foreach (W2Item item in target.m_items.Values)
				{
					if ((item.m_equipSlot != 0 && item.m_presetIndex == hero.m_selectedPvPPresetIndex2) || item.m_runeSlot != 0)
					{
						items.Add(item);
					}
				}
				Push(HS_C_Protocol.HS2C_OTHER_PLAYER_EQUIP_INFOS, new PKT_HS2C_OTHER_PLAYER_EQUIP_INFOS(ref items).Serialize);
				W2CostumeInfo costume = target.m_costumes.Find(delegate (W2CostumeInfo c) { return c.m_equipSlot != 0; }) ?? new W2CostumeInfo();
				Push(HS_C_Protocol.HS2C_OTHER_PLAYER_EQUIP_COSTUME, new PKT_HS2C_OTHER_PLAYER_EQUIP_COSTUME(ref costume).Serialize);
			}
			byte code = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_PVP_BEGIN_BATTLE, new PKT_HS2C_PVP_BEGIN_BATTLE(ref code).Serialize);
		}

		/// <summary>
		/// The fight's end: honor either way (PvpWinHonor, PvpLoseHonor); a win gives PvpWinPoint
		/// points, a loss marks the opponent for revenge (YOU_LOSE). UNKNOWN_ERROR for another hero than the one fought. The new place and
		/// the opponent (head 0), then the season's points and tickets.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_PVP_END_BATTLE)]
		private void OnPvpEndBattle(ref PacketReader reader)
		{
			PKT_C2HS_PVP_END_BATTLE pkt = new PKT_C2HS_PVP_END_BATTLE(ref reader);
			AccountState target = m_account.m_pvpTarget;
			PKT_HS2C_PVP_END_BATTLE.Result result = PKT_HS2C_PVP_END_BATTLE.Result.UNKNOWN_ERROR;
			if (target != null && target.m_hero.m_heroId == pkt.m_targetHeroId)
			{
				m_account.m_pvpTarget = null;
				if (pkt.m_victoryFlag == 1)
				{
					m_account.m_pvpCurrSeason.m_point += PvpWinPoint;
					m_account.m_pvpBeatenBy.Remove(target.m_hero.m_heroId);
					result = PKT_HS2C_PVP_END_BATTLE.Result.SUCCESS;
				}
				else
				{
					if (!m_account.m_pvpBeatenBy.Contains(target.m_hero.m_heroId))
					{
						m_account.m_pvpBeatenBy.Add(target.m_hero.m_heroId);
					}
					result = PKT_HS2C_PVP_END_BATTLE.Result.YOU_LOSE;
				}
				m_account.m_info.m_honorPoint += result == PKT_HS2C_PVP_END_BATTLE.Result.SUCCESS ? PvpWinHonor : PvpLoseHonor;
				PushCurrentMoney();
				List<AccountState> ladder = m_server.State.PvpLadder();
				W2RankingInfo mine = new W2RankingInfo();
				mine.m_rank = ladder.IndexOf(m_account) + 1;
				mine.m_nickName = m_account.m_info.m_name;
				mine.m_heroLevel = m_account.m_hero.m_heroLevel;
				mine.m_point = (int)m_account.m_pvpCurrSeason.m_point;
				W2PvPMatchingUserInfo opponent = MatchingInfo(ladder, ladder.IndexOf(target));
				Push(HS_C_Protocol.HS2C_PVP_END_BATTLE_INFO, new PKT_HS2C_PVP_END_BATTLE_INFO(ref mine, ref opponent).Serialize);
			}
			byte code = (byte)result;
			W2SeasonContentsCurrSeasonInfo curr = m_account.m_pvpCurrSeason;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_PVP_END_BATTLE, new PKT_HS2C_PVP_END_BATTLE(ref code, ref curr).Serialize);
		}

		/// <summary>
		/// The reward of the last PvP season's place (PVPREWARD), once; NOT_HAVE_INVENTORY
		/// when it cannot be given.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_REWARD_PREV_SEASON_PVP)]
		private void OnRewardPrevSeasonPvp(ref PacketReader reader)
		{
			PKT_C2HS_REWARD_PREV_SEASON_PVP pkt = new PKT_C2HS_REWARD_PREV_SEASON_PVP(ref reader);
			int gold = 0;
			int diamond = 0;
			List<W2SimpleItem> items = new List<W2SimpleItem>();
			byte result = (byte)(GiveSeasonReward(eRANK_TYPE.RANK_CHALLENGE_BEFORE, "PVPREWARD", m_account.m_pvpPrevSeason, ref gold, ref diamond, items)
				? PKT_HS2C_REWARD_PREV_SEASON_PVP.Result.SUCCESS : PKT_HS2C_REWARD_PREV_SEASON_PVP.Result.NOT_HAVE_INVENTORY);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_REWARD_PREV_SEASON_PVP, new PKT_HS2C_REWARD_PREV_SEASON_PVP(ref result, ref gold, ref diamond, ref items).Serialize);
		}
	}

	public partial class ServerState
	{
		/// <summary>
		/// Every account with a hero in PvP order: most points first, then higher level, then
		/// older account (a place is the index + 1).
		/// </summary>
		public List<AccountState> PvpLadder()
		{
			List<AccountState> ladder = new List<AccountState>();
			foreach (AccountState account in Accounts)
			{
				if (account.m_hero != null)
				{
					ladder.Add(account);
				}
			}
			ladder.Sort(delegate (AccountState a, AccountState b)
			{
				int order = b.m_pvpCurrSeason.m_point.CompareTo(a.m_pvpCurrSeason.m_point);
				if (order == 0)
				{
					order = b.m_hero.m_heroLevel.CompareTo(a.m_hero.m_heroLevel);
				}
				return order != 0 ? order : a.m_accountId.CompareTo(b.m_accountId);
			});
			return ladder;
		}
	}

	public partial class AccountState
	{
		/// <summary>
		/// The player being fought (PVP_BEGIN_BATTLE to PVP_END_BATTLE), and the heroes that
		/// won against this account (revenge marks in the match list).
		/// </summary>
		public AccountState							m_pvpTarget;
		public List<ulong>							m_pvpBeatenBy = new List<ulong>();
	}
}
