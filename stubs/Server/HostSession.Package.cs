// Stand-in game server: host handlers for the package shop and claiming package rewards.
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
		/// The package reward tables (m_packageIndex, m_rewardIndex, m_condition1, m_itemIndex1..4,
		/// m_itemCount1..4), as the client loads them all into one list.
		/// </summary>
		private static readonly string[] ms_packageRewardTables = { "PACKAGEREWARDGROW", "PACKAGEADVENTUREKING", "PACKAGEATTENDANCE", "PACKAGECLIMBINGKING", "PACKAGECONSUMABLEITEM", "PACKAGEPERFORMANCE", "PACKAGECLIMBINGKINGNEW" };

		/// <summary>
		/// The packages on sale (head 0, with the empty mercenary list), then the reply that opens
		/// the package shop.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_ENTER_PACKAGE_SHOP)]
		private void OnEnterPackageShop(ref PacketReader reader)
		{
			PKT_C2HS_ENTER_PACKAGE_SHOP pkt = new PKT_C2HS_ENTER_PACKAGE_SHOP(ref reader);
			List<W2SellingPackageData> packages = new List<W2SellingPackageData>();
			ServerTable table = ServerTables.Get("SHOPPACKAGE");
			for (int i = 0; table != null && i < table.m_rows.Count; ++i)
			{
				string[] row = table.m_rows[i];
				if (table.GetInt(row, "m_selling") == 0)
				{
					continue;
				}
				W2SellingPackageData data = new W2SellingPackageData();
				data.m_idx = (uint)table.GetInt(row, "m_index");
				data.m_selling = table.GetInt(row, "m_selling");
				data.m_PackageGroupID = table.GetInt(row, "m_groupID");
				data.m_BuyHeroLevelMin = table.GetInt(row, "m_buyHeroLevelMin");
				data.m_BuyHeroLevelMax = table.GetInt(row, "m_buyHeroLevelMax");
				data.m_BuyFloorLevelMin = table.GetInt(row, "m_buyFloorLevelMin");
				data.m_BuyFloorLevelMax = table.GetInt(row, "m_buyFloorLevelMax");
				data.m_priceType = (byte)table.GetInt(row, "m_priceType");
				data.m_price = table.GetInt(row, "m_price");
				data.m_bonusIndex = (uint)table.GetInt(row, "m_bonusIndex");
				data.m_bonusCount = table.GetInt(row, "m_bonusCount");
				packages.Add(data);
			}
			Push(HS_C_Protocol.HS2C_SELLING_PACKAGE_LIST, new PKT_HS2C_SELLING_PACKAGE_LIST(ref packages).Serialize);
			List<W2SellingMercenary> mercenaries = new List<W2SellingMercenary>();
			Push(HS_C_Protocol.HS2C_SELLING_MERCENARY_LIST, new PKT_HS2C_SELLING_MERCENARY_LIST(ref mercenaries).Serialize);
			byte result = (byte)PKT_HS2C_ENTER_PACKAGE_SHOP.Result.SUCCESS;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_ENTER_PACKAGE_SHOP, new PKT_HS2C_ENTER_PACKAGE_SHOP(ref result).Serialize);
		}

		/// <summary>
		/// Buys a package: HAVE_SAME_ITEM when owned, UNKNOWN_ERROR when not on sale or outside
		/// its hero level and floor range; a store product gets a bill (CREATE_BILL,
		/// REQUEST_CHECK_VILL; CHECK_BILL activates it), gold or diamonds are taken and the
		/// package activated at once.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_BUY_SHOP_PACKAGE_ITEM)]
		private void OnBuyShopPackageItem(ref PacketReader reader)
		{
			PKT_C2HS_BUY_SHOP_PACKAGE_ITEM pkt = new PKT_C2HS_BUY_SHOP_PACKAGE_ITEM(ref reader);
			ServerTable table = ServerTables.Get("SHOPPACKAGE");
			string[] row = table != null ? table.FindRow(pkt.m_shopPackageIdx) : null;
			byte result = (byte)PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.UNKNOWN_ERROR;
			ulong packageId = 0;
			int level = m_account.m_hero.m_heroLevel;
			int floor = m_account.m_hero.m_worldInfo.m_topFloor;
			if (row == null || table.GetInt(row, "m_selling") == 0
				|| level < table.GetInt(row, "m_buyHeroLevelMin") || level > table.GetInt(row, "m_buyHeroLevelMax")
				|| floor < table.GetInt(row, "m_buyFloorLevelMin") || floor > table.GetInt(row, "m_buyFloorLevelMax"))
			{
				result = (byte)PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.UNKNOWN_ERROR;
			}
			else if (m_account.FindPackage(pkt.m_shopPackageIdx) != null)
			{
				result = (byte)PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.HAVE_SAME_ITEM;
			}
			else
			{
				ePRICE_TYPE type = (ePRICE_TYPE)table.GetInt(row, "m_priceType");
				if (type == ePRICE_TYPE.CASH)
				{
					ShopBill bill = m_account.CreateBill("SHOPPACKAGE", pkt.m_shopPackageIdx, table.Get(row, "m_productID"));
					ulong transactionId = bill.m_transactionId;
					string productId = bill.m_productId;
					Push(HS_C_Protocol.HS2C_CREATE_BILL, new PKT_HS2C_CREATE_BILL(ref transactionId, ref productId).Serialize);
					result = (byte)PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.REQUEST_CHECK_VILL;
				}
				else if (!m_account.Pay(type, table.GetInt(row, "m_price")))
				{
					result = (byte)PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.NOT_MONEY;
				}
				else
				{
					packageId = ActivatePackage(pkt.m_shopPackageIdx).m_packageID;
					PushCurrentMoney();
					result = (byte)PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.SUCCESS;
				}
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_BUY_SHOP_PACKAGE_ITEM, new PKT_HS2C_BUY_SHOP_PACKAGE_ITEM(ref result, ref packageId).Serialize);
		}

		/// <summary>
		/// Gives the account the package (a new id, nothing received yet, bought now, one day's
		/// reward open at a time) and the costume of that index if there is one, and tells
		/// the client: its status (PACKAGE_STATUS_INFO), then ACTIVE_PACKAGE.
		/// </summary>
		private W2PackageInfo ActivatePackage(int packageIndex)
		{
			W2PackageInfo package = new W2PackageInfo();
			package.m_packageID = m_server.State.NewPackageId();
			package.m_packageIndex = packageIndex;
			package.m_receivedIndex = 0;
			package.m_lastRecvTime = ServerState.FormatTime(m_server.State.Now);
			package.m_receivedDiffDay = 1;
			m_account.m_packages.Add(package);
			// A costume is sold as the package of the same index.
			if (m_account.AddCostume(packageIndex) != null)
			{
				PushCostumes();
			}
			PushPackageStatus(package);
			ulong packageId = package.m_packageID;
			Push(HS_C_Protocol.HS2C_ACTIVE_PACKAGE, new PKT_HS2C_ACTIVE_PACKAGE(ref packageId).Serialize);
			return package;
		}

		private void PushPackageStatus(W2PackageInfo package)
		{
			List<W2PackageInfo> packages = new List<W2PackageInfo>();
			packages.Add(package);
			Push(HS_C_Protocol.HS2C_PACKAGE_STATUS_INFO, new PKT_HS2C_PACKAGE_STATUS_INFO(ref packages).Serialize);
		}

		/// <summary>
		/// Claims the next reward of an owned package: UNKNOWN_PACKAGE if not owned,
		/// INVALID_RECV_INDEX unless it is the next step (or the next unlocked days of the new
		/// climbing king), INVALID_CONDITION_DAY when its condition (hero level, top floor, a new
		/// day) is not met, CHECK_YOUR_INVENTORY without warehouse room. The items go to the
		/// warehouse (GET_MY_ITEMS) or the balances (CURRENT_MONEY), then the package status,
		/// then the reply.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_REWARD_PACKAGE)]
		private void OnRewardPackage(ref PacketReader reader)
		{
			PKT_C2HS_REWARD_PACKAGE pkt = new PKT_C2HS_REWARD_PACKAGE(ref reader);
			byte result = RewardPackage(pkt.m_packageId, pkt.m_packageIndex, pkt.m_rewardIndex);
			byte statusResult = 0;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GET_PACKAGE_STATUS_INFO, new PKT_HS2C_GET_PACKAGE_STATUS_INFO(ref statusResult).Serialize);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_REWARD_PACKAGE, new PKT_HS2C_REWARD_PACKAGE(ref result).Serialize);
		}

		private byte RewardPackage(ulong packageId, int packageIndex, int rewardIndex)
		{
			W2PackageInfo package = m_account.m_packages.Find(delegate (W2PackageInfo p) { return p.m_packageID == packageId && p.m_packageIndex == packageIndex; });
			ServerTable shop = ServerTables.Get("SHOPPACKAGE");
			string[] shopRow = shop != null ? shop.FindRow(packageIndex) : null;
			if (package == null || shopRow == null)
			{
				return (byte)PKT_HS2C_REWARD_PACKAGE.Result.UNKNOWN_PACKAGE;
			}
			ServerTable table = null;
			string[] row = null;
			for (int i = 0; i < ms_packageRewardTables.Length && row == null; ++i)
			{
				table = ServerTables.Get(ms_packageRewardTables[i]);
				for (int r = 0; table != null && r < table.m_rows.Count; ++r)
				{
					if (table.GetInt(table.m_rows[r], "m_packageIndex") == packageIndex && table.GetInt(table.m_rows[r], "m_rewardIndex") == rewardIndex)
					{
						row = table.m_rows[r];
						break;
					}
				}
			}
			if (row == null)
			{
				return (byte)PKT_HS2C_REWARD_PACKAGE.Result.INVALID_RECV_INDEX;
			}

			DateTime now = m_server.State.Now;
			bool newDay = DateTime.Parse(package.m_lastRecvTime, CultureInfo.InvariantCulture).Date != now.Date;
			int condition = table.GetInt(row, "m_condition1");
			ePACKAGE_TYPE group = (ePACKAGE_TYPE)shop.GetInt(shopRow, "m_groupID");
			if (group == ePACKAGE_TYPE.PGI_NEW_CLIMBING_KING)
			{
				if (rewardIndex <= package.m_receivedIndex || rewardIndex > package.m_receivedIndex + package.m_receivedDiffDay)
				{
					return (byte)PKT_HS2C_REWARD_PACKAGE.Result.INVALID_RECV_INDEX;
				}
			}
			else if (rewardIndex != package.m_receivedIndex + 1)
			{
				return (byte)PKT_HS2C_REWARD_PACKAGE.Result.INVALID_RECV_INDEX;
			}
			bool met = true;
			switch (group)
			{
			case ePACKAGE_TYPE.PGI_GROW:
				met = m_account.m_hero.m_heroLevel >= condition;
				break;
			case ePACKAGE_TYPE.PGI_ADVENTURE_KING:
			case ePACKAGE_TYPE.PGI_CLIMBING_KING:
				met = m_account.m_hero.m_worldInfo.m_topFloor >= condition;
				break;
			case ePACKAGE_TYPE.PGI_ATTENDANCE:
			case ePACKAGE_TYPE.PGI_NEW_CLIMBING_KING:
				met = newDay;
				break;
			}
			if (!met)
			{
				return (byte)PKT_HS2C_REWARD_PACKAGE.Result.INVALID_CONDITION_DAY;
			}

			// Diamonds and gold are the currencies, consumables go onto their stack, other items
			// take a warehouse slot each (as mail is received).
			int count = 0;
			for (int i = 1; i <= 4; ++i)
			{
				uint index = (uint)table.GetInt(row, "m_itemIndex" + i);
				if (index != 0 && index != AccountState.DiamondIndex && index != AccountState.GoldIndex && (!IsStackedItem(index) || m_account.FindStack(index) == null))
				{
					++count;
				}
			}
			if (m_account.WarehouseItemCount() + count > m_account.m_info.m_storageCount)
			{
				return (byte)PKT_HS2C_REWARD_PACKAGE.Result.CHECK_YOUR_INVENTORY;
			}
			List<W2Item> made = new List<W2Item>();
			for (int i = 1; i <= 4; ++i)
			{
				uint index = (uint)table.GetInt(row, "m_itemIndex" + i);
				int itemCount = table.GetInt(row, "m_itemCount" + i);
				W2Item item = null;
				if (index == 0)
				{
					continue;
				}
				else if (index == AccountState.DiamondIndex)
				{
					m_account.m_info.m_cash += itemCount;
				}
				else if (index == AccountState.GoldIndex)
				{
					m_account.m_info.m_gold += itemCount;
				}
				else if (IsStackedItem(index))
				{
					item = m_account.AddToStack(index, itemCount, made);
				}
				else
				{
					item = m_account.CreateItem(index, itemCount, Math.Max(1, m_account.m_hero.m_worldInfo.m_topFloor));
				}
				if (item != null && !made.Contains(item))
				{
					made.Add(item);
				}
			}
			if (made.Count > 0)
			{
				Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref made).Serialize);
			}
			PushCurrentMoney();
			package.m_receivedIndex = rewardIndex;
			package.m_lastRecvTime = ServerState.FormatTime(now);
			PushPackageStatus(package);
			return (byte)PKT_HS2C_REWARD_PACKAGE.Result.SUCCESS;
		}
	}

	public partial class AccountState
	{
		/// <summary>
		/// The owned package of that SHOPPACKAGE index, or null.
		/// </summary>
		public W2PackageInfo FindPackage(int packageIndex)
		{
			return m_packages.Find(delegate (W2PackageInfo package) { return package.m_packageIndex == packageIndex; });
		}
	}

	public partial class ServerState
	{
		private ulong									m_lastPackageId = 7000000;

		public ulong NewPackageId()
		{
			return ++m_lastPackageId;
		}
	}
}
