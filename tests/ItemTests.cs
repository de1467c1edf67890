/*
 * Tests the lobby's item features end to end against the server started by the shared
 * LobbyFixture. Each test changes the account on the server under the state's SyncRoot lock and
 * sends that change through the account's session. It then taps named UI objects and waits, always
 * within a time limit, until the client singletons and the server state agree. Give, GiveStack and
 * SetPurse return only once the client shows the change, so a later tap can find the new cell or
 * amount. All tests share one signed-in game, so money, items and settings left by one test carry
 * into the next. The last group checks the client's item generation, stat sums and cost tables
 * directly against data and AccountState's values.
 */
using System;
using System.Collections.Generic;
using Server;
using TypeDefine;
using UnityEngine;
using Xunit;

/// <summary>
/// The hero sheet, item detail, equipping, presets, the bag, the warehouse, selling,
/// extracting, identifying, locking, batches, random boxes, refining, mastery, evolving, the cube
/// and boasting, from the lobby against the stand-in server. A new hero has only its starting
/// weapon and no money, so a test first gives the account what its job needs on the server (under
/// the state lock) and sends it to the client as the server's item and money messages.
/// </summary>
public class ItemTests : IClassFixture<LobbyFixture>
{
	/// <summary>
	/// One fixture, and so one signed-in game and one server account, for every test in the class;
	/// all helpers act on its Server and Account.
	/// </summary>
	readonly LobbyFixture m_game;

	public ItemTests(LobbyFixture game)
	{
		m_game = game;
		// xUnit builds a new instance for each test, so this runs before every test and brings the
		// screen back to the bare lobby from whatever the previous test left open.
		CloseWindows();
	}

	AccountState Account
	{
		// Takes no lock itself; every use in this class is inside a lock on SyncRoot, either
		// directly or through OnServer.
		get { return m_game.Server.State.GetOrCreateAccount(m_game.Account); }
	}

	/// <summary>
	/// The client's record of the signed-in user and hero; assertions compare it with the server's
	/// AccountState.
	/// </summary>
	static KMy My
	{
		get { return KMonoSingletonGeneratable<KMy>.Instance; }
	}

	static KGUI Gui
	{
		get { return KMonoSingletonGeneratable<KGUI>.Instance; }
	}

	/// <summary>
	/// Gives the account a new item in the warehouse and tells the client; returns its id.
	/// </summary>
	ulong Give(uint itemIndex, int count = 1, Action<W2Item> setup = null)
	{
		// The id is copied out so that the client wait below runs after the lock is released, not
		// while the lock is held.
		ulong id;
		lock (m_game.Server.State.SyncRoot)
		{
			W2Item item = Account.CreateItem(itemIndex, count, 1);
			// The setup runs before the push, so the client first sees the item already changed
			// (locked, unidentified, levelled or placed in the bag).
			if (setup != null)
				setup(item);
			id = item.m_itemBase.m_itemId;
			Account.m_session.PushChangedItems(new W2Item[] { item });
		}
		// The item can show up in the user's warehouse list or in the hero's own items (bag or
		// equipment), so either lookup counts. This fails after Until's default ten seconds.
		Assert.True(Game.Until(() => My.GetItemByItemID(id) != null || My.ChampInfo.GetItemByItemID(id) != null));
		return id;
	}

	/// <summary>
	/// Adds count to the account's warehouse stack of a consumable and tells the client.
	/// </summary>
	void GiveStack(uint itemIndex, int count)
	{
		int total;
		lock (m_game.Server.State.SyncRoot)
		{
			// AddToStack returns the whole stack. Its new count is what the client must reach: a
			// stack of 1 plus 3 waits for 4, so a count from before the push can't pass the wait.
			W2Item stack = Account.AddToStack(itemIndex, count, null);
			total = stack.m_itemBase.m_itemCount;
			Account.m_session.PushChangedItems(new W2Item[] { stack });
		}
		Assert.True(Game.Until(() => My.User.GetItemCountByIndex((int)itemIndex) == total));
	}

	/// <summary>
	/// Sets both amounts outright rather than adding, so a test knows its exact starting money; for
	/// example, SetPurse(0, 200) leaves exactly the diamonds that one preset slot uses up.
	/// </summary>
	void SetPurse(long gold, int diamonds)
	{
		lock (m_game.Server.State.SyncRoot)
		{
			Account.m_info.m_gold = gold;
			Account.m_info.m_cash = diamonds;
			Account.m_session.PushCurrentMoney();
		}
		// Both amounts must match at the same time, so a test can't go on before the money message
		// has arrived.
		Assert.True(Game.Until(() => My.User.m_gold == gold && My.User.m_diamond == diamonds));
	}

	/// <summary>
	/// Runs the read under the state lock and returns its value, so assertions compare a snapshot
	/// rather than state that could change while it is being read.
	/// </summary>
	T OnServer<T>(Func<AccountState, T> read)
	{
		lock (m_game.Server.State.SyncRoot)
			return read(Account);
	}

	bool UntilServer(Func<AccountState, bool> condition)
	{
		// The lock is taken again for each check and released while frames run, so the server can
		// act on the client's request between checks.
		return Game.Until(() => OnServer(condition));
	}

