using System;
using System.Collections.Generic;
using HS_C_Packet;
using Server;
using TypeDefine;
using UnityEngine;
using Xunit;

/// <summary>
/// The item and mileage shops, buying with real money through the store stand-in,
/// the package shop and its rewards, an ad for a reward, the gamble and its fever box; and the
/// client's and the server's checks on them.
/// </summary>
public class ShopTests : IClassFixture<LobbyFixture>
{
	readonly LobbyFixture m_game;

	public ShopTests(LobbyFixture game)
	{
		m_game = game;
		Back();
	}

	AccountState Account
	{
		get { return m_game.Server.State.GetOrCreateAccount(m_game.Account); }
	}

	static string Text(int index)
	{
		return NGUIText.StripSymbols(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(index)).Replace("\n", " ");
	}

	static KUser User
	{
		get { return KMonoSingletonGeneratable<KMy>.Instance.User; }
	}

	/// <summary>
	/// Closes the message boxes and the windows of these jobs, back to the lobby.
	/// </summary>
	static void Back()
	{
		string[] windows = { "root item", "root gamble_result", "root gamble_select", "root gamble", "root shop", "root shop_package", "root package reward" };
		for (int i = 0; i < 20; ++i)
		{
			string screen = Game.Screen();
			if (screen.Contains("[MSG]"))
			{
				Game.Tap(Program.Find("btn_0") != null ? "btn_0" : "btn_2");
				continue;
			}
			string open = Array.Find(windows, w => screen.Contains("[" + w + "]"));
			if (open == null)
				return;
			EngineLoop.PressKey(KeyCode.Escape);
			Game.Frames(10);
		}
	}

	/// <summary>
	/// The test's setup: the account's balances on the server, sent to the game.
	/// </summary>
	void Seed(int cash, long gold, int mileage, int adTickets = 0)
	{
		lock (m_game.Server.State.SyncRoot)
		{
			Account.m_info.m_cash = cash;
			Account.m_info.m_gold = gold;
			Account.m_info.m_mileageRemainCount = mileage;
			Account.m_info.m_ADTicket = adTickets;
			Account.m_session.PushCurrentMoney();
		}
		Assert.True(Game.Until(() => User.m_mPoint == mileage && User.m_gold == gold && User.m_diamond == cash));
	}

	int MailCount
	{
		get { lock (m_game.Server.State.SyncRoot) return Account.m_mails.Count; }
	}

	W2MailInfo LastMail
	{
		get { lock (m_game.Server.State.SyncRoot) return Account.m_mails[Account.m_mails.Count - 1]; }
	}

	void WaitFor(string text)
	{
		Assert.True(Game.Until(() => Game.Screen().Contains(text)), "no \"" + text + "\" in\n" + Game.Screen());
	}

	/// <summary>
	/// Sends a request through the game and waits for the server's head-1 reply code.
	/// </summary>
	void Request(Action send, string reply)
	{
		List<string> log = new List<string>();
		m_game.Server.Log = line => { lock (log) log.Add(line); };
		try
		{
			send();
			Assert.True(Game.Until(() => { lock (log) return log.Exists(l => l.Contains("-> 1 " + reply)); }), reply);
			Game.Frames(10);
		}
		finally
		{
			m_game.Server.Log = null;
		}
	}

	/// <summary>
	/// Taps the buy button and waits for the store stand-in's answer to the purchase the game
	/// asked of it.
	/// </summary>
	internal static BillingResult TapStorePurchase(string button)
	{
		BillingResult answer = null;
		Action<BillingResult> take = result => answer = result;
		AndroidInAppPurchaseManager.Client.ActionProductPurchased += take;
		try
		{
			Game.Tap(button);
			Assert.True(Game.Until(() => answer != null), "no purchase asked of the store");
		}
		finally
		{
			AndroidInAppPurchaseManager.Client.ActionProductPurchased -= take;
		}
		return answer;
	}

