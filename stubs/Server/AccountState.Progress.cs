// Stand-in game server: an account's progress rules: the current quest and its progress (QUEST), achievement counts and claimed steps (ACHIEVEMENT), the attendance day (EVENTATTENDANCE) and the day's tickets, used coupons.
using System;
using System.Collections.Generic;
using TypeDefine;

namespace Server
{
	public partial class AccountState
	{
		/// <summary>
		/// The attendance day (1..DEFINE.ACCUM_REWARD_MAX_DAY) the account reached, and the date
		/// of its last counted login.
		/// </summary>
		public int									m_attendDay;
		public DateTime								m_lastAttendDate = DateTime.MinValue;

		/// <summary>
		/// The coupon codes this account has used.
		/// </summary>
		public HashSet<string>						m_usedCoupons = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// The QUEST row of the current quest (m_info.m_questIndex), or null when there is none.
		/// </summary>
		public string[] CurrentQuestRow()
		{
			ServerTable quests = ServerTables.Get("QUEST");
			return quests != null && m_info.m_questIndex != 0 ? quests.FindRow(m_info.m_questIndex) : null;
		}

		/// <summary>
		/// Counts count more towards the current quest when it is of that type, up to its target.
		/// True if the progress moved.
		/// </summary>
		public bool AddQuestProgress(eQUEST_TYPE type, int count)
		{
			string[] row = CurrentQuestRow();
			if (row == null || count <= 0)
			{
				return false;
			}
			ServerTable quests = ServerTables.Get("QUEST");
			if (quests.Get(row, "m_type") != type.ToString())
			{
				return false;
			}
			int target = quests.GetInt(row, "m_tagetCount");
			int progress = Math.Min(target, m_info.m_questProgress + count);
			if (progress == m_info.m_questProgress)
			{
				return false;
			}
			m_info.m_questProgress = progress;
			return true;
		}

		/// <summary>
		/// The current quest is done: its count reached and the hero at its floor and level.
		/// </summary>
		public bool IsQuestComplete()
		{
			string[] row = CurrentQuestRow();
			if (row == null || m_hero == null)
			{
				return false;
			}
			ServerTable quests = ServerTables.Get("QUEST");
			return m_info.m_questProgress >= quests.GetInt(row, "m_tagetCount")
				&& m_hero.m_worldInfo.m_topFloor >= quests.GetInt(row, "m_conditionFloor")
				&& m_hero.m_heroLevel >= quests.GetInt(row, "m_conditionLevel");
		}

		/// <summary>
		/// Moves to the quest after the current one in table order (0 after the last), with no
		/// progress; a review quest ("rate the game") has nothing to count and starts done.
		/// </summary>
		public void NextQuest()
		{
			ServerTable quests = ServerTables.Get("QUEST");
			int next = 0;
			for (int i = 0; i + 1 < quests.m_rows.Count; ++i)
			{
				if (quests.GetInt(quests.m_rows[i], "m_index") == m_info.m_questIndex)
				{
					next = quests.GetInt(quests.m_rows[i + 1], "m_index");
					break;
				}
			}
			m_info.m_questIndex = next;
			m_info.m_questProgress = 0;
			string[] row = CurrentQuestRow();
			if (row != null && quests.Get(row, "m_type") == eQUEST_TYPE.REVIEW.ToString())
			{
				m_info.m_questProgress = quests.GetInt(row, "m_tagetCount");
			}
		}

		/// <summary>
		/// The account's entry for an achievement type, made (with no count) on first use.
		/// </summary>
		public W2AchievementInfo Achievement(eACHIEVEMENT_TYPE type)
		{
			W2AchievementInfo info = m_achievements.Find(delegate (W2AchievementInfo a) { return a.m_achievementType == (int)type; });
			if (info == null)
			{
				info = new W2AchievementInfo();
				info.m_achievementType = (int)type;
				m_achievements.Add(info);
			}
			return info;
		}

		/// <summary>
		/// Raises an achievement's count: by count for kills and floors, to the hero's level for
		/// LEVEL_UP. Returns the entry when it changed, else null.
		/// </summary>
		public W2AchievementInfo AddAchievementCount(eACHIEVEMENT_TYPE type, long count)
		{
			W2AchievementInfo info = Achievement(type);
			long value = type == eACHIEVEMENT_TYPE.LEVEL_UP ? (m_hero != null ? m_hero.m_heroLevel : 0) : info.m_currentCount + Math.Max(0, count);
			if (value <= info.m_currentCount)
			{
				return null;
			}
			info.m_currentCount = value;
			return info;
		}

		/// <summary>
		/// The ACHIEVEMENT rows of a type whose target the count reached and that are not yet
		/// claimed (target above m_receivedCount), in table order.
		/// </summary>
		public List<string[]> ClaimableAchievementSteps(W2AchievementInfo info)
		{
			List<string[]> steps = new List<string[]>();
			ServerTable table = ServerTables.Get("ACHIEVEMENT");
			string type = ((eACHIEVEMENT_TYPE)info.m_achievementType).ToString();
			for (int i = 0; i < table.m_rows.Count; ++i)
			{
				string[] row = table.m_rows[i];
				long target = long.Parse(table.Get(row, "m_tagetCount"));
				if (table.Get(row, "m_type") == type && target > info.m_receivedCount && target <= info.m_currentCount)
				{
					steps.Add(row);
				}
			}
			return steps;
		}

		/// <summary>
		/// What a day's first login tops the tickets up to: the challenge tower's (its window
		/// shows "n / 5"), PvP's, and the ad tickets (the ad shop row's five a day).
		/// </summary>
		public const int							DailyTickets = 5;

		/// <summary>
		/// A login on a new day (a new account's first login too) moves attendance one day on
		/// (after the last day it starts again at 1), makes that day's reward claimable
		/// (m_attendRewardIndex) and tops the tower, PvP and ad tickets up to DailyTickets.
		/// </summary>
		public void CheckAttendance(DateTime now)
		{
			if (m_lastAttendDate.Date == now.Date)
			{
				return;
			}
			m_towerCurrSeason.m_ticketCount = Math.Max(m_towerCurrSeason.m_ticketCount, DailyTickets);
			m_pvpCurrSeason.m_ticketCount = Math.Max(m_pvpCurrSeason.m_ticketCount, DailyTickets);
			m_info.m_ADTicket = Math.Max(m_info.m_ADTicket, DailyTickets);
			m_lastAttendDate = now.Date;
			m_attendDay = m_attendDay >= DEFINE.ACCUM_REWARD_MAX_DAY ? 1 : m_attendDay + 1;
			m_info.m_attendRewardIndex = m_attendDay;
		}
	}
}
