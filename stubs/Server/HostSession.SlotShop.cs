// Stand-in game server: host handler for buying slots with diamonds (INVENTORYSLOTSHOP: warehouse pages, bag slots, presets, rune slots).
using HS_C_Packet;
using PelveVio;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// Buys the INVENTORYSLOTSHOP row m_shopIdx: its m_slotType (1 warehouse pages of
		/// WAREHOUSE_SLOT_MAX_COUNT slots, 2 bag slots, 3 presets, 4 rune slots) goes from
		/// m_afterCount - m_buyCount to m_afterCount, so the rows are bought in order, for m_price
		/// diamonds. The reply carries all four counts; the money follows as CURRENT_MONEY.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_BUY_SHOP_SLOT)]
		private void OnBuyShopSlot(ref PacketReader reader)
		{
			PKT_C2HS_BUY_SHOP_SLOT pkt = new PKT_C2HS_BUY_SHOP_SLOT(ref reader);
			ServerTable shop = ServerTables.Get("INVENTORYSLOTSHOP");
			string[] row = shop != null ? shop.FindRow(pkt.m_shopIdx) : null;
			byte result = (byte)PKT_HS2C_BUY_SHOP_SLOT.Result.UNKNOWN_ERROR;
			if (row != null && m_account.m_hero != null && m_account.m_info.m_cash >= shop.GetInt(row, "m_price"))
			{
				int after = shop.GetInt(row, "m_afterCount");
				int before = after - shop.GetInt(row, "m_buyCount");
				bool bought = true;
				switch (shop.GetInt(row, "m_slotType"))
				{
				case 1:
					bought = m_account.m_info.m_storageCount == before * WorldDefine.WAREHOUSE_SLOT_MAX_COUNT;
					if (bought)
					{
						m_account.m_info.m_storageCount = after * WorldDefine.WAREHOUSE_SLOT_MAX_COUNT;
					}
					break;
				case 2:
					bought = m_account.m_hero.m_travelBagSlotCount == before;
					if (bought)
					{
						m_account.m_hero.m_travelBagSlotCount = after;
					}
					break;
				case 3:
					bought = m_account.m_hero.m_presetCount == before;
					if (bought)
					{
						m_account.m_hero.m_presetCount = after;
					}
					break;
				case 4:
					bought = m_account.m_info.m_runePageCount == before;
					if (bought)
					{
						m_account.m_info.m_runePageCount = after;
					}
					break;
				default:
					bought = false;
					break;
				}
				if (bought)
				{
					m_account.m_info.m_cash -= shop.GetInt(row, "m_price");
					PushCurrentMoney();
					result = (byte)PKT_HS2C_BUY_SHOP_SLOT.Result.SUCCESS;
				}
			}
			int storage = m_account.m_info.m_storageCount;
			int bag = m_account.m_hero != null ? m_account.m_hero.m_travelBagSlotCount : 0;
			int presets = m_account.m_hero != null ? m_account.m_hero.m_presetCount : 0;
			int runePages = m_account.m_info.m_runePageCount;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_BUY_SHOP_SLOT, new PKT_HS2C_BUY_SHOP_SLOT(ref result, ref storage, ref bag, ref presets, ref runePages).Serialize);
		}
	}
}