	void OpenShop(string tab)
	{
		Game.Tap("btn_shop");
		WaitFor("[root shop]");
		Game.Tap("pos_tab/" + tab);
	}

	[Fact]
	public void ItemAndMileageShopsSellForMileageAndDiamondsByMail()
	{
		Seed(100, 0, 500);
		int mails = MailCount;
		OpenShop("MILEAGE");
		Assert.Contains("Gamble Stone x5", Game.Screen());

		// The newest cell of the tab: 5 gamble stones for 300 mileage, after a question.
		Game.Tap("btn");
		WaitFor(Text(195));
		Game.Tap("btn_1");
		WaitFor(Text(46));
		Game.Tap("btn_0");
		Assert.Equal(200, User.m_mPoint);
		Assert.Equal(mails + 1, MailCount);
		Assert.Equal((uint)KUser.GAMBLE_STONE_INDEX, LastMail.m_item[0].m_itemIndex);
		Assert.Equal(5, LastMail.m_item[0].m_itemCount);

		// Diamonds: a sack of 10,000 gold for 20 diamonds.
		Game.Tap("pos_tab/DIAMOND");
		Game.Tap("btn");
		WaitFor(Text(196));
		Game.Tap("btn_1");
		WaitFor(Text(46));
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(80, Account.m_info.m_cash);
			Assert.Equal(200, Account.m_info.m_mileageRemainCount);
		}
		Assert.Equal(80, (int)User.m_diamond);
		Assert.Equal(900002u, LastMail.m_item[0].m_itemIndex);
		Assert.Equal(10000, LastMail.m_item[0].m_itemCount);
		ulong mailId = LastMail.m_mailId;
		Assert.Contains(KMonoSingletonGeneratable<KMailManager>.Instance.Mails, m => m.m_mailInfo.m_mailId == mailId);
	}

	[Fact]
	public void ShopChecksTheBalanceBeforeAskingTheServer()
	{
		Seed(0, 100, 0);
		int mails = MailCount;
		OpenShop("GOLD");
		Game.Tap("btn");	// 3 golden apples for 15,000 gold
		WaitFor(Text(18));
		Game.Tap("btn_0");
		Game.Tap("pos_tab/DIAMOND");
		Game.Tap("btn");
		WaitFor(Text(17));
		Game.Tap("btn_0");
		Game.Tap("pos_tab/MILEAGE");
		Game.Tap("btn");
		WaitFor(Text(20));
		Game.Frames(20);
		Assert.Equal(mails, MailCount);
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(100, Account.m_info.m_gold);
	}

	[Fact]
	public void CashItemFailsUnpaidAndIsGrantedOnlyForTheStoresPurchase()
	{
		Seed(0, 0, 0);
		int mails = MailCount;
		int orders;
		lock (m_game.Server.State.SyncRoot)
			orders = Account.m_grantedOrders.Count;
		OpenShop("CASH");

		// The store stand-in answers unpaid: no check, no goods.
		Assert.False(TapStorePurchase("btn").IsSuccess);	// the diamond chest
		Game.Frames(30);
		Assert.Equal(mails, MailCount);
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(orders, Account.m_grantedOrders.Count);
			Assert.Contains(Account.m_bills.Values, b => b.m_productId == "diamond_chest");
		}
		Assert.DoesNotContain(Text(46), Game.Screen());

		// Only the store's own purchase is checked and granted, then consumed.
		AndroidInAppPurchaseManager.TestCompleteNextPurchase();
		GooglePurchaseTemplate bought = TapStorePurchase("btn").Purchase;
		Assert.Equal("diamond_chest_g", bought.SKU);
		WaitFor(Text(46));
		Game.Tap("btn_0");
		Assert.Equal(mails + 1, MailCount);
		Assert.Equal(900001u, LastMail.m_item[0].m_itemIndex);
		Assert.Equal(600, LastMail.m_item[0].m_itemCount);
		Assert.DoesNotContain(AndroidInAppPurchaseManager.Client.Inventory.Purchases, p => p.SKU == "diamond_chest_g");
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(orders + 1, Account.m_grantedOrders.Count);
			Assert.True(Account.m_info.m_vPoint > 0);
		}

		// The same purchase again is only consumed, not granted twice.
		Request(() => KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PURCHASE(2, bought.OriginalJson, bought.Signature), "HS2C_CHECK_BILL");
		Assert.DoesNotContain(Text(46), Game.Screen());
		Assert.Equal(mails + 1, MailCount);
	}

	[Fact]
	public void CheckBillRefusesAnythingButTheStoresPurchaseForABill()
	{
		Seed(0, 0, 0);
		int mails = MailCount;
		ulong transaction;
		int orders;
		lock (m_game.Server.State.SyncRoot)
		{
			transaction = Account.CreateBill("SHOP", 1, "diamond_pouch").m_transactionId;
			orders = Account.m_grantedOrders.Count;
		}

		// A real purchase of the store stand-in, made here for the checks below.
		GooglePurchaseTemplate bought = null;
		Action<BillingResult> take = result => bought = result.Purchase;
		AndroidInAppPurchaseManager.Client.ActionProductPurchased += take;
		AndroidInAppPurchaseManager.TestCompleteNextPurchase();
		AndroidInAppPurchaseManager.Client.Purchase("diamond_pouch_g", (transaction + 1000).ToString());
		AndroidInAppPurchaseManager.Client.ActionProductPurchased -= take;
		AndroidInAppPurchaseManager.Client.Consume("diamond_pouch_g");
		Assert.True(HostSession.IsStoreSigned(bought.OriginalJson, bought.Signature));

		string forgedJson = bought.OriginalJson.Replace("\"developerPayload\":\"" + (transaction + 1000) + "\"", "\"developerPayload\":\"" + transaction + "\"");
		string[][] tries =
		{
			new[] { forgedJson, "STANDIN" },			// no store signature
			new[] { forgedJson, bought.Signature },		// the data changed after signing
			new[] { bought.OriginalJson, bought.Signature },	// the store's, but for no bill of this account
		};
		foreach (string[] attempt in tries)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PURCHASE(1, attempt[0], attempt[1]);
			WaitFor(Text(53));
			Game.Tap("btn_0");
		}
		Assert.Equal(mails, MailCount);
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(orders, Account.m_grantedOrders.Count);
	}

	[Fact]
	public void AdWatchedToTheEndMailsTheRewardForATicket()
	{
		Seed(0, 0, 0, 1);
		int mails = MailCount;
		OpenShop("AD");
		Game.Tap("btn");
		WaitFor(string.Format(Text(58), 0));
		Assert.Equal(mails + 1, MailCount);
		Assert.Equal(900001u, LastMail.m_item[0].m_itemIndex);
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(0, Account.m_info.m_ADTicket);
		Game.Tap("btn_0");

		// No ticket left.
		Game.Tap("btn");
		WaitFor(Text(152));
		Assert.Equal(mails + 1, MailCount);
	}

	[Fact]
	public void StoreProductIdsCarryTheSuffixBothWays()
	{
		KDataManager data = KMonoSingletonGeneratable<KDataManager>.Instance;
		Assert.Equal("diamond_pouch_g", data.GetShopData(1).m_productID);
		Assert.Equal(1, data.GetShopIndexByProductID("diamond_pouch_g"));
		Assert.Equal(0, data.GetShopIndexByProductID("diamond_pouch"));
		Assert.Equal(101, data.GetShopIndexByProductID("pkg_growth_g"));
		Assert.Equal(101u, data.GetPackageShopDataByProductID("pkg_growth_g").m_index);
	}

	[Fact]
	public void PackageShopSellsAPackageOnlyThroughTheStore()
	{
		Game.Tap("btn_point_shop");
		WaitFor("[root shop_package]");
		int owned;
		lock (m_game.Server.State.SyncRoot)
			owned = Account.m_packages.Count;

		// The newest banner of the first tab; unpaid, nothing is bought.
		Assert.False(TapStorePurchase("btn_buy").IsSuccess);
		Game.Frames(30);
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(owned, Account.m_packages.Count);

		AndroidInAppPurchaseManager.TestCompleteNextPurchase();
		Assert.True(TapStorePurchase("btn_buy").IsSuccess);
		WaitFor(Text(46));
		W2PackageInfo package;
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(owned + 1, Account.m_packages.Count);
			package = Account.m_packages[owned];
			// Its bonus diamonds come by mail.
			Assert.Contains(LastMail.m_item, i => i.m_itemIndex == AccountState.DiamondIndex && i.m_itemCount > 0);
		}
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageInfoByPackageIndex(package.m_packageIndex) != null));
		Assert.Equal(package.m_packageID, KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageInfoByPackageIndex(package.m_packageIndex).m_ID);
	}

	[Fact]
	public void AttendancePackageRewardIsClaimedOncePerDay()
	{
		// The test's setup: the attendance package bought through the store yesterday.
		lock (m_game.Server.State.SyncRoot)
			m_game.Server.State.Clock = () => DateTime.Now.AddDays(-1);
		try
		{
			AndroidInAppPurchaseManager.TestCompleteNextPurchase();
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_PACKAGE(103);
			WaitFor(Text(46));
			Game.Tap("btn_0");
		}
		finally
		{
			lock (m_game.Server.State.SyncRoot)
				m_game.Server.State.Clock = () => DateTime.Now;
		}
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageInfoByPackageIndex(103) != null));

		Game.Tap("btn_package_reward");
		WaitFor("[root package reward]");
		Game.Tap("grid_tab/103");
		int cash = (int)User.m_diamond;
		GameObject first = Program.Find("root package reward/scroll view/grid").transform.GetChild(0).gameObject;
		UICamera.SendClick(first.transform.Find("btn").gameObject);
		WaitFor(Text(64));
		Game.Tap("btn_0");
		Assert.True(Game.Until(() => (int)User.m_diamond == cash + 30));
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(1, Account.FindPackage(103).m_receivedIndex);

		// The next day's reward is not open today: the game does not ask, the server refuses.
		GameObject second = Program.Find("root package reward/scroll view/grid").transform.GetChild(1).gameObject;
		Assert.False(second.transform.Find("btn").GetComponent<KButton>().isEnabled);
		ulong id = KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageInfoByPackageIndex(103).m_ID;
		Request(() => KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PACKAGE_REWARD(id, 103, 2), "HS2C_REWARD_PACKAGE");
		Assert.DoesNotContain(Text(64), Game.Screen());
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(1, Account.FindPackage(103).m_receivedIndex);
	}

	/// <summary>
	/// The test's setup: warehouse room (server and game) and the fever count.
	/// </summary>
	void SeedWarehouse(int slots, int fever = 0)
	{
		lock (m_game.Server.State.SyncRoot)
		{
			Account.m_info.m_storageCount = slots;
			Account.m_info.m_gambleFeverCount = fever;
		}
		User.m_warehouseCount = slots;
		KMonoSingletonGeneratable<KMy>.Instance.m_gambleFeverCount = fever;
	}

	int ServerItemCount(uint itemIndex)
	{
		lock (m_game.Server.State.SyncRoot)
		{
			int count = 0;
			foreach (W2Item item in Account.m_items.Values)
				if (item.m_itemBase.m_itemIndex == itemIndex)
					count += item.m_itemBase.m_itemCount;
			return count;
		}
	}

	/// <summary>
	/// One draw with the select window's x1 (btn_1) or x10 (btn_2) and the new items it made.
	/// </summary>
	List<ulong> Gamble(string tab, string offer, string button, string confirm = null)
	{
		HashSet<ulong> before;
		lock (m_game.Server.State.SyncRoot)
			before = new HashSet<ulong>(Account.m_items.Keys);
		Game.Tap("tabs/" + tab);
		Game.Tap("grid/" + offer);
		if (confirm != null)
			Game.Tap(confirm);
		else
			Game.Tap("root gamble_select/" + button);
		List<ulong> made = null;
		Assert.True(Game.Until(() =>
		{
			lock (m_game.Server.State.SyncRoot)
				made = new List<ulong>(Account.m_items.Keys).FindAll(id => !before.Contains(id) && Account.m_items[id].m_itemBase.m_itemIndex != KUser.GAMBLE_STONE_INDEX);
			return made.Count > 0 && made.TrueForAll(id => User.GetItemByItemID(id) != null) && !Game.Screen().Contains("[root gamble_select]");
		}), Game.Screen());
		if (made.Count == 1)
		{
			// One item is shown with the forge effect, then in the item window.
			Assert.True(Game.Until(() => Game.Screen().Contains("[root item]")), Game.Screen());
			Assert.NotNull(User.GetItemByItemID(made[0]));
			EngineLoop.PressKey(KeyCode.Escape);
			Assert.True(Game.Until(() => !Game.Screen().Contains("[root item]")));
		}
		return made;
	}

	[Fact]
	public void GambleOnceAndTenTimesWithEachCurrencyThenSellAndExtract()
	{
		Seed(100, 250000, 300);
		SeedWarehouse(100);
		Game.Tap("btn_gamble");
		WaitFor("[root gamble]");

		Assert.Single(Gamble("GOLD", "3", "btn_1"));

		// Gold, ten (+1): the result window lists them; two of them are sold and extracted there.
		List<ulong> eleven = Gamble("GOLD", "3", "btn_2");
		Assert.Equal(11, eleven.Count);
		Assert.True(Game.Until(() => Game.Screen().Contains("[root gamble_result]")), Game.Screen());
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(30000, Account.m_info.m_gold);
			Assert.Equal(11, Account.m_info.m_gambleFeverCount);
		}
		Assert.Equal(30000, (long)User.m_gold);
		Transform cells = Program.Find("root gamble_result/scroll view/grid").transform;
		Assert.Equal(11, cells.childCount);
		foreach (string mode in new[] { "tgl_sell", "tgl_extract" })
		{
			Game.Tap(mode);
			GameObject cell = cells.GetChild(mode == "tgl_sell" ? 0 : 1).gameObject;
			ulong id = cell.GetComponent<KItemButton>().m_item.m_ID;
			UICamera.SendClick(cell);
			Game.Tap(mode);
			if (Program.Find("btn_1") != null && Game.Screen().Contains("[MSG]"))
				Game.Tap("btn_1");	// a legendary item: asked first
			Assert.True(Game.Until(() => { lock (m_game.Server.State.SyncRoot) return Account.FindItem(id) == null; }), mode + "\n" + Game.Screen());
		}
		EngineLoop.PressKey(KeyCode.Escape);
		Game.Frames(10);

		// Diamonds without gamble stones, then with one stone, then mileage after a question.
		List<ulong> drawn = new List<ulong>(eleven);
		drawn.AddRange(Gamble("DIAMOND", "1", "btn_1"));
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(50, Account.m_info.m_cash);
		lock (m_game.Server.State.SyncRoot)
		{
			List<W2Item> stone = new List<W2Item> { Account.AddToStack(KUser.GAMBLE_STONE_INDEX, 1, null) };
			Account.m_session.Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref stone).Serialize);
		}
		Assert.True(Game.Until(() => User.GetGambleStonCount() == 1));
		drawn.AddRange(Gamble("DIAMOND", "1", "btn_1"));
		Assert.Equal(0, ServerItemCount(KUser.GAMBLE_STONE_INDEX));
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(50, Account.m_info.m_cash);
		drawn.AddRange(Gamble("MILEAGE", "4", null, "btn_1"));
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(0, Account.m_info.m_mileageRemainCount);
			Assert.Equal(14, Account.m_info.m_gambleFeverCount);
		}
		// One item a draw, and only what the floors drop: no tutorial, rune word or evolved item.
		Assert.Equal(14, drawn.Count);
		Assert.True(drawn.TrueForAll(id => User.GetItemByItemID(id) == null || User.GetItemByItemID(id).m_data.m_dropFloor > 0));
	}

	[Fact]
	public void FeverBoxOpensAfterThirtyDraws()
	{
		SeedWarehouse(100, 29);
		Game.Tap("btn_gamble");
		WaitFor("[root gamble]");
		Assert.Contains("29 / 30", Game.Screen());
		Assert.False(Program.Find("btn_accum").GetComponent<UIButton>().isEnabled);

		Game.Tap("root gamble/btn_close");
		SeedWarehouse(100, 30);
		Game.Tap("btn_gamble");
		WaitFor("30 / 30");
		int items;
		lock (m_game.Server.State.SyncRoot)
			items = Account.m_items.Count;
		Game.Tap("btn_accum");
		Assert.True(Game.Until(() => Game.Screen().Contains("[root item]")), Game.Screen());
		uint boxItem = 0;
		ulong newest = 0;
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(0, Account.m_info.m_gambleFeverCount);
			Assert.Equal(items + 1, Account.m_items.Count);
			foreach (W2Item item in Account.m_items.Values)
			{
				if (item.m_itemBase.m_itemId > newest)
				{
					newest = item.m_itemBase.m_itemId;
					boxItem = item.m_itemBase.m_itemIndex;
				}
			}
		}
		// The box's legendary item comes with its options and shows under its own class (the
		// window may also show the worn item, which is normal).
		Assert.DoesNotContain(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText((int)boxItem) + " | " + KItem.GetItemClassName(eITEM_CLASS.NORMAL) + " ", Game.Screen());
		Assert.Equal(0, KMonoSingletonGeneratable<KMy>.Instance.m_gambleFeverCount);

		// The window closed before the reply comes: the box opens all the same, and the lobby
		// takes taps again.
		Back();
		SeedWarehouse(100, 30);
		Game.Tap("btn_gamble");
		WaitFor("30 / 30");
		// The server answers only once the window is gone.
		lock (m_game.Server.State.SyncRoot)
		{
			Game.Tap("btn_accum", 0);
			Game.Tap("root gamble/btn_close");
		}
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KMy>.Instance.m_gambleFeverCount == 0));
		Game.Frames(10);
		Game.Tap("btn_gamble");
		WaitFor("0 / 30");
	}

	[Fact]
	public void GambleNeedsWarehouseRoomInTheGameAndOnTheServer()
	{
		Seed(100, 250000, 0);
		SeedWarehouse(User.m_warehouse.Count);
		Game.Tap("btn_gamble");
		WaitFor("[root gamble]");
		Game.Tap("grid/3");
		WaitFor(Text(16));
		Game.Tap("btn_0");

		// Room for one in the game but not for eleven: the select window refuses ten.
		SeedWarehouse(User.m_warehouse.Count + 1);
		Game.Tap("grid/3");
		Game.Tap("root gamble_select/btn_2");
		WaitFor(Text(15));
		Game.Tap("btn_0");
		Game.Tap("root gamble_select/btn_close");

		// The server checks too.
		lock (m_game.Server.State.SyncRoot)
			Account.m_info.m_storageCount = Account.WarehouseItemCount();
		Request(() => KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE(3, 1), "HS2C_GAMBLE_ITEM");
		WaitFor(Text(99));
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(250000, Account.m_info.m_gold);
	}
}