	/// <summary>
	/// Closes every window and message above the lobby, the newest first (Escape, as the player
	/// would), without going on to the lobby's quit question.
	/// </summary>
	static void CloseWindows()
	{
		// A quit question left open by an earlier test is answered with btn_2 first, the same way
		// as the check after an Escape below.
		if (Game.Screen().Contains("Leave the game?"))
			Game.Tap("btn_2");
		// These are the lines the bare lobby prints. The screen counts as clear when every
		// non-empty line starts with one of them.
		string[] lobby = { "[root lobby_new]", "[root chat_s]", "[root quest]", "[root get_item]", "[root notice]", "== screen ==" };
		// At most twelve Escapes are sent, so a window that never closes ends the loop quietly and
		// the test fails later at its own step.
		for (int i = 0; i < 12; ++i)
		{
			string[] lines = Game.Screen().Split('\n', StringSplitOptions.RemoveEmptyEntries);
			// Array.TrueForAll returns true for an empty array, so an empty screen also counts as
			// clear.
			if (Array.TrueForAll(lines, line => Array.Exists(lobby, l => line.StartsWith(l))))
				return;
			EngineLoop.PressKey(KeyCode.Escape);
			Game.Frames(5);
			// One Escape too many reaches the lobby's quit question. Answering it and returning at
			// once keeps the game in the lobby.
			if (Game.Screen().Contains("Leave the game?"))
			{
				Game.Tap("btn_2");
				return;
			}
		}
	}

	static void OpenCharacter()
	{
		// Taps only when no character window is open. The assert then requires the tap to have
		// opened one within Tap's ten frames.
		if (Gui.CharacterWindow == null)
			Game.Tap("btn_character");
		Assert.NotNull(Gui.CharacterWindow);
	}

	/// <summary>
	/// Taps the warehouse cell of an item (the cells are named by their place in the sorted
	/// list of the category shown).
	/// </summary>
	static void TapWarehouseItem(ulong itemId)
	{
		KItem item = My.GetItemByItemID(itemId);
		// Cells exist only for the category shown, so that category's tab, named by the category's
		// enum name, is opened first. The item must already be known to the client, as Give
		// ensures.
		Game.Tap(item.GetCategory().ToString());
		// Several objects can show the same item, so the cell must also be a storage_ cell and
		// active.
		KItemButton cell = Array.Find(UnityEngine.Object.FindObjectsOfType<KItemButton>(), b => b.m_item == item && b.name.StartsWith("storage_") && b.gameObject.activeInHierarchy);
		Assert.NotNull(cell);
		Game.Tap(cell.name);
	}

	/// <summary>
	/// Taps the active item cell showing an item under a window.
	/// </summary>
	static void TapItemCell(MonoBehaviour window, ulong itemId)
	{
		// GetComponentsInChildren returns only active components by default, so hidden cells are
		// skipped. The cell is then clicked directly, and SendClick fails the test at once if the
		// cell does not take clicks.
		KItemButton cell = Array.Find(window.GetComponentsInChildren<KItemButton>(), b => b.m_item != null && b.m_item.m_ID == itemId);
		Assert.NotNull(cell);
		Assert.True(UICamera.SendClick(cell.gameObject));
		Game.Frames(10);
	}

	static void SetToggle(string path, bool value)
	{
		// A tap flips the toggle, so the test taps only when the value differs, and the assert
		// confirms the new value.
		if (Game.Wait(path).GetComponent<UIToggle>().value != value)
			Game.Tap(path);
		Assert.Equal(value, Game.Wait(path).GetComponent<UIToggle>().value);
	}

	[Fact]
	public void HeroSheetShowsStatsEquipmentMannequinAndWarehouse()
	{
		OpenCharacter();
		string screen = Game.Screen();
		Assert.Contains("[root character]", screen);
		Assert.Contains("Strength | 10", screen);
		// The warehouse label reads used slots over capacity, for example "1/30" when one item is
		// held in thirty slots.
		Assert.Contains(My.User.m_warehouse.Count + "/" + My.User.m_warehouseCount, screen);
		Assert.NotNull(My.ChampInfo.GetEquipWeaponItem());
		Assert.NotNull(Game.Wait("equip_" + (int)eITEM_TYPE.WEAPON));
		Assert.NotNull(KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin);
	}

	[Fact]
	public void ItemDetailShowsTheEquippedWeapon()
	{
		OpenCharacter();
		Game.Tap("equip_0");
		string screen = Game.Screen();
		Assert.Contains("[root item] Rusty Sword", screen);
		Assert.Contains("Lv1", screen);
		Assert.Contains("Release", screen);
	}

	[Fact]
	public void UnequipAndEquipInTheActivePresetChangeStatsAndTheServer()
	{
		OpenCharacter();
		ulong weaponId = My.ChampInfo.GetEquipWeaponItem().m_ID;
		// DPS is read before unequipping. It must drop without the weapon and come back exactly
		// once the weapon is worn again.
		int dps = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.DPS;

		Game.Tap("equip_0");
		Game.Tap("btn_equip");
		// After unequipping, the weapon must sit in the user's warehouse list, and the server must
		// record its slot as 0.
		Assert.True(Game.Until(() => My.ChampInfo.GetEquipWeaponItem() == null && My.User.GetItemByItemID(weaponId) != null));
		Assert.True(OnServer(a => a.FindItem(weaponId).m_equipSlot == 0));
		Assert.True(KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.DPS < dps);

		TapWarehouseItem(weaponId);
		Assert.Contains("Equip", Game.Screen());
		Game.Tap("btn_equip");
		Assert.True(Game.Until(() => My.ChampInfo.GetEquipWeaponItem() != null));
		// The server stores the slot as eITEM_SLOT.WEAPON + 1 because 0 means not worn (see the
		// check above). The preset index must be the active preset, 1.
		Assert.True(OnServer(a => a.FindItem(weaponId).m_equipSlot == (int)eITEM_SLOT.WEAPON + 1 && a.FindItem(weaponId).m_presetIndex == 1));
		Assert.Equal(dps, KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.DPS);
	}

