// Stand-in game server: host handlers for the gamble: draws x1 and x10 (+1) paid with gold, diamonds, mileage or gamble stones, and the fever box.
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
		/// The gear tables a gamble draws from: the one holding items of the offer's slot type.
		/// </summary>
		private static readonly string[] ms_gambleTables = { "ITEM_WEAPON", "ITEM_ARMOR", "ITEM_ACCESSORY" };

		private static readonly Random ms_gambleRandom = new Random();

		[HostHandler(HS_C_Protocol.C2HS_GAMBLE_ITEM)]
		private void OnGambleItem(ref PacketReader reader)
		{
			PKT_C2HS_GAMBLE_ITEM pkt = new PKT_C2HS_GAMBLE_ITEM(ref reader);
			Gamble(pkt.m_taskId, pkt.m_gambleIndex, pkt.m_gambleCount, false);
		}

		[HostHandler(HS_C_Protocol.C2HS_GAMBLE_ITEM_TICKET)]
		private void OnGambleItemTicket(ref PacketReader reader)
		{
			PKT_C2HS_GAMBLE_ITEM_TICKET pkt = new PKT_C2HS_GAMBLE_ITEM_TICKET(ref reader);
			Gamble(pkt.m_taskId, pkt.m_gambleIndex, pkt.m_gambleCount, true);
		}

		/// <summary>
		/// A SHOPRANDOMITEM draw of 1 or 10 (+1 free) items: NOT_HAVE_STORAGE_SLOT without
		/// warehouse room for them, NOT_MONEY when the price (m_price of the currency, or with
		/// stones m_priceItemCount of m_priceItemIdx, per draw bought) cannot be paid. The items
		/// go to the warehouse (GET_MY_ITEMS), each draw bought adds to the fever count; then the
		/// balances and the reply with the items.
		/// </summary>
		private void Gamble(uint taskId, int gambleIndex, int count, bool withStones)
		{
			ServerTable table = ServerTables.Get("SHOPRANDOMITEM");
			string[] row = table != null ? table.FindRow(gambleIndex) : null;
			byte result = (byte)PKT_HS2C_GAMBLE_ITEM.Result.SUCCESS;
			int drawCount = count == 10 ? 11 : count;
			int origin = Math.Max(1, m_account.m_hero.m_worldInfo.m_topFloor);
			List<string[]> candidates = row != null ? GambleCandidates(table.GetInt(row, "m_slotType"), origin) : null;
			List<W2SimpleItem> items = new List<W2SimpleItem>();
			if (row == null || (count != 1 && count != 10) || candidates.Count == 0)
			{
				result = (byte)PKT_HS2C_GAMBLE_ITEM.Result.UNKNOWN_ERROR;
			}
			else if (m_account.WarehouseItemCount() + drawCount > m_account.m_info.m_storageCount)
			{
				result = (byte)PKT_HS2C_GAMBLE_ITEM.Result.NOT_HAVE_STORAGE_SLOT;
			}
			else if (withStones
				? !PayWithStones((uint)table.GetInt(row, "m_priceItemIdx"), table.GetInt(row, "m_priceItemCount") * count)
				: !m_account.Pay((ePRICE_TYPE)table.GetInt(row, "m_priceType"), (long)table.GetInt(row, "m_price") * count))
			{
				result = (byte)PKT_HS2C_GAMBLE_ITEM.Result.NOT_MONEY;
			}
			else
			{
				List<W2Item> made = new List<W2Item>();
				for (int i = 0; i < drawCount; ++i)
				{
					string[] drawn = candidates[ms_gambleRandom.Next(candidates.Count)];
					W2Item item = m_account.CreateItem(uint.Parse(drawn[0]), 1, origin);
					m_account.RollOptions(item);
					made.Add(item);
					items.Add(item.m_itemBase);
				}
				m_account.m_info.m_gambleFeverCount += count;
				Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref made).Serialize);
				PushCurrentMoney();
			}
			int gambleType = 1;
			int fever = m_account.m_info.m_gambleFeverCount;
			Reply(taskId, HS_C_Protocol.HS2C_GAMBLE_ITEM, new PKT_HS2C_GAMBLE_ITEM(ref result, ref gambleType, ref fever, ref items).Serialize);
		}

		/// <summary>
		/// The rows of the gear table that holds items of the slot (eITEM_SLOT value) that the
		/// floor drops (ServerTables.Drops).
		/// </summary>
		private static List<string[]> GambleCandidates(int slotType, int floor)
		{
			string slot = ((eITEM_SLOT)slotType).ToString();
			for (int t = 0; t < ms_gambleTables.Length; ++t)
			{
				ServerTable table = ServerTables.Get(ms_gambleTables[t]);
				if (table != null && table.m_rows.Exists(delegate (string[] r) { return table.Get(r, "m_slot") == slot; }))
				{
					return table.m_rows.FindAll(delegate (string[] r) { return ServerTables.Drops(table, r, floor); });
				}
			}
			return new List<string[]>();
		}

		/// <summary>
		/// Opens the fever box once the draws reach DEFINE.GAMBLE_REWARD_MAX_COUNT: NOT_FEVER
		/// before, UNKNOWN_ERROR without warehouse room. The box gives one legendary (or set)
		/// gear item that the top floor drops (GET_MY_ITEMS) and the count goes down by the maximum.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_OPEN_GAMBLE_FEVER_BOX)]
		private void OnOpenGambleFeverBox(ref PacketReader reader)
		{
			PKT_C2HS_OPEN_GAMBLE_FEVER_BOX pkt = new PKT_C2HS_OPEN_GAMBLE_FEVER_BOX(ref reader);
			byte result = (byte)PKT_HS2C_OPEN_GAMBLE_FEVER_BOX.Result.SUCCESS;
			ulong itemId = 0;
			if (m_account.m_info.m_gambleFeverCount < DEFINE.GAMBLE_REWARD_MAX_COUNT)
			{
				result = (byte)PKT_HS2C_OPEN_GAMBLE_FEVER_BOX.Result.NOT_FEVER;
			}
			else if (m_account.WarehouseItemCount() + 1 > m_account.m_info.m_storageCount)
			{
				result = (byte)PKT_HS2C_OPEN_GAMBLE_FEVER_BOX.Result.UNKNOWN_ERROR;
			}
			else
			{
				int floor = Math.Max(1, m_account.m_hero.m_worldInfo.m_topFloor);
				List<uint> legends = new List<uint>();
				for (int t = 0; t < ms_gambleTables.Length; ++t)
				{
					ServerTable table = ServerTables.Get(ms_gambleTables[t]);
					for (int r = 0; table != null && r < table.m_rows.Count; ++r)
					{
						string itemClass = table.Get(table.m_rows[r], "m_class");
						if ((itemClass == eITEM_CLASS.LEGEND.ToString() || itemClass == eITEM_CLASS.SET.ToString()) && ServerTables.Drops(table, table.m_rows[r], floor))
						{
							legends.Add(uint.Parse(table.m_rows[r][0]));
						}
					}
				}
				W2Item item = m_account.CreateItem(legends[ms_gambleRandom.Next(legends.Count)], 1, floor);
				m_account.RollOptions(item);
				itemId = item.m_itemBase.m_itemId;
				m_account.m_info.m_gambleFeverCount -= DEFINE.GAMBLE_REWARD_MAX_COUNT;
				List<W2Item> made = new List<W2Item>();
				made.Add(item);
				Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref made).Serialize);
			}
			int fever = m_account.m_info.m_gambleFeverCount;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_OPEN_GAMBLE_FEVER_BOX, new PKT_HS2C_OPEN_GAMBLE_FEVER_BOX(ref result, ref fever, ref itemId).Serialize);
		}

		/// <summary>
		/// Takes count gamble stones (the item index) from their warehouse stack and sends the
		/// stack (kept at 0 when emptied, as the client keeps it); false, and nothing taken, when
		/// there are fewer.
		/// </summary>
		private bool PayWithStones(uint itemIndex, int count)
		{
			if (itemIndex == 0 || count <= 0 || !m_account.TakeFromStack(itemIndex, count, false))
			{
				return false;
			}
			List<W2Item> stack = new List<W2Item>();
			stack.Add(m_account.FindStack(itemIndex));
			Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref stack).Serialize);
			return true;
		}
	}
}
