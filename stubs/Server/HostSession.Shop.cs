// Stand-in game server: host handlers for the item and mileage shops, store bills and ads for a reward.
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// The rows of a shop table (SHOP, SHOPMILEAGE) as the client's selling list.
		/// </summary>
		private static List<W2SellingItem> SellingItems(string tableName)
		{
			List<W2SellingItem> list = new List<W2SellingItem>();
			ServerTable table = ServerTables.Get(tableName);
			for (int i = 0; table != null && i < table.m_rows.Count; ++i)
			{
				string[] row = table.m_rows[i];
				W2SellingItem item = new W2SellingItem();
				item.m_idx = (uint)table.GetInt(row, "m_index");
				item.m_itemIndex = (uint)table.GetInt(row, "m_itemIndex");
				item.m_itemCount = table.GetInt(row, "m_itemCount");
				item.m_bonusIndex = (uint)table.GetInt(row, "m_bonusItemIndex");
				item.m_bonusCount = table.GetInt(row, "m_bonusItemCount");
				item.m_packIdx = table.GetInt(row, "m_packageIndex");
				item.m_buyCnt = table.GetInt(row, "m_buyPossibleCount");
				item.m_priceType = (byte)table.GetInt(row, "m_priceType");
				item.m_price = table.GetInt(row, "m_priceCount");
				list.Add(item);
			}
			return list;
		}

		/// <summary>
		/// The mileage shop's list (head 0), then the reply; the client then asks for the shop.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_ENTER_MILEAGE_SHOP)]
		private void OnEnterMileageShop(ref PacketReader reader)
		{
			PKT_C2HS_ENTER_MILEAGE_SHOP pkt = new PKT_C2HS_ENTER_MILEAGE_SHOP(ref reader);
			List<W2SellingItem> items = SellingItems("SHOPMILEAGE");
			Push(HS_C_Protocol.HS2C_SELLING_MILEAGE_LIST, new PKT_HS2C_SELLING_MILEAGE_LIST(ref items).Serialize);
			byte result = (byte)PKT_HS2C_ENTER_MILEAGE_SHOP.Result.SUCCESS;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_ENTER_MILEAGE_SHOP, new PKT_HS2C_ENTER_MILEAGE_SHOP(ref result).Serialize);
		}

		/// <summary>
		/// The item shop's list (head 0), then the reply that opens the shop window.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_ENTER_SHOP)]
		private void OnEnterShop(ref PacketReader reader)
		{
			PKT_C2HS_ENTER_SHOP pkt = new PKT_C2HS_ENTER_SHOP(ref reader);
			List<W2SellingItem> items = SellingItems("SHOP");
			Push(HS_C_Protocol.HS2C_SELLING_ITEM_LIST, new PKT_HS2C_SELLING_ITEM_LIST(ref items).Serialize);
			byte result = (byte)PKT_HS2C_ENTER_SHOP.Result.SUCCESS;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_ENTER_SHOP, new PKT_HS2C_ENTER_SHOP(ref result).Serialize);
		}

		/// <summary>
		/// Buys a SHOP row: gold or diamonds are taken and the goods mailed (the new mail, then
		/// the balances); a store product gets a bill (CREATE_BILL starts the store purchase,
		/// REQUEST_CHECK_VILL); ad rows are not bought here (ERROR_CONDITION).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_BUY_SHOP_ITEM)]
		private void OnBuyShopItem(ref PacketReader reader)
		{
			PKT_C2HS_BUY_SHOP_ITEM pkt = new PKT_C2HS_BUY_SHOP_ITEM(ref reader);
			byte result = BuyShopRow(pkt.m_taskId, "SHOP", pkt.m_shopIdx);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_BUY_SHOP_ITEM, new PKT_HS2C_BUY_SHOP_ITEM(ref result).Serialize);
		}

		/// <summary>
		/// Buys a SHOPMILEAGE row with mileage; the reply is HS2C_BUY_SHOP_ITEM.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_BUY_SHOP_ITEM_BY_MILEAGE)]
		private void OnBuyShopItemByMileage(ref PacketReader reader)
		{
			PKT_C2HS_BUY_SHOP_ITEM_BY_MILEAGE pkt = new PKT_C2HS_BUY_SHOP_ITEM_BY_MILEAGE(ref reader);
			byte result = BuyShopRow(pkt.m_taskId, "SHOPMILEAGE", pkt.m_mileageshopIdx);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_BUY_SHOP_ITEM, new PKT_HS2C_BUY_SHOP_ITEM(ref result).Serialize);
		}

		private byte BuyShopRow(uint taskId, string tableName, int index)
		{
			ServerTable table = ServerTables.Get(tableName);
			string[] row = table != null ? table.FindRow(index) : null;
			if (row == null)
			{
				return (byte)PKT_HS2C_BUY_SHOP_ITEM.Result.UNKNOWN_ERROR;
			}
			ePRICE_TYPE type = (ePRICE_TYPE)table.GetInt(row, "m_priceType");
			switch (type)
			{
			case ePRICE_TYPE.CASH:
				{
					ShopBill bill = m_account.CreateBill(tableName, index, table.Get(row, "m_productID"));
					ulong transactionId = bill.m_transactionId;
					string productId = bill.m_productId;
					Push(HS_C_Protocol.HS2C_CREATE_BILL, new PKT_HS2C_CREATE_BILL(ref transactionId, ref productId).Serialize);
					return (byte)PKT_HS2C_BUY_SHOP_ITEM.Result.REQUEST_CHECK_VILL;
				}
			case ePRICE_TYPE.GOLD:
			case ePRICE_TYPE.DIAMOND:
			case ePRICE_TYPE.MILEAGE:
				if ((tableName == "SHOPMILEAGE") != (type == ePRICE_TYPE.MILEAGE))
				{
					return (byte)PKT_HS2C_BUY_SHOP_ITEM.Result.ERROR_CONDITION;
				}
				if (!m_account.Pay(type, table.GetInt(row, "m_priceCount")))
				{
					return (byte)PKT_HS2C_BUY_SHOP_ITEM.Result.NOT_MONEY;
				}
				W2MailInfo mail = m_account.MailShopGoods(table, row);
				if (tableName == "SHOP")
				{
					// BuyShopItemTask takes the new mail (the mileage shop's task does not).
					SendNewMail(taskId, mail);
				}
				PushCurrentMoney();
				return (byte)PKT_HS2C_BUY_SHOP_ITEM.Result.SUCCESS;
			}
			return (byte)PKT_HS2C_BUY_SHOP_ITEM.Result.ERROR_CONDITION;
		}

		/// <summary>
		/// The new mail as the task's mail list (the client adds it to the mails it has).
		/// </summary>
		private void SendNewMail(uint taskId, W2MailInfo mail)
		{
			List<W2MailInfo> mails = new List<W2MailInfo>();
			mails.Add(mail);
			Reply(taskId, HS_C_Protocol.HS2C_GET_MY_MAIL_LIST, new PKT_HS2C_GET_MY_MAIL_LIST(ref mails).Serialize);
		}

		/// <summary>
		/// Starts watching the ad of an ad-priced SHOP row: NOT_HAVE_TICKET without an ad ticket,
		/// BEGINING_AD while another ad is being watched.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_BEGIN_AD)]
		private void OnBeginAd(ref PacketReader reader)
		{
			PKT_C2HS_BEGIN_AD pkt = new PKT_C2HS_BEGIN_AD(ref reader);
			ServerTable table = ServerTables.Get("SHOP");
			string[] row = table != null ? table.FindRow(pkt.m_shopIdx) : null;
			byte result = (byte)PKT_HS2C_BEGIN_AD.Result.SUCCESS;
			if (row == null || (ePRICE_TYPE)table.GetInt(row, "m_priceType") != ePRICE_TYPE.AD)
			{
				result = (byte)PKT_HS2C_BEGIN_AD.Result.UNKNOWN_ERROR;
			}
			else if (m_account.m_adShopIndex != 0)
			{
				result = (byte)PKT_HS2C_BEGIN_AD.Result.BEGINING_AD;
			}
			else if (m_account.m_info.m_ADTicket <= 0)
			{
				result = (byte)PKT_HS2C_BEGIN_AD.Result.NOT_HAVE_TICKET;
			}
			else
			{
				m_account.m_adShopIndex = pkt.m_shopIdx;
			}
			int shopIdx = pkt.m_shopIdx;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_BEGIN_AD, new PKT_HS2C_BEGIN_AD(ref result, ref shopIdx).Serialize);
		}

		/// <summary>
		/// Ends the ad begun: watched to the end, a ticket is used and the row's goods mailed;
		/// otherwise FAILED and the ticket kept. FAILED also when no ad of that row was begun.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_END_AD)]
		private void OnEndAd(ref PacketReader reader)
		{
			PKT_C2HS_END_AD pkt = new PKT_C2HS_END_AD(ref reader);
			byte result = (byte)PKT_HS2C_END_AD.Result.FAILED;
			if (m_account.m_adShopIndex != 0 && m_account.m_adShopIndex == pkt.m_shopIdx)
			{
				m_account.m_adShopIndex = 0;
				if (pkt.m_result == (byte)PKT_C2HS_END_AD.Result.SUCCESS && m_account.m_info.m_ADTicket > 0)
				{
					ServerTable table = ServerTables.Get("SHOP");
					m_account.m_info.m_ADTicket -= 1;
					m_account.MailShopGoods(table, table.FindRow(pkt.m_shopIdx));
					result = (byte)PKT_HS2C_END_AD.Result.SUCCESS;
				}
			}
			int remain = m_account.m_info.m_ADTicket;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_END_AD, new PKT_HS2C_END_AD(ref result, ref remain).Serialize);
		}
	}
}