	[Fact]
	public void SellOneAskForLegendRefuseLockedAndSellSelected()
	{
		SetPurse(0, 0);
		// Every sale in this test is expected to pay RefinePrice(1). Gold starts at 0, so the
		// totals count the sales: 1, then 2, then 4 after the batch of two.
		int price = AccountState.RefinePrice(1);
		ulong rare = Give(100002);
		OpenCharacter();
		TapWarehouseItem(rare);
		Game.Tap("btn_sell");
		Assert.True(Game.Until(() => My.User.GetItemByItemID(rare) == null && My.User.m_gold == price));
		Assert.Null(OnServer(a => a.FindItem(rare)));
		Assert.Contains(price.ToString(), Game.Screen());

		ulong legend = Give(100003);
		TapWarehouseItem(legend);
		Game.Tap("btn_sell");
		// For this item the sale asks first, and btn_1 confirms. The server must then remove the
		// item and add the second price.
		Assert.Contains("Sell the selected items?", Game.Screen());
		Game.Tap("btn_1");
		Assert.True(UntilServer(a => a.FindItem(legend) == null && a.m_info.m_gold == 2 * price));

		ulong locked = Give(200002, 1, item => item.m_isLocked = 1);
		TapWarehouseItem(locked);
		Game.Tap("btn_sell");
		string screen = Game.Screen();
		// The whole screen is passed as the assert message, so a failure shows what was open
		// instead.
		Assert.True(screen.Contains("Unlock the item first."), screen);
		Game.Tap("btn_0");
		Assert.NotNull(OnServer(a => a.FindItem(locked)));
		CloseWindows();

		ulong first = Give(300001);
		ulong second = Give(300005);
		OpenCharacter();
		// tgl_sell turns the warehouse into selection mode: the action button reads Sell, and
		// tapping cells selects them instead of opening the item window.
		Game.Tap("tgl_sell");
		Assert.Equal("Sell", Game.Wait("btn_action").GetComponentInChildren<UILabel>().text);
		TapWarehouseItem(first);
		TapWarehouseItem(second);
		Game.Tap("btn_action");
		Assert.True(UntilServer(a => a.FindItem(first) == null && a.FindItem(second) == null && a.m_info.m_gold == 4 * price));
		Assert.True(Game.Until(() => My.User.m_gold == 4 * price));
	}

	[Fact]
	public void ExtractGivesRefineStones()
	{
		ulong rare = Give(100002);
		// The refine stone count is read before extracting; the extraction must add exactly two on
		// both sides.
		int stones = My.User.GetRefineStoneCount();
		OpenCharacter();
		TapWarehouseItem(rare);
		Game.Tap("btn_extract");
		Assert.True(Game.Until(() => My.User.GetItemByItemID(rare) == null && My.User.GetRefineStoneCount() == stones + 2));
		Assert.True(OnServer(a => a.FindItem(rare) == null && a.StackCount(AccountState.RefineStoneIndex) == stones + 2));
	}

	[Fact]
	public void IdentifyNeedsAScrollAndRollsTheOptions()
	{
		// Clearing the identified flag makes tapping the item show the scroll prompt instead of
		// the item window.
		ulong unknown = Give(200008, 1, item => item.m_itemBase.m_isIdentifyed = 0);
		OpenCharacter();
		TapWarehouseItem(unknown);
		Assert.Contains("You need a Scroll of Insight", Game.Screen());
		Game.Tap("btn_0");

		// Exactly one scroll is given, so identifying must leave none on the client or on the
		// server, as checked below.
		GiveStack(AccountState.IdentifyScrollIndex, 1);
		TapWarehouseItem(unknown);
		Assert.Contains("Identify this item?", Game.Screen());
		Game.Tap("btn_1");
		Assert.True(Game.Until(() => My.User.GetItemByItemID(unknown).m_identify && Gui.ItemWindow != null));
		Assert.Contains("[root item] Dragonscale Mail", Game.Screen());
		KItem item = My.User.GetItemByItemID(unknown);
		Assert.Equal(2, item.m_options.Count);
		// The two options' first values must fall in 5–10 and 50–100, the ranges this test expects
		// for that item's rolled options.
		Assert.InRange((int)item.m_options[0].m_values[0], 5, 10);
		Assert.InRange((int)item.m_options[1].m_values[0], 50, 100);
		Assert.Null(My.User.GetItemByItemIndex((int)AccountState.IdentifyScrollIndex));
		Assert.Equal(0, OnServer(a => a.StackCount(AccountState.IdentifyScrollIndex)));
	}

	[Fact]
	public void LockAndUnlock()
	{
		ulong id = Give(200004);
		OpenCharacter();
		TapWarehouseItem(id);
		Game.Tap("lock");
		// The server must take the lock first, and the client must then show it; the second tap
		// must undo both.
		Assert.True(UntilServer(a => a.FindItem(id).m_isLocked == 1));
		Assert.True(Game.Until(() => My.GetItemByItemID(id).m_isLock));
		Game.Tap("lock");
		Assert.True(UntilServer(a => a.FindItem(id).m_isLocked == 0));
		Assert.True(Game.Until(() => !My.GetItemByItemID(id).m_isLock));
	}

	[Fact]
	public void BuyAPresetSlotThenSwitchPresets()
	{
		SetPurse(0, 200);
		OpenCharacter();
		// The button for buying the next preset is named 2000 plus the current preset count
		// (compare the 2000 + presets tap below), so with one preset it is 2001.
		Game.Tap("2001");
		Assert.Contains("[root buy_slot]", Game.Screen());
		Game.Tap("btn_ok");
		// The 200 diamonds set above must be used up exactly, and the hero must have two presets.
		Assert.True(UntilServer(a => a.m_hero.m_presetCount == 2 && a.m_info.m_cash == 0));
		Assert.True(Game.Until(() => My.ChampInfo.m_presetCount == 2 && My.User.m_diamond == 0));

		Game.Tap("preset_tab/2");
		Assert.True(Game.Until(() => My.ChampInfo.PresetIndex == 2));
		Assert.Equal(2, OnServer(a => a.m_hero.m_selectedPresetIndex));
		// A newly bought preset holds no equipment, so no weapon shows; switching back to preset 1
		// brings the weapon back.
		Assert.Null(My.ChampInfo.GetEquipWeaponItem());
		Game.Tap("preset_tab/1");
		Assert.True(Game.Until(() => My.ChampInfo.PresetIndex == 1 && My.ChampInfo.GetEquipWeaponItem() != null));
	}

