// Stand-in game server: host handlers for the challenge tower: entering with a ticket, the points and experience reported while climbing and on leaving, the last season's reward.
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// Takes a ticket: the climb starts from this season's points. ERROR_TICKET_COUNT
		/// without a ticket.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_ENTER_TOWER)]
		private void OnEnterTower(ref PacketReader reader)
		{
			PKT_C2HS_ENTER_TOWER pkt = new PKT_C2HS_ENTER_TOWER(ref reader);
			W2SeasonContentsCurrSeasonInfo season = m_account.m_towerCurrSeason;
			byte result = (byte)PKT_HS2C_ENTER_TOWER.Result.ERROR_TICKET_COUNT;
			if (season.m_ticketCount > 0)
			{
				--season.m_ticketCount;
				m_account.m_inTower = true;
				result = (byte)PKT_HS2C_ENTER_TOWER.Result.SUCCESS;
			}
			long start = season.m_point;
			int tickets = season.m_ticketCount;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_ENTER_TOWER, new PKT_HS2C_ENTER_TOWER(ref result, ref start, ref tickets).Serialize);
		}

		/// <summary>
		/// Points and experience won since the last report (no task; answered with the totals).
		/// UNKNOWN_ERROR outside the tower or for negative numbers.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_TOWER_BATTLE_INFO)]
		private void OnTowerBattleInfo(ref PacketReader reader)
		{
			PKT_C2HS_TOWER_BATTLE_INFO pkt = new PKT_C2HS_TOWER_BATTLE_INFO(ref reader);
			byte result = (byte)(AddTowerGains(pkt.m_point, pkt.m_getExp) ? PKT_HS2C_TOWER_BATTLE_INFO.Result.SUCCESS : PKT_HS2C_TOWER_BATTLE_INFO.Result.UNKNOWN_ERROR);
			long point = m_account.m_towerCurrSeason.m_point;
			long exp = m_account.m_hero.m_exp;
			Push(HS_C_Protocol.HS2C_TOWER_BATTLE_INFO, new PKT_HS2C_TOWER_BATTLE_INFO(ref result, ref point, ref exp).Serialize);
		}

		/// <summary>
		/// The last gains, then out of the tower.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_LEAVE_TOWER)]
		private void OnLeaveTower(ref PacketReader reader)
		{
			PKT_C2HS_LEAVE_TOWER pkt = new PKT_C2HS_LEAVE_TOWER(ref reader);
			byte result = (byte)PKT_HS2C_LEAVE_TOWER.Result.UNKNOWN_ERROR;
			if (pkt.m_point <= int.MaxValue && AddTowerGains((int)pkt.m_point, pkt.m_getExp))
			{
				m_account.m_inTower = false;
				result = (byte)PKT_HS2C_LEAVE_TOWER.Result.SUCCESS;
			}
			long point = m_account.m_towerCurrSeason.m_point;
			long exp = m_account.m_hero.m_exp;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_LEAVE_TOWER, new PKT_HS2C_LEAVE_TOWER(ref result, ref point, ref exp).Serialize);
		}

		private bool AddTowerGains(int point, int exp)
		{
			if (!m_account.m_inTower || point < 0 || exp < 0)
			{
				return false;
			}
			m_account.m_towerCurrSeason.m_point += point;
			if (m_account.AddHeroExp(exp))
			{
				long total = m_account.m_hero.m_exp;
				int level = m_account.m_hero.m_heroLevel;
				HeroStatus status = m_account.m_hero.m_statusInfo;
				Push(HS_C_Protocol.HS2C_UPDATE_HERO_INFO, new PKT_HS2C_UPDATE_HERO_INFO(ref total, ref level, ref status).Serialize);
			}
			return true;
		}

		/// <summary>
		/// The reward of the last tower season's place (CHALLENGETOWERREWARD), once.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_REWARD_PREV_SEASON_TOWER)]
		private void OnRewardPrevSeasonTower(ref PacketReader reader)
		{
			PKT_C2HS_REWARD_PREV_SEASON_TOWER pkt = new PKT_C2HS_REWARD_PREV_SEASON_TOWER(ref reader);
			int gold = 0;
			int diamond = 0;
			List<W2SimpleItem> items = new List<W2SimpleItem>();
			byte result = (byte)(GiveSeasonReward(eRANK_TYPE.RANK_TOWER_BEFORE, "CHALLENGETOWERREWARD", m_account.m_towerPrevSeason, ref gold, ref diamond, items)
				? PKT_HS2C_REWARD_PREV_SEASON_TOWER.Result.SUCCESS : PKT_HS2C_REWARD_PREV_SEASON_TOWER.Result.UNKNOWN_ERROR);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_REWARD_PREV_SEASON_TOWER, new PKT_HS2C_REWARD_PREV_SEASON_TOWER(ref result, ref gold, ref diamond, ref items).Serialize);
		}
	}

	public partial class AccountState
	{
		/// <summary>
		/// Between ENTER_TOWER and LEAVE_TOWER.
		/// </summary>
		public bool									m_inTower;
	}
}
