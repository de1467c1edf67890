// Stand-in game server: host handlers for the four requests after GET_MY_INFO on the way to the lobby (package status, event list, challenge tower info, item info).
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
		/// The account's growth packages (head 0), then the reply.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GET_PACKAGE_STATUS_INFO)]
		private void OnGetPackageStatusInfo(ref PacketReader reader)
		{
			PKT_C2HS_GET_PACKAGE_STATUS_INFO pkt = new PKT_C2HS_GET_PACKAGE_STATUS_INFO(ref reader);
			List<W2PackageInfo> packages = m_account.m_packages;
			Push(HS_C_Protocol.HS2C_PACKAGE_STATUS_INFO, new PKT_HS2C_PACKAGE_STATUS_INFO(ref packages).Serialize);
			PushCostumes();
			byte result = 0;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GET_PACKAGE_STATUS_INFO, new PKT_HS2C_GET_PACKAGE_STATUS_INFO(ref result).Serialize);
		}

		/// <summary>
		/// The events running now, their reward items and what this account has taken from them
		/// (head 0), then GET_EVENT_END, which ends the task.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GET_EVENT_LIST)]
		private void OnGetEventList(ref PacketReader reader)
		{
			PKT_C2HS_GET_EVENT_LIST pkt = new PKT_C2HS_GET_EVENT_LIST(ref reader);
			ServerState state = m_server.State;
			DateTime now = state.Now;

			List<EventInfo> events = new List<EventInfo>();
			HashSet<ulong> running = new HashSet<ulong>();
			for (int i = 0; i < state.m_events.Count; ++i)
			{
				EventInfo info = state.m_events[i];
				if (DateTime.Parse(info.m_beginTime, CultureInfo.InvariantCulture) <= now && now < DateTime.Parse(info.m_endTime, CultureInfo.InvariantCulture))
				{
					events.Add(info);
					running.Add(info.m_eventId);
				}
			}
			List<W2EventItem> items = state.m_eventItems.FindAll(delegate (W2EventItem item) { return running.Contains(item.m_eventId); });
			List<W2EventRecompenseInfo> taken = m_account.m_eventRecompenses.FindAll(delegate (W2EventRecompenseInfo recompense) { return running.Contains(recompense.m_eventId); });

			Push(HS_C_Protocol.HS2C_GET_EVENT_LIST, new PKT_HS2C_GET_EVENT_LIST(ref events).Serialize);
			Push(HS_C_Protocol.HS2C_GET_EVENT_ITEMS, new PKT_HS2C_GET_EVENT_ITEMS(ref items).Serialize);
			Push(HS_C_Protocol.HS2C_GET_EVENT_RECOMPENSE, new PKT_HS2C_GET_EVENT_RECOMPENSE(ref taken).Serialize);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GET_EVENT_END, new PKT_HS2C_GET_EVENT_END().Serialize);
		}

		/// <summary>
		/// The account's previous and current tower season.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GET_MY_CHALLENGE_TOWER_INFO)]
		private void OnGetMyChallengeTowerInfo(ref PacketReader reader)
		{
			PKT_C2HS_GET_MY_CHALLENGE_TOWER_INFO pkt = new PKT_C2HS_GET_MY_CHALLENGE_TOWER_INFO(ref reader);
			byte result = (byte)PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO.Result.SUCCESS;
			W2SeasonContentsPrevSeasonInfo prev = m_account.m_towerPrevSeason;
			W2SeasonContentsCurrSeasonInfo curr = m_account.m_towerCurrSeason;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GET_MY_CHALLENGE_TOWER_INFO, new PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO(ref result, ref prev, ref curr).Serialize);
		}

		/// <summary>
		/// The last request before the lobby: success once the hero exists (GET_MY_INFO has sent
		/// the items).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GET_MY_ITEM_INFO)]
		private void OnGetMyItemInfo(ref PacketReader reader)
		{
			PKT_C2HS_GET_MY_ITEM_INFO pkt = new PKT_C2HS_GET_MY_ITEM_INFO(ref reader);
			byte result = (byte)(m_account.m_hero != null ? PKT_HS2C_GET_MY_ITEM_INFO.Result.SUCCESS : PKT_HS2C_GET_MY_ITEM_INFO.Result.UNKNOWN_ERROR);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GET_MY_ITEM_INFO, new PKT_HS2C_GET_MY_ITEM_INFO(ref result).Serialize);
		}
	}
}