	[Fact]
	public void BuyWarehouseSpace()
	{
		SetPurse(0, 100);
		OpenCharacter();
		int slots = My.User.m_warehouseCount;
		// The buy buttons follow the five page tabs under pos_tab_slot and are renamed to their
		// shop index; the one for the next page is shown.
		Transform tabs = Game.Wait("pos_tab_slot").transform;
		GameObject buy = null;
		// Children from index 5 on are the buy buttons. The last active one is kept, and the
		// assert fails if none is active.
		for (int i = 5; i < tabs.childCount; ++i)
			if (tabs.GetChild(i).gameObject.activeInHierarchy)
				buy = tabs.GetChild(i).gameObject;
		Assert.True(UICamera.SendClick(buy));
		Game.Frames(10);
		Assert.Contains("Buy more warehouse space?", Game.Screen());
		Game.Tap("btn_1");
		// One purchase must add 30 slots on both sides and open a second page.
		Assert.True(Game.Until(() => My.User.m_warehouseCount == slots + 30));
		Assert.Equal(slots + 30, OnServer(a => a.m_info.m_storageCount));
		Assert.Contains("Page 2", Game.Screen());
	}

	[Fact]
	public void TravelBagMovesToTheWarehouseAndBuysABagSlot()
	{
		SetPurse(0, 20);
		// Setting m_inTravelBag puts the item in the bag, so it shows there as item_0, the only
		// bag item.
		ulong id = Give(200009, 1, item => item.m_inTravelBag = 1);
		Game.Tap("btn_bag");
		Assert.Contains("[root inventory]", Game.Screen());
		Game.Tap("item_0");
		Game.Tap("btn_put_warehouse");
		Assert.True(Game.Until(() => My.User.GetItemByItemID(id) != null && My.ChampInfo.m_inventory.Count == 0));
		Assert.Equal(0, OnServer(a => (int)a.FindItem(id).m_inTravelBag));

		// A consumable joins its warehouse stack, which the enchant and soul-stone steps read.
		ulong stack = Give(900102, 2);
		// A stack of 2 in the warehouse plus 3 of the same index in the bag must merge into 5. The
		// bag item's own id then disappears on the client.
		ulong stones = Give(900102, 3, item => item.m_inTravelBag = 1);
		Game.Tap("btn_bag");
		Game.Tap("item_0");
		Game.Tap("btn_put_warehouse");
		Assert.True(Game.Until(() => My.User.GetItemByItemID(stack) != null && My.User.GetItemByItemID(stack).m_count == 5 && My.ChampInfo.m_inventory.Count == 0));
		Assert.Null(My.User.GetItemByItemID(stones));
		Assert.Equal(5, OnServer(a => a.StackCount(900102)));

		Give(200012, 1, item => item.m_inTravelBag = 1);
		Game.Tap("btn_bag");
		int slots = My.ChampInfo.m_bagSlotCount;
		Game.Tap("btn_buy");
		Assert.Contains("[root buy_slot]", Game.Screen());
		Game.Tap("btn_ok");
		// The 20 diamonds set at the start must buy exactly one bag slot and be used up.
		Assert.True(Game.Until(() => My.ChampInfo.m_bagSlotCount == slots + 1 && My.User.m_diamond == 0));
		Assert.Equal(slots + 1, OnServer(a => a.m_hero.m_travelBagSlotCount));
	}

	[Fact]
	public void OpenOneRandomBoxOrAllOfThem()
	{
		SetPurse(0, 0);
		ulong first = Give(27);
		ulong second = Give(27);
		ulong third = Give(27);
		OpenCharacter();
		TapWarehouseItem(first);
		Assert.Contains("Open all of them? (Cancel opens one.)", Game.Screen());
		// With three boxes held, the first tap asks whether to open all; btn_2 opens just one. The
		// reward must appear as gold or as a stack of index 900004.
		Game.Tap("btn_2");
		Assert.True(UntilServer(a => a.FindItem(first) == null));
		Assert.True(Game.Until(() => My.User.GetItemByItemID(first) == null && Gui.ItemWindow != null));
		Assert.True(OnServer(a => a.m_info.m_gold > 0 || a.StackCount(900004) > 0));
		CloseWindows();

		OpenCharacter();
		TapWarehouseItem(second);
		// This time btn_1 opens all the rest, so the second and third boxes must both go, and the
		// client's gold must match the server's.
		Game.Tap("btn_1");
		Assert.True(UntilServer(a => a.FindItem(second) == null && a.FindItem(third) == null));
		Assert.True(Game.Until(() => My.User.GetItemByItemIndex(27) == null && My.User.m_gold == OnServer(a => a.m_info.m_gold)));
	}

