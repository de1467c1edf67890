// Stand-in game server: host handler for GET_MY_INFO: every head-0 push of the account's state (account, hero, mercenaries, achievements, items, runes, buffs, item book, rune finders), then the head-1 reply.
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// Items per HS2C_GET_MY_ITEMS message, so that a frame stays under 64 KB; the client
		/// adds each message's items to what it has.
		/// </summary>
		private const int ItemsPerMessage = 200;

		[HostHandler(HS_C_Protocol.C2HS_GET_MY_INFO)]
		private void OnGetMyInfo(ref PacketReader reader)
		{
			PKT_C2HS_GET_MY_INFO pkt = new PKT_C2HS_GET_MY_INFO(ref reader);
			byte result = (byte)PKT_HS2C_GET_MY_INFO.Result.SUCCESS;
			if (m_account.m_hero == null)
			{
				result = (byte)PKT_HS2C_GET_MY_INFO.Result.UNKNOWN_ERROR;
			}
			else
			{
				m_account.CheckAttendance(m_server.State.Now);
				PushMyInfo();
				PushAchievementInfos();
				PushSocialInfo();
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GET_MY_INFO, new PKT_HS2C_GET_MY_INFO(ref result).Serialize);
		}

		/// <summary>
		/// The 1001..1012 pushes of GET_MY_INFO, from the account's state.
		/// </summary>
		private void PushMyInfo()
		{
			AccountState account = m_account;
			ServerState state = m_server.State;

			AccountInfo info = account.m_info;
			Push(HS_C_Protocol.HS2C_GET_MY_ACCOUNT_INFO, new PKT_HS2C_GET_MY_ACCOUNT_INFO(ref info).Serialize);
			HeroInfo hero = account.m_hero;
			Push(HS_C_Protocol.HS2C_GET_MY_HERO_INFO, new PKT_HS2C_GET_MY_HERO_INFO(ref hero).Serialize);
			List<W2MercenaryInfo> mercenaries = account.m_mercenaries;
			Push(HS_C_Protocol.HS2C_GET_MERCENARY_LIST, new PKT_HS2C_GET_MERCENARY_LIST(ref mercenaries).Serialize);
			List<W2AchievementInfo> achievements = account.m_achievements;
			Push(HS_C_Protocol.HS2C_GET_MY_ACHIEVEMENT_INFO, new PKT_HS2C_GET_MY_ACHIEVEMENT_INFO(ref achievements).Serialize);

			List<W2Item> items = new List<W2Item>(account.m_items.Values);
			for (int start = 0; start == 0 || start < items.Count; start += ItemsPerMessage)
			{
				List<W2Item> part = items.GetRange(start, System.Math.Min(ItemsPerMessage, items.Count - start));
				Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref part).Serialize);
			}

			List<W2RuneElementInfo> runes = account.m_runeElements;
			Push(HS_C_Protocol.HS2C_GET_ITEM_RUNES, new PKT_HS2C_GET_ITEM_RUNES(ref runes).Serialize);
			List<W2BuffInfo> globalBuffs = state.m_globalBuffs;
			Push(HS_C_Protocol.HS2C_GET_GLOBAL_BUFF_LIST, new PKT_HS2C_GET_GLOBAL_BUFF_LIST(ref globalBuffs).Serialize);
			Push(HS_C_Protocol.HS2C_GET_GLOBAL_BUFF_LIST_END, null);
			List<W2BuffInfo> buffs = account.m_buffs;
			Push(HS_C_Protocol.HS2C_GET_USER_BUFF_LIST, new PKT_HS2C_GET_USER_BUFF_LIST(ref buffs).Serialize);
			Push(HS_C_Protocol.HS2C_GET_USER_BUFF_LIST_END, null);
			List<W2CollectedItemBookInfo> itemBook = account.m_itemBook;
			Push(HS_C_Protocol.HS2C_GET_HOLY_ITEM_LIST, new PKT_HS2C_GET_HOLY_ITEM_LIST(ref itemBook).Serialize);
			List<W2RuneFinderInfo> finders = state.m_runeFinders;
			Push(HS_C_Protocol.HS2C_GET_RUNE_FINDER_LIST, new PKT_HS2C_GET_RUNE_FINDER_LIST(ref finders).Serialize);
		}
	}
}
