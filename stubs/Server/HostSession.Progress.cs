// Stand-in game server: host handlers for progress and rewards: quests, achievements, attendance, coupons, event days and the like reward; the action points and pushes after a floor report.
using System;
using System.Collections.Generic;
using System.Globalization;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// What the event window's like row shows when the server sets no items for it (event 0,
		/// day 0): 2500 diamonds (KEventItem).
		/// </summary>
		public const int FacebookRewardDiamonds = 2500;

		/// <summary>
		/// Guild action points (to donate towards the guild dungeon) each monster killed in the
		/// dungeon earns: the guild window donates 1,000 to 10,000 at a time, and a hundred kills'
		/// worth opens the dungeon (MAX_GUILD_DONATE_POINT).
		/// </summary>
		public const int ActionPointsPerKill = 1000;

		/// <summary>
		/// Counts a floor report towards the action points, the quest and the achievements
		/// (kills, a cleared floor, the hero's level) and tells the client what moved
		/// (PROGRESS_QUEST, UPDATE_ACHIEVEMENT_DATA). The floor report's handler calls it.
		/// </summary>
		public void ProgressAfterFloor(MonsterKillInfo kills, bool floorCleared)
		{
			int killed = kills == null ? 0 : kills.m_monsterKill + kills.m_championMonsterKill + kills.m_epicMonsterKill + kills.m_bossMonsterKill;
			m_account.m_actionPoint += (long)killed * ActionPointsPerKill;
			if (m_account.AddQuestProgress(eQUEST_TYPE.KILL_MONSTER, killed))
			{
				PushQuestProgress();
			}
			PushAchievement(m_account.AddAchievementCount(eACHIEVEMENT_TYPE.KILL_MONSTER, killed));
			PushAchievement(m_account.AddAchievementCount(eACHIEVEMENT_TYPE.CLEAR_FLOOR, floorCleared ? 1 : 0));
			PushAchievement(m_account.AddAchievementCount(eACHIEVEMENT_TYPE.LEVEL_UP, 0));
		}

		public void PushQuestProgress()
		{
			int index = m_account.m_info.m_questIndex;
			int progress = m_account.m_info.m_questProgress;
			Push(HS_C_Protocol.HS2C_PROGRESS_QUEST, new PKT_HS2C_PROGRESS_QUEST(ref index, ref progress).Serialize);
		}

		public void PushAchievement(W2AchievementInfo info)
		{
			if (info != null)
			{
				Push(HS_C_Protocol.HS2C_UPDATE_ACHIEVEMENT_DATA, new PKT_HS2C_UPDATE_ACHIEVEMENT_DATA(ref info).Serialize);
			}
		}

		/// <summary>
		/// The achievement list the client lays over its table's steps (after GET_MY_INFO's
		/// pushes).
		/// </summary>
		private void PushAchievementInfos()
		{
			List<W2AchievementInfo> achievements = m_account.m_achievements;
			Push(HS_C_Protocol.HS2C_GET_ACHIEVEMENT_INFOS, new PKT_HS2C_GET_ACHIEVEMENT_INFOS(ref achievements).Serialize);
			Push(HS_C_Protocol.HS2C_GET_ACHIEVEMENT_INFOS_END, null);
		}

		/// <summary>
		/// Gives a reward item: diamonds and gold to the purse, a consumable onto its stack,
		/// anything else as a new item. Returns the item the client must be sent, or null.
		/// </summary>
		private W2Item GrantProgressReward(uint itemIndex, int count, List<W2Item> made)
		{
			switch (itemIndex)
			{
			case AccountState.DiamondIndex:
				m_account.m_info.m_cash += count;
				return null;
			case AccountState.GoldIndex:
				m_account.m_info.m_gold += count;
				return null;
			}
			ServerItemRow row = ServerTables.FindItem(itemIndex);
			if (row != null && row.m_type == eITEM_TYPE.CONSUMABLE)
			{
				return m_account.AddToStack(itemIndex, count, made);
			}
			return m_account.CreateItem(itemIndex, count, 1);
		}

		/// <summary>
		/// Mails items to the account (coupons, event days, the like reward).
		/// </summary>
		private void MailProgressReward(int titleIndex, List<W2SimpleItem> items)
		{
			W2MailInfo mail = new W2MailInfo();
			mail.m_titleIndex = titleIndex;
			for (int i = 0; i < items.Count; ++i)
			{
				W2SimpleItem item = new W2SimpleItem();
				item.m_itemIndex = items[i].m_itemIndex;
				item.m_itemCount = items[i].m_itemCount;
				item.m_itemType = items[i].m_itemType;
				item.m_itemClass = items[i].m_itemClass;
				mail.m_item.Add(item);
			}
			m_account.AddMail(mail);
		}

		/// <summary>
		/// Claims the current quest: 1 unless it is that quest and done. The reward (REWARD_QUEST_GET_ITEMS,
		/// the purse, a new item) is given and the next quest starts.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_REWARD_QUEST)]
		private void OnRewardQuest(ref PacketReader reader)
		{
			PKT_C2HS_REWARD_QUEST pkt = new PKT_C2HS_REWARD_QUEST(ref reader);
			PKT_HS2C_REWARD_QUEST.Result result = PKT_HS2C_REWARD_QUEST.Result.UNKNOWN_ERROR;
			string[] row = m_account.CurrentQuestRow();
			if (row != null && pkt.m_questIndex == m_account.m_info.m_questIndex && m_account.IsQuestComplete())
			{
				ServerTable quests = ServerTables.Get("QUEST");
				uint itemIndex = (uint)quests.GetInt(row, "m_rewardItemIndex");
				int count = quests.GetInt(row, "m_rewardItemCount");
				int gold = itemIndex == AccountState.GoldIndex ? count : 0;
				int diamond = itemIndex == AccountState.DiamondIndex ? count : 0;
				List<W2SimpleItem> shown = new List<W2SimpleItem>();
				List<W2Item> items = new List<W2Item>();
				W2Item item = GrantProgressReward(itemIndex, count, items);
				if (item != null)
				{
					items.Add(item);
					Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref items).Serialize);
					W2SimpleItem simple = new W2SimpleItem();
					simple.m_itemIndex = itemIndex;
					simple.m_itemCount = count;
					shown.Add(simple);
				}
				PushCurrentMoney();
				Push(HS_C_Protocol.HS2C_REWARD_QUEST_GET_ITEMS, new PKT_HS2C_REWARD_QUEST_GET_ITEMS(ref gold, ref diamond, ref shown).Serialize);
				m_account.NextQuest();
				result = PKT_HS2C_REWARD_QUEST.Result.SUCCESS;
			}
			byte value = (byte)result;
			int current = m_account.m_info.m_questIndex;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_REWARD_QUEST, new PKT_HS2C_REWARD_QUEST(ref value, ref current).Serialize);
		}

		/// <summary>
		/// Claims every reached, unclaimed step of one achievement type, or of all (-1): 1 when
		/// the type is unknown or nothing is to be claimed. The steps' rewards are given; the
		/// reply carries the diamonds.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE)]
		private void OnReceiveAchievementRecompense(ref PacketReader reader)
		{
			PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE pkt = new PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref reader);
			List<W2AchievementInfo> claimed = new List<W2AchievementInfo>();
			List<W2Item> items = new List<W2Item>();
			int diamonds = 0;
			if (pkt.m_achieveType == -1 || Enum.IsDefined(typeof(eACHIEVEMENT_TYPE), pkt.m_achieveType))
			{
				ServerTable table = ServerTables.Get("ACHIEVEMENT");
				List<W2AchievementInfo> infos = new List<W2AchievementInfo>(m_account.m_achievements);
				for (int i = 0; i < infos.Count; ++i)
				{
					W2AchievementInfo info = infos[i];
					if (pkt.m_achieveType != -1 && info.m_achievementType != pkt.m_achieveType)
					{
						continue;
					}
					List<string[]> steps = m_account.ClaimableAchievementSteps(info);
					for (int s = 0; s < steps.Count; ++s)
					{
						uint itemIndex = (uint)table.GetInt(steps[s], "m_rewardItemIndex");
						int count = table.GetInt(steps[s], "m_rewardItemCount");
						diamonds += itemIndex == AccountState.DiamondIndex ? count : 0;
						W2Item item = GrantProgressReward(itemIndex, count, items);
						if (item != null && !items.Contains(item))
						{
							items.Add(item);
						}
						info.m_receivedCount = long.Parse(table.Get(steps[s], "m_tagetCount"), CultureInfo.InvariantCulture);
					}
					if (steps.Count > 0)
					{
						claimed.Add(info);
					}
				}
			}
			if (items.Count > 0)
			{
				Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref items).Serialize);
			}
			if (claimed.Count > 0)
			{
				PushCurrentMoney();
			}
			for (int i = 0; i < claimed.Count; ++i)
			{
				PushAchievement(claimed[i]);
			}
			byte value = (byte)(claimed.Count > 0 ? PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE.Result.SUCCESS : PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE.Result.UNKNOWN_ERROR);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE, new PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref value, ref diamonds).Serialize);
		}

		/// <summary>
		/// Takes the attendance day's reward (EVENTATTENDANCE row m_attendRewardIndex): 1 when no
		/// day is waiting.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_REWARD_ATTEND_EVENT)]
		private void OnRewardAttendEvent(ref PacketReader reader)
		{
			PKT_C2HS_REWARD_ATTEND_EVENT pkt = new PKT_C2HS_REWARD_ATTEND_EVENT(ref reader);
			int day = m_account.m_info.m_attendRewardIndex;
			ServerTable table = ServerTables.Get("EVENTATTENDANCE");
			string[] row = day >= 1 ? table.FindRow(day) : null;
			byte value = (byte)PKT_HS2C_REWARD_ATTEND_EVENT.Result.UNKNOWN_ERROR;
			if (row != null)
			{
				List<W2Item> items = new List<W2Item>();
				W2Item item = GrantProgressReward((uint)table.GetInt(row, "m_itemIndex"), table.GetInt(row, "m_itemCount"), items);
				if (item != null)
				{
					items.Add(item);
					Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref items).Serialize);
				}
				PushCurrentMoney();
				m_account.m_info.m_attendRewardIndex = 0;
				value = (byte)PKT_HS2C_REWARD_ATTEND_EVENT.Result.SUCCESS;
			}
			Reply(pkt.m_tranTaskId, HS_C_Protocol.HS2C_REWARD_ATTEND_EVENT, new PKT_HS2C_REWARD_ATTEND_EVENT(ref value, ref day).Serialize);
		}

		/// <summary>
		/// A coupon code: 1 when unknown, PLYAER_USED_SAME_CUPON when this account used it,
		/// USED_CUPON when a single-use code is spent; otherwise its items are mailed.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_USE_CUPON)]
		private void OnUseCupon(ref PacketReader reader)
		{
			PKT_C2HS_USE_CUPON pkt = new PKT_C2HS_USE_CUPON(ref reader);
			string code = pkt.m_cuponString != null ? pkt.m_cuponString.Trim() : "";
			Coupon coupon;
			PKT_HS2C_USE_CUPON.Result result;
			if (!m_server.State.m_coupons.TryGetValue(code, out coupon))
			{
				result = PKT_HS2C_USE_CUPON.Result.UNKNOWN_ERROR;
			}
			else if (m_account.m_usedCoupons.Contains(code))
			{
				result = PKT_HS2C_USE_CUPON.Result.PLYAER_USED_SAME_CUPON;
			}
			else if (coupon.m_spent)
			{
				result = PKT_HS2C_USE_CUPON.Result.USED_CUPON;
			}
			else
			{
				m_account.m_usedCoupons.Add(code);
				coupon.m_spent = coupon.m_singleUse;
				MailProgressReward(0, coupon.m_items);
				result = PKT_HS2C_USE_CUPON.Result.SUCCESS;
			}
			byte value = (byte)result;
			Reply(pkt.m_tranTaskId, HS_C_Protocol.HS2C_USE_CUPON, new PKT_HS2C_USE_CUPON(ref value).Serialize);
		}

		/// <summary>
		/// One day of a running event: END_EVENT when it is not running, DAY_INDEX_ERROR unless
		/// it is the day after the last one taken (day 1 first), DUPULICATE_RECV_ERROR when a day
		/// was already taken today. The day's items are mailed.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GET_REWARD_EVENT_ITEM)]
		private void OnGetRewardEventItem(ref PacketReader reader)
		{
			PKT_C2HS_GET_REWARD_EVENT_ITEM pkt = new PKT_C2HS_GET_REWARD_EVENT_ITEM(ref reader);
			ServerState state = m_server.State;
			DateTime now = state.Now;
			EventInfo info = state.m_events.Find(delegate (EventInfo e) { return e.m_eventId == pkt.m_eventId; });
			W2EventRecompenseInfo taken = m_account.m_eventRecompenses.Find(delegate (W2EventRecompenseInfo r) { return r.m_eventId == pkt.m_eventId; });
			List<W2SimpleItem> items = new List<W2SimpleItem>();
			state.m_eventItems.ForEach(delegate (W2EventItem item) { if (item.m_eventId == pkt.m_eventId && item.m_dayIndex == pkt.m_dayIndex) items.Add(item.m_item); });
			PKT_HS2C_GET_REWARD_EVENT_ITEM.Result result;
			if (info == null || now < DateTime.Parse(info.m_beginTime, CultureInfo.InvariantCulture) || now >= DateTime.Parse(info.m_endTime, CultureInfo.InvariantCulture))
			{
				result = PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.END_EVENT;
			}
			else if (pkt.m_dayIndex != (taken == null ? 1 : taken.m_dayIndex + 1) || items.Count == 0)
			{
				result = PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.DAY_INDEX_ERROR;
			}
			else if (taken != null && DateTime.Parse(taken.m_recvTime, CultureInfo.InvariantCulture).Date == now.Date)
			{
				result = PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.DUPULICATE_RECV_ERROR;
			}
			else
			{
				if (taken == null)
				{
					taken = new W2EventRecompenseInfo();
					taken.m_eventId = pkt.m_eventId;
					m_account.m_eventRecompenses.Add(taken);
				}
				taken.m_dayIndex = pkt.m_dayIndex;
				taken.m_recvTime = ServerState.FormatTime(now);
				MailProgressReward(info.m_eventTitleIndex, items);
				// The client keeps the day taken on the event's record, which it has only once
				// one is sent.
				List<W2EventRecompenseInfo> record = new List<W2EventRecompenseInfo>();
				record.Add(taken);
				Push(HS_C_Protocol.HS2C_GET_EVENT_RECOMPENSE, new PKT_HS2C_GET_EVENT_RECOMPENSE(ref record).Serialize);
				result = PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.SUCCESS;
			}
			byte value = (byte)result;
			ulong eventId = pkt.m_eventId;
			int dayIndex = pkt.m_dayIndex;
			Reply(pkt.m_tranTaskId, HS_C_Protocol.HS2C_GET_REWARD_EVENT_ITEM, new PKT_HS2C_GET_REWARD_EVENT_ITEM(ref value, ref eventId, ref dayIndex).Serialize);
		}

		/// <summary>
		/// The like reward, once per account (m_faceBookEventStatus, which hides the row at the next
		/// login): the items set for event 0 day 0 (the window's like
		/// row), or the diamonds that row shows when none are set, by mail.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_REWARD_FACEBOOK_EVENT)]
		private void OnRewardFacebookEvent(ref PacketReader reader)
		{
			PKT_C2HS_REWARD_FACEBOOK_EVENT pkt = new PKT_C2HS_REWARD_FACEBOOK_EVENT(ref reader);
			byte value = (byte)PKT_HS2C_REWARD_FACEBOOK_EVENT.Result.UNKNOWN_ERROR;
			if (m_account.m_info.m_commonAccountContents.m_faceBookEventStatus == 0)
			{
				List<W2SimpleItem> items = new List<W2SimpleItem>();
				m_server.State.m_eventItems.ForEach(delegate (W2EventItem item) { if (item.m_eventId == 0 && item.m_dayIndex == 0) items.Add(item.m_item); });
				if (items.Count == 0)
				{
					W2SimpleItem diamonds = new W2SimpleItem();
					diamonds.m_itemIndex = AccountState.DiamondIndex;
					diamonds.m_itemType = (ushort)eITEM_TYPE.CONSUMABLE;
					diamonds.m_itemCount = FacebookRewardDiamonds;
					items.Add(diamonds);
				}
				MailProgressReward(0, items);
				m_account.m_info.m_commonAccountContents.m_faceBookEventStatus = 1;
				value = (byte)PKT_HS2C_REWARD_FACEBOOK_EVENT.Result.SUCCESS;
			}
			Reply(pkt.m_tranTaskId, HS_C_Protocol.HS2C_REWARD_FACEBOOK_EVENT, new PKT_HS2C_REWARD_FACEBOOK_EVENT(ref value).Serialize);
		}
	}
}