	[Fact]
	public void RefineWithGoldOnceTenTimesAndWithStonesToTheMax()
	{
		// Gold covers RefinePrice(1) through RefinePrice(11): one step from level 1 to 2, then ten
		// steps ending at level 12, which leaves exactly 0.
		int cost = 0;
		for (int level = 1; level <= 11; ++level)
			cost += AccountState.RefinePrice(level);
		SetPurse(cost, 0);
		ulong id = Give(100004);
		OpenCharacter();
		TapWarehouseItem(id);
		Game.Tap("window1/btn_refine");
		Assert.Contains("[root refine]", Game.Screen());
		Game.Tap("btn_gold_refine_1");
		Assert.True(Game.Until(() => My.GetItemByItemID(id).m_level == 2 && My.User.m_gold == cost - AccountState.RefinePrice(1)));
		Game.Tap("btn_gold_refine_10");
		Assert.True(Game.Until(() => My.GetItemByItemID(id).m_level == 12 && My.User.m_gold == 0));
		// After these steps the client shows level 12 while the server holds m_itemLevel 11.
		Assert.Equal(11, OnServer(a => a.FindItem(id).m_itemLevel));

		// With no gold left, the next refine must be refused with a message, and btn_0 closes it.
		Game.Tap("btn_gold_refine_1");
		Assert.Contains("Not enough gold.", Game.Screen());
		Game.Tap("btn_0");

		GiveStack(AccountState.RefineStoneIndex, 3);
		int stones = My.User.GetRefineStoneCount();
		// Redraws the refine window, which was already open when the stones arrived.
		Gui.RefineWindow.UpdateWindow();
		Game.Tap("btn_stone_refine_max");
		// Refining to the maximum must use every stone at one level each, ending at 12 plus the
		// stone count.
		Assert.True(Game.Until(() => My.GetItemByItemID(id).m_level == 12 + stones && My.User.GetRefineStoneCount() == 0));
		Assert.Equal(0, OnServer(a => a.StackCount(AccountState.RefineStoneIndex)));
	}

	[Fact]
	public void MasteryEnchantsOnceAndToTheMax()
	{
		lock (m_game.Server.State.SyncRoot)
		{
			// The hero is raised to level 3 on the server and sent to the client before any
			// enchanting; the armor mastery then reaches level 3.
			Account.m_hero.m_heroLevel = 3;
			Account.m_session.PushHeroInfo();
		}
		Assert.True(Game.Until(() => My.ChampInfo.m_level == 3));
		// 800 gold in total must be used up exactly by the one weapon step and the three armor
		// steps (the armor check requires 0 gold), and all five stones must be spent.
		SetPurse(100 + 100 + 200 + 400, 0);
		GiveStack(AccountState.EnchantStoneIndex, 5);
		OpenCharacter();
		Game.Tap("btn_mastery");
		Assert.Contains("[root mastery]", Game.Screen());
		Game.Tap("weapon_mastery/btn_enchant");
		Assert.True(Game.Until(() => My.ChampInfo.GetEnchantLevel(eITEM_CATEGORY.WEAPON) == 1));
		Assert.Equal(1, OnServer(a => a.m_hero.m_enchantInfo.m_weaponMastery));
		Game.Tap("armor_mastery/btn_enchant_max");
		Assert.True(Game.Until(() => My.ChampInfo.GetEnchantLevel(eITEM_CATEGORY.WEAR) == 3 && My.User.m_gold == 0));
		Assert.True(OnServer(a => a.m_hero.m_enchantInfo.m_armorMastery == 3 && a.StackCount(AccountState.EnchantStoneIndex) == 0));
		Assert.Contains("Level 3", Game.Screen());
	}

	[Fact]
	public void BatchSellAndExtractByGrade()
	{
		ulong rare1 = Give(200002);
		ulong rare2 = Give(200002);
		ulong legend = Give(200008);
		ulong locked = Give(200002, 1, item => item.m_isLocked = 1);
		OpenCharacter();
		Game.Tap("tgl_sell");
		Game.Tap("btn_batch");
		Assert.Contains("[root batch] Sell by grade", Game.Screen());
		// Only the rare grade is switched on, so the two unlocked items of that index must be
		// sold. The legend item stays, and so does the locked item of the same index.
		SetToggle("pos_extract/normal", false);
		SetToggle("pos_extract/rare", true);
		SetToggle("pos_extract/legend", false);
		SetToggle("pos_extract/set", false);
		Game.Tap("btn_ok");
		Assert.True(UntilServer(a => a.FindItem(rare1) == null && a.FindItem(rare2) == null));
		Assert.True(OnServer(a => a.FindItem(legend) != null && a.FindItem(locked) != null));
		Assert.True(Game.Until(() => My.User.GetItemByItemID(rare1) == null && My.User.GetItemByItemID(legend) != null));

		ulong ring = Give(300008);
		// The stone count before extracting, so the batch must raise it. The legend and locked
		// items must survive this batch too.
		int stones = OnServer(a => a.StackCount(AccountState.RefineStoneIndex));
		Game.Tap("tgl_extract");
		Game.Tap("btn_batch");
		Assert.Contains("[root batch] Extract by grade", Game.Screen());
		SetToggle("pos_extract/normal", false);
		SetToggle("pos_extract/rare", true);
		SetToggle("pos_extract/legend", false);
		SetToggle("pos_extract/set", false);
		Game.Tap("btn_ok");
		Assert.True(UntilServer(a => a.FindItem(ring) == null && a.StackCount(AccountState.RefineStoneIndex) > stones));
		Assert.True(OnServer(a => a.FindItem(legend) != null && a.FindItem(locked) != null));
	}

