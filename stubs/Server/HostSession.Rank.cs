// Stand-in game server: host handler for the rankings (the floor and level rankings, and the tower and PvP rank lists): every account with a hero, ordered by the rank type's points; the seasons' end and their rewards.
using System;
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// Ranks one RANKING_LIST message holds, from the rank asked for.
		/// </summary>
		public const int RankPageSize = 50;

		/// <summary>
		/// One page of the ranking from beginRank (head 0), then the reply with the player's own
		/// place. UNKNOWN_ERROR for an unknown rank type.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GET_RANKING)]
		private void OnGetRanking(ref PacketReader reader)
		{
			PKT_C2HS_GET_RANKING pkt = new PKT_C2HS_GET_RANKING(ref reader);
			int rankType = pkt.m_rankType;
			byte result = (byte)PKT_HS2C_GET_RANKING.Result.UNKNOWN_ERROR;
			W2RankingInfo mine = new W2RankingInfo();
			mine.m_nickName = m_account.m_info.m_name;
			if (rankType >= 0 && rankType < (int)eRANK_TYPE.MAX)
			{
				List<W2RankingInfo> all = m_server.State.Ranking((eRANK_TYPE)rankType, m_account, mine);
				List<W2RankingInfo> page = new List<W2RankingInfo>();
				int begin = System.Math.Max(1, pkt.m_beginRank);
				for (int i = begin - 1; i < all.Count && page.Count < RankPageSize; ++i)
				{
					page.Add(all[i]);
				}
				Push(HS_C_Protocol.HS2C_RANKING_LIST, new PKT_HS2C_RANKING_LIST(ref rankType, ref page).Serialize);
				result = (byte)PKT_HS2C_GET_RANKING.Result.SUCCESS;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GET_RANKING, new PKT_HS2C_GET_RANKING(ref result, ref rankType, ref mine).Serialize);
		}
	}

	public partial class ServerState
	{
		/// <summary>
		/// A rank type's points: the top floor (dungeon), the hero level (level), this season's
		/// tower or PvP points, or the last season's (the _BEFORE types).
		/// </summary>
		public static int RankPoint(AccountState account, eRANK_TYPE type)
		{
			switch (type)
			{
			case eRANK_TYPE.RANK_DUNGEON:			return account.m_hero.m_worldInfo.m_topFloor;
			case eRANK_TYPE.RANK_LEVEL:				return account.m_hero.m_heroLevel;
			case eRANK_TYPE.RANK_TOWER:				return (int)account.m_towerCurrSeason.m_point;
			case eRANK_TYPE.RANK_TOWER_BEFORE:		return account.m_towerPrevPoint;
			case eRANK_TYPE.RANK_CHALLENGE:			return (int)account.m_pvpCurrSeason.m_point;
			case eRANK_TYPE.RANK_CHALLENGE_BEFORE:	return account.m_pvpPrevPoint;
			}
			return 0;
		}

		/// <summary>
		/// Every account with a hero (for the tower and PvP seasons, with points; me in this
		/// season's even without), most points first (then higher level, then older account);
		/// mine gets the place and points of me (place 0: not ranked).
		/// </summary>
		public List<W2RankingInfo> Ranking(eRANK_TYPE type, AccountState me, W2RankingInfo mine)
		{
			List<AccountState> accounts = new List<AccountState>();
			bool seasonal = type != eRANK_TYPE.RANK_DUNGEON && type != eRANK_TYPE.RANK_LEVEL;
			bool lastSeason = type == eRANK_TYPE.RANK_TOWER_BEFORE || type == eRANK_TYPE.RANK_CHALLENGE_BEFORE;
			foreach (AccountState account in Accounts)
			{
				if (account.m_hero != null && (!seasonal || RankPoint(account, type) > 0 || account == me && !lastSeason))
				{
					accounts.Add(account);
				}
			}
			accounts.Sort(delegate (AccountState a, AccountState b)
			{
				int order = RankPoint(b, type).CompareTo(RankPoint(a, type));
				if (order == 0)
				{
					order = b.m_hero.m_heroLevel.CompareTo(a.m_hero.m_heroLevel);
				}
				return order != 0 ? order : a.m_accountId.CompareTo(b.m_accountId);
			});
			List<W2RankingInfo> list = new List<W2RankingInfo>();
			for (int i = 0; i < accounts.Count; ++i)
			{
				W2RankingInfo info = new W2RankingInfo();
				info.m_rank = i + 1;
				info.m_nickName = accounts[i].m_info.m_name;
				info.m_heroLevel = accounts[i].m_hero.m_heroLevel;
				info.m_point = RankPoint(accounts[i], type);
				list.Add(info);
				if (accounts[i] == me)
				{
					mine.m_rank = info.m_rank;
					mine.m_heroLevel = info.m_heroLevel;
					mine.m_point = info.m_point;
				}
			}
			return list;
		}
	}

	public partial class HostSession
	{
		/// <summary>
		/// The season reward of the account's last-season place (prevType) from a reward table
		/// (beginRank..endRank, 0 open-ended; four item columns, diamonds and gold to the purse):
		/// false when it has no place, no row covers it, it was taken, or the warehouse has no
		/// room. Pushes the money and the items, and marks prev taken.
		/// </summary>
		private bool GiveSeasonReward(eRANK_TYPE prevType, string tableName, W2SeasonContentsPrevSeasonInfo prev, ref int gold, ref int diamond, List<W2SimpleItem> items)
		{
			W2RankingInfo mine = new W2RankingInfo();
			m_server.State.Ranking(prevType, m_account, mine);
			ServerTable table = ServerTables.Get(tableName);
			string[] row = null;
			for (int i = 0; mine.m_rank > 0 && i < table.m_rows.Count; ++i)
			{
				int begin = table.GetInt(table.m_rows[i], "m_beginRank");
				int end = table.GetInt(table.m_rows[i], "m_endRank");
				if (begin <= mine.m_rank && (end == 0 || mine.m_rank <= end))
				{
					row = table.m_rows[i];
					break;
				}
			}
			if (row == null || prev.m_rewardFlag == 1)
			{
				return false;
			}
			int slots = 0;
			for (int n = 1; n <= 4; ++n)
			{
				uint index = (uint)table.GetInt(row, "m_itemIndex" + n);
				if (table.GetInt(row, "m_itemCount" + n) > 0 && index != AccountState.DiamondIndex && index != AccountState.GoldIndex && (!IsStackedItem(index) || m_account.FindStack(index) == null))
				{
					++slots;
				}
			}
			if (m_account.WarehouseItemCount() + slots > m_account.m_info.m_storageCount)
			{
				return false;
			}

			List<W2Item> made = new List<W2Item>();
			for (int n = 1; n <= 4; ++n)
			{
				uint index = (uint)table.GetInt(row, "m_itemIndex" + n);
				int count = table.GetInt(row, "m_itemCount" + n);
				if (count <= 0)
				{
					continue;
				}
				if (index == AccountState.DiamondIndex)
				{
					diamond += count;
					m_account.m_info.m_cash += count;
					continue;
				}
				if (index == AccountState.GoldIndex)
				{
					gold += count;
					m_account.m_info.m_gold += count;
					continue;
				}
				W2Item item = IsStackedItem(index) ? m_account.AddToStack(index, count, made) : m_account.CreateItem(index, count, 1);
				if (item != null)
				{
					made.Add(item);
					W2SimpleItem got = new W2SimpleItem();
					got.m_itemId = item.m_itemBase.m_itemId;
					got.m_itemIndex = index;
					got.m_itemCount = count;
					got.m_itemType = item.m_itemBase.m_itemType;
					got.m_itemClass = item.m_itemBase.m_itemClass;
					got.m_isIdentifyed = 1;
					items.Add(got);
				}
			}
			prev.m_rewardFlag = 1;
			PushCurrentMoney();
			if (made.Count > 0)
			{
				Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref made).Serialize);
			}
			return true;
		}
	}

	public partial class ServerState
	{
		/// <summary>
		/// How long a tower and PvP season lasts (ServerData.txt "season"); zero: seasons never
		/// end.
		/// </summary>
		public TimeSpan									m_seasonLength;

		/// <summary>
		/// When the running season ends; set from the length at the first check.
		/// </summary>
		public DateTime									m_seasonEnd;

		/// <summary>
		/// Ends every season whose time is up (the tick calls this): each account's season points
		/// become last season's, this season's start again from 0, and last season's reward can
		/// be claimed once by an account that has last season's points (flag 1: nothing to claim).
		/// </summary>
		public void CloseSeasons()
		{
			if (m_seasonLength <= TimeSpan.Zero)
			{
				return;
			}
			if (m_seasonEnd == default(DateTime))
			{
				m_seasonEnd = Now + m_seasonLength;
			}
			for (; Now >= m_seasonEnd; m_seasonEnd += m_seasonLength)
			{
				foreach (AccountState account in Accounts)
				{
					account.m_towerPrevPoint = (int)account.m_towerCurrSeason.m_point;
					account.m_towerCurrSeason.m_point = 0;
					account.m_towerPrevSeason.m_rewardFlag = account.m_towerPrevPoint > 0 ? 0 : 1;
					account.m_pvpPrevPoint = (int)account.m_pvpCurrSeason.m_point;
					account.m_pvpCurrSeason.m_point = 0;
					account.m_pvpPrevSeason.m_rewardFlag = account.m_pvpPrevPoint > 0 ? 0 : 1;
				}
			}
		}
	}

	public partial class AccountState
	{
		/// <summary>
		/// Last season's tower and PvP points (the _BEFORE rankings).
		/// </summary>
		public int									m_towerPrevPoint;
		public int									m_pvpPrevPoint;

		/// <summary>
		/// The PvP seasons (HS2C_ENTER_PVP_WAITING_ROOM, PVP_PREV_SEASON_REWARD_INFO); a new
		/// account has no last-season reward to claim (flag 1).
		/// </summary>
		public W2SeasonContentsPrevSeasonInfo		m_pvpPrevSeason = new W2SeasonContentsPrevSeasonInfo { m_rewardFlag = 1 };
		public W2SeasonContentsCurrSeasonInfo		m_pvpCurrSeason = new W2SeasonContentsCurrSeasonInfo();
	}
}