	[Fact]
	public void BatchIdentifyByGradeTakesAsManyAsTheScrolls()
	{
		// Three unidentified items of one index and one of another. With two scrolls, exactly two
		// of the three can be identified, and the other item, left out of the toggles, must stay
		// unidentified.
		ulong[] rares = { Give(200002, 1, item => item.m_itemBase.m_isIdentifyed = 0), Give(200002, 1, item => item.m_itemBase.m_isIdentifyed = 0), Give(200002, 1, item => item.m_itemBase.m_isIdentifyed = 0) };
		ulong legend = Give(200008, 1, item => item.m_itemBase.m_isIdentifyed = 0);
		GiveStack(AccountState.IdentifyScrollIndex, 2);
		OpenCharacter();
		Game.Tap("tgl_identify");
		Game.Tap("btn_batch");
		Assert.Contains("[root batch] Identify all", Game.Screen());
		SetToggle("pos_other/rare", true);
		SetToggle("pos_other/legend", false);
		SetToggle("pos_other/set", false);
		Game.Tap("btn_ok");
		Assert.True(UntilServer(a => a.StackCount(AccountState.IdentifyScrollIndex) == 0));
		Assert.Equal(2, OnServer(a => Array.FindAll(rares, id => a.FindItem(id).m_itemBase.m_isIdentifyed == 1).Length));
		Assert.Equal(0, OnServer(a => a.FindItem(legend).m_itemBase.m_isIdentifyed));
		Assert.True(Game.Until(() => My.User.GetItemByItemIndex((int)AccountState.IdentifyScrollIndex) == null));
	}

	[Fact]
	public void TheSwordTakesBackItsActionsFromTheRifle()
	{
		KChampion hero = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		ulong sword = My.ChampInfo.GetEquipWeaponItem().m_ID;
		// The hero's action index while the sword is worn. Equipping another weapon must change
		// it, and equipping the sword again must restore exactly this value.
		int swordActions = hero.ActionIndex;
		ulong rifle = Give(100004);
		OpenCharacter();
		TapWarehouseItem(rifle);
		Game.Tap("window1/btn_equip");
		Assert.True(Game.Until(() => My.ChampInfo.GetEquipWeaponItem().m_ID == rifle));
		Assert.NotEqual(swordActions, hero.ActionIndex);
		CloseWindows();

		OpenCharacter();
		TapWarehouseItem(sword);
		Game.Tap("window1/btn_equip");
		Assert.True(Game.Until(() => My.ChampInfo.GetEquipWeaponItem().m_ID == sword));
		Assert.Equal(swordActions, hero.ActionIndex);
	}

	[Fact]
	public void EvolveAMaxLevelItemThatKilledEnough()
	{
		ulong sword = My.ChampInfo.GetEquipWeaponItem().m_ID;
		// The setup gives the item level 9 and 100 kills, which this test expects to make the
		// evolve button appear once it is worn.
		ulong fang = Give(100006, 1, item => { item.m_itemLevel = 9; item.m_killedMonsterCount = 100; });
		OpenCharacter();
		TapWarehouseItem(fang);
		Game.Tap("window1/btn_equip");
		Assert.True(Game.Until(() => My.ChampInfo.GetEquipWeaponItem().m_ID == fang));

		Game.Tap("equip_0");
		Game.Wait("btn_evo");
		Game.Tap("btn_evo");
		// Evolving must change the item's index to 100007 on the server, and the worn weapon must
		// show that index on the client.
		Assert.True(UntilServer(a => a.FindItem(fang).m_itemBase.m_itemIndex == 100007));
		Assert.True(Game.Until(() => My.ChampInfo.GetEquipWeaponItem().m_index == 100007));
		CloseWindows();

		// Wearing the starting sword again leaves later tests in the shared game with the weapon
		// they expect.
		OpenCharacter();
		TapWarehouseItem(sword);
		Game.Tap("window1/btn_equip");
		Assert.True(Game.Until(() => My.ChampInfo.GetEquipWeaponItem().m_ID == sword));
	}

	[Fact]
	public void CubeMixesThreeItemsIntoAHigherGrade()
	{
		ulong[] rings = { Give(300005), Give(300005), Give(300005) };
		// The cube's tutorial (2) is taken as done, so the cube opens without it.
		lock (m_game.Server.State.SyncRoot)
		{
			// The check avoids adding tutorial 2 twice, since the shared account may already have
			// it from an earlier test.
			if (!Account.m_info.m_completeTutorial.Contains(2))
				Account.m_info.m_completeTutorial.Add(2);
			AccountInfo info = Account.m_info;
			// The whole account info is sent so the client learns that the tutorial is complete,
			// which the next wait checks.
			Account.m_session.Push(HS_C_Packet.HS_C_Protocol.HS2C_GET_MY_ACCOUNT_INFO, new HS_C_Packet.PKT_HS2C_GET_MY_ACCOUNT_INFO(ref info).Serialize);
		}
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KTutorialManager>.Instance.IsCompleteTutorial(2)));
		m_game.Reach(1);		// the cube opens on floor 1
		Game.Tap("btn_cube");
		Assert.NotNull(Gui.CubeWindow);
		Game.Tap("ACCESSORY");
		for (int i = 0; i < rings.Length; ++i)
			TapItemCell(Gui.CubeWindow, rings[i]);
		Game.Tap("btn_mix");
		Assert.True(UntilServer(a => Array.TrueForAll(rings, id => a.FindItem(id) == null)));
		Assert.True(Game.Until(() => Gui.ItemWindow != null, 10));
		// The ring taken is the last one, of ring type, in the server's item collection as
		// enumerated. It must be of legend class and known to the client.
		W2Item mixed = OnServer(a => new List<W2Item>(a.m_items.Values).FindLast(item => item.m_itemBase.m_itemType == (ushort)eITEM_TYPE.RING));
		Assert.Equal((ushort)eITEM_CLASS.LEGEND, mixed.m_itemBase.m_itemClass);
		Assert.NotNull(My.User.GetItemByItemID(mixed.m_itemBase.m_itemId));
		Assert.True(Array.TrueForAll(rings, id => My.User.GetItemByItemID(id) == null));
	}

	[Fact]
	public void BoastAnItemInChatAndViewIt()
	{
		OpenCharacter();
		Game.Tap("equip_0");
		Game.Tap("window2/btn_boast");
		KCellChat line = null;
		// The boast line is the active chat cell holding a button whose name parses as an integer.
		// Its button, found again below, opens the item view.
		Assert.True(Game.Until(() => (line = Array.Find(UnityEngine.Object.FindObjectsOfType<KCellChat>(), c => c.gameObject.activeInHierarchy && Array.Exists(c.GetComponentsInChildren<UIButton>(), b => int.TryParse(b.name, out _)))) != null));
		// The windows are closed before the chat line's button is clicked.
		CloseWindows();
		UIButton bg = Array.Find(line.GetComponentsInChildren<UIButton>(), b => int.TryParse(b.name, out _));
		Assert.True(UICamera.SendClick(bg.gameObject));
		Game.Frames(10);
		Assert.NotNull(Gui.ItemBoastWindow);
		// The view's title must match the name built from the worn weapon's data, with 0 as the
		// second argument.
		Assert.Contains("[root item] " + KItem.GetItemName(KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(My.ChampInfo.GetEquipWeaponItem().m_index), 0), Game.Screen());
	}

	// ---- The rules the jobs rest on ----

	static KDataManager Data
	{
		get { return KMonoSingletonGeneratable<KDataManager>.Instance; }
	}

	static KItem VirtualItem(int itemIndex)
	{
		// Makes a level-1 item from an index without adding it to any account.
		return KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(itemIndex, 1);
	}

	/// <summary>
	/// The hero's sheet with only these items worn (what the item window compares with).
	/// </summary>
	static KUnitAbility SheetWith(params KItem[] items)
	{
		KCompareCharacterInfo sheet = new KCompareCharacterInfo();
		// The sheet starts from the hero's own status, so only the items passed in make a
		// difference. Init runs after every Equip so the ability reflects them all.
		sheet.m_status = My.ChampInfo.m_status;
		for (int i = 0; i < items.Length; ++i)
			sheet.Equip((eITEM_SLOT)items[i].m_slotIndex, items[i]);
		sheet.Init();
		return sheet.m_ability;
	}

	[Fact]
	public void GeneratedRareItemsRollTwoGroupsOfOptionsTheTypeAllows()
	{
		// Generation is random, so twenty items are rolled. Each must be rare, with 2 to 6
		// options, every option allowed on weapons, no option type repeated, and each first value
		// within the option's rounded-up min and max.
		for (int n = 0; n < 20; ++n)
		{
			KItem item = new KWeaponItem();
			item.m_level = 1;
			KMonoSingletonGeneratable<KItemGenerator>.Instance.GenerateItem(eITEM_CLASS.RARE, eITEM_TYPE.WEAPON, ref item);
			Assert.Equal(eITEM_CLASS.RARE, Data.GetItemData(item.m_index).m_class);
			Assert.InRange(item.m_options.Count, 2, 6);
			List<eOPTION_TYPE> types = new List<eOPTION_TYPE>();
			for (int i = 0; i < item.m_options.Count; ++i)
			{
				KOptionData option = Data.GetOptionData((int)item.m_options[i].m_index);
				Assert.True(option.m_possibleClass[(int)eITEM_TYPE.WEAPON]);
				Assert.DoesNotContain(option.m_type, types);
				types.Add(option.m_type);
				Assert.InRange((float)item.m_options[i].m_values[0], (float)Math.Ceiling(option.m_min[0]), (float)Math.Ceiling(option.m_max[0]));
			}
		}
		// A dropped consumable needs no identifying; dropped gear does.
		Assert.True(KMonoSingletonGeneratable<KItemGenerator>.Instance.AcquireItem(12, eITEM_CLASS.NORMAL).m_identify);
		Assert.False(KMonoSingletonGeneratable<KItemGenerator>.Instance.AcquireItem(2, eITEM_CLASS.RARE).m_identify);
	}

	[Fact]
	public void GeneratedLegendItemsCarryTheirTableOptionsRolledInRange()
	{
		for (int n = 0; n < 20; ++n)
		{
			KItem item = new KWeaponItem();
			item.m_level = 1;
			KMonoSingletonGeneratable<KItemGenerator>.Instance.GenerateItem(eITEM_CLASS.LEGEND, eITEM_TYPE.WEAPON, ref item);
			KItemData data = Data.GetItemData(item.m_index);
			Assert.Equal(eITEM_CLASS.LEGEND, data.m_class);
			Assert.Equal(eITEM_TYPE.WEAPON, data.m_type);
			// A legend item's options must be exactly its table's options, in the same order, with
			// each value rolled within range.
			Assert.Equal(data.m_options.Count, item.m_options.Count);
			for (int i = 0; i < item.m_options.Count; ++i)
			{
				KOptionData option = Data.GetOptionData(data.m_options[i]);
				Assert.Equal(option.m_index, (int)item.m_options[i].m_index);
				Assert.InRange((float)item.m_options[i].m_values[0], (float)Math.Ceiling(option.m_min[0]), (float)Math.Ceiling(option.m_max[0]));
			}
		}
		// A made item's base value is the level table's weapon value at its level.
		KItem made = KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(100002, 5);
		// Client data and the server's level table must give the same value at level 5.
		Assert.Equal(Data.GetPerformance(5).m_weapon, (int)made.m_performanceValue);
		Assert.Equal(AccountState.LevelTableValue(5, "m_weapon"), (int)made.m_performanceValue);
	}

	[Fact]
	public void StatsSumTheItemsTheirOptionsAndSetBonuses()
	{
		// With nothing worn, the sheet gives the baseline the other sheets are compared with.
		KUnitAbility bare = SheetWith();
		KUnitAbility armor = SheetWith(VirtualItem(200001));
		Assert.True(armor.Defense > bare.Defense);

		// An ADD_STR option adds strength on top of the item.
		KItem strong = VirtualItem(200001);
		KItemData data = Data.GetItemData(200001);
		KOptionData strData = Data.GetOptionData(5);
		KOption option;
		// The option is built for the option data's type, given its index and two values (80 and
		// 0), and initialised against the item data before being added. InitItem then recomputes
		// the item with it.
		KOptionGenerator.GenerateOption(strData.m_type, out option);
		option.m_index = strData.m_index;
		option.m_values.Add(80);
		option.m_values.Add(0);
		option.Init(null, data, strong);
		strong.m_options.Add(option);
		strong.InitItem(data);
		Assert.True(SheetWith(strong).m_itemSTR > armor.m_itemSTR);

		// The Warden set: the third piece brings the 3-piece DEF_PER bonus on top of its own
		// value, so defense rises although the ring itself gives none.
		KUnitAbility twoPieces = SheetWith(VirtualItem(100005), VirtualItem(200007));
		KUnitAbility ringAlone = SheetWith(VirtualItem(300004));
		KUnitAbility threePieces = SheetWith(VirtualItem(100005), VirtualItem(200007), VirtualItem(300004));
		// The ring alone adds no defense over the bare sheet, so the rise with three pieces comes
		// from the set bonus.
		Assert.Equal(bare.Defense, ringAlone.Defense);
		Assert.True(threePieces.Defense > twoPieces.Defense);
	}

	[Fact]
	public void RefineAndEnchantCostsAreTheLevelTablesOnBothSides()
	{
		// For levels 0 to 20, the client's refine price and enchant costs must equal the server's
		// tables.
		for (int level = 0; level <= 20; ++level)
		{
			Assert.Equal(AccountState.RefinePrice(level), Data.GetPriceItemGlow(level));
			KEnchantData enchant = Data.GetEnchantDataByLevel(level);
			Assert.Equal(AccountState.LevelTableValue(level, "m_priceGold"), enchant.m_priceGold);
			Assert.Equal(AccountState.LevelTableValue(level, "m_priceStone"), enchant.m_priceStone);
		}

		// The refine window prices one step at the item's level and ten steps as the sum of the next ten.
		SetPurse(0, 0);
		// With m_itemLevel 4, one step is priced at GetPriceItemGlow(5) and ten steps at levels 5
		// through 14, both shown in the same format as the window.
		ulong id = Give(200013, 1, item => item.m_itemLevel = 4);
		OpenCharacter();
		TapWarehouseItem(id);
		Game.Tap("window1/btn_refine");
		int ten = 0;
		for (int level = 5; level < 15; ++level)
			ten += Data.GetPriceItemGlow(level);
		string screen = Game.Screen();
		Assert.Contains(KString.FormatSubstring("{0:N}", ".", Data.GetPriceItemGlow(5)), screen);
		Assert.Contains(KString.FormatSubstring("{0:N}", ".", ten), screen);
	}

	[Fact]
	public void TheClientRefusesWithoutMoneyWithoutRoomAndForLockedItems()
	{
		// Not enough diamonds for the next preset: a message and no request.
		SetPurse(0, 0);
		int presets = OnServer(a => a.m_hero.m_presetCount);
		OpenCharacter();
		// With no diamonds, the next preset's button (2000 plus the count) leads to a refusal
		// instead of a purchase.
		Game.Tap((2000 + presets).ToString());
		Game.Tap("btn_ok");
		Assert.Contains("Not enough diamonds.", Game.Screen());
		Game.Tap("btn_0");
		// Twenty frames give any request time to reach the server, so an unchanged preset count
		// shows that no request was sent.
		Game.Frames(20);
		Assert.Equal(presets, OnServer(a => a.m_hero.m_presetCount));
		CloseWindows();

		// A locked item cannot be extracted.
		ulong locked = Give(300002, 1, item => item.m_isLocked = 1);
		OpenCharacter();
		TapWarehouseItem(locked);
		Game.Tap("btn_extract");
		Assert.Contains("Unlock the item first.", Game.Screen());
		Game.Tap("btn_0");
		Assert.NotNull(OnServer(a => a.FindItem(locked)));
		CloseWindows();

		// A full warehouse takes nothing off.
		int storage = OnServer(a => a.m_info.m_storageCount);
		lock (m_game.Server.State.SyncRoot)
		{
			// Capacity is lowered by the free slots so the warehouse is exactly full; for example,
			// 60 slots with 5 free become 55.
			Account.m_info.m_storageCount = Account.m_info.m_storageCount - Account.FreeWarehouseSlots();
			AccountInfo info = Account.m_info;
			Account.m_session.Push(HS_C_Packet.HS_C_Protocol.HS2C_GET_MY_ACCOUNT_INFO, new HS_C_Packet.PKT_HS2C_GET_MY_ACCOUNT_INFO(ref info).Serialize);
		}
		Assert.True(Game.Until(() => My.User.IsFullWarehouse()));
		ulong weapon = My.ChampInfo.GetEquipWeaponItem().m_ID;
		OpenCharacter();
		Game.Tap("equip_0");
		// Unequipping would move the weapon into the full warehouse, so it must be refused, and
		// the server must still show the weapon as worn.
		Game.Tap("btn_equip");
		Assert.Contains("Your warehouse is full.", Game.Screen());
		Game.Tap("btn_0");
		Assert.NotEqual(0, OnServer(a => (int)a.FindItem(weapon).m_equipSlot));
		lock (m_game.Server.State.SyncRoot)
		{
			// The capacity is put back and sent to the client, so later tests in the shared game
			// have room again.
			Account.m_info.m_storageCount = storage;
			AccountInfo info = Account.m_info;
			Account.m_session.Push(HS_C_Packet.HS_C_Protocol.HS2C_GET_MY_ACCOUNT_INFO, new HS_C_Packet.PKT_HS2C_GET_MY_ACCOUNT_INFO(ref info).Serialize);
		}
		Assert.True(Game.Until(() => !My.User.IsFullWarehouse()));
	}
}
