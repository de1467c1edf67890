using System;
using System.Collections.Generic;
using System.Linq;
using Server;
using TypeDefine;
using UnityEngine;
using Xunit;

/// <summary>
/// The account of the rune tests: the tutorials of the rune, cube and item book windows done, a
/// warehouse page, rune letters, a rune, items for the item book and the rune word, soul stones,
/// diamonds, gold, mileage points and a costume.
/// </summary>
public class RuneFixture : LobbyFixture
{
	public const int KA = 600001, LO = 600002, MI = 600003, NE = 600004, SU = 600005;

	public RuneFixture()
	{
		Reach(2);		// a player who has climbed to the runes and the cube (content locks)
	}

	protected override void Seed(AccountState account)
	{
		account.m_info.m_completeTutorial.AddRange(new uint[] { 2, 3, 4, 7 });
		account.m_info.m_storageCount = WorldDefine.WAREHOUSE_SLOT_MAX_COUNT;
		account.m_info.m_cash = 1000;
		account.m_info.m_gold = 100000;
		account.m_info.m_vPoint = 60000;		// 600 mileage points
		account.m_info.m_runePageCount = 1;
		account.AddRuneLetters(KA, 3);
		account.AddRuneLetters(LO, 2);
		account.AddRuneLetters(MI, 2);
		account.AddRuneLetters(NE, 1);
		account.AddRuneLetters(SU, 2);
		account.CreateItem(700001, 1, 1);		// Rune of Might (slot 1)
		account.CreateItem(100003, 1, 1);		// Flame Edge, which takes the word Blazing Blade
		account.CreateItem(200006, 1, 1);		// Feather Wings, item book entry 2 (DEF_PER 5)
		account.CreateItem(900102, 8, 1);		// Battle Hound soul stones (3 make it)
		account.AddCostume(5001);
	}
}

/// <summary>
/// Runes (combine, wear, buy a slot, rune words on items), the item book, the mileage
/// buff window, mercenaries and costumes, from the lobby; and the rules they rest on.
/// </summary>
public class RuneTests : IClassFixture<RuneFixture>
{
	readonly RuneFixture m_game;

	public RuneTests(RuneFixture game)
	{
		m_game = game;
		// Each job starts from the lobby: close what an earlier one left open.
		for (int i = 0; i < 10; ++i)
			KMonoSingletonGeneratable<KGUI>.Instance.PopWindow();
		KMonoSingletonGeneratable<KGUI>.Instance.PopAllTutoWindow();
		Game.Frames(2);
		EngineLoop.Exceptions.Clear();
	}

	static KUser User
	{
		get { return KMonoSingletonGeneratable<KMy>.Instance.User; }
	}

	AccountState Account
	{
		get { return m_game.Server.State.FindAccount(m_game.Account); }
	}

	/// <summary>
	/// Clicks the active item cell under the container that shows an item of this index.
	/// </summary>
	static void TapItem(string container, int itemIndex)
	{
		KItemButton found = null;
		Assert.True(Game.Until(() => (found = Game.Wait(container).GetComponentsInChildren<KItemButton>()
			.FirstOrDefault(b => b.gameObject.activeInHierarchy && b.m_item != null && b.m_item.m_index == itemIndex)) != null), "no item " + itemIndex + " in " + container + "\n" + Game.Screen());
		Assert.True(UICamera.SendClick(found.gameObject));
		Game.Frames(10);
	}

	/// <summary>
	/// Clicks the active object of that name whose label (its own or a child's) reads caption.
	/// </summary>
	static void TapCaptioned(string name, string caption)
	{
		GameObject found = null;
		Assert.True(Game.Until(() => (found = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
			.FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponentsInChildren<UILabel>().Any(l => l.text == caption))) != null && UICamera.SendClick(found)), "no " + caption + " button " + name + "\n" + Game.Screen());
		Game.Frames(10);
	}

	/// <summary>
	/// Waits until the condition holds and the request's reply has been handled.
	/// </summary>
	static void Until(Func<bool> condition)
	{
		Assert.True(Game.Until(() => condition() && PelveVio.TransactionTaskManager.Instance.GetWaitingTransactionTask() == null), Game.Screen());
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void Job42CombinesRuneLettersInTheMixTabAndTheRuneBook()
	{
		Game.Tap("btn_rune");
		Game.Tap("btn_hint");
		Assert.Contains("[root runebook_hint] Runes you have found", Game.Screen());
		Game.Tap("root runebook_hint/btn_close");

		// The one NE goes into the mix once, also after the mix tab is chosen again.
		TapItem("pos_rune_storage", RuneFixture.NE);
		Game.Tap("RUNE_MIX");
		TapItem("pos_rune_storage", RuneFixture.NE);
		Assert.Equal(1, Game.Wait("rune_slot").GetComponentsInChildren<KItemButton>().Count(b => b.gameObject.activeInHierarchy && b.m_item != null && b.m_item.m_index == RuneFixture.NE));
		Game.Tap("RUNE_MIX");

		// The mix tab: SU KA MI NE spell Haste.
		foreach (int letter in new[] { RuneFixture.SU, RuneFixture.KA, RuneFixture.MI, RuneFixture.NE })
			TapItem("pos_rune_storage", letter);
		Game.Tap("btn_runemix");
		Game.Tap("btn_1");
		Until(() => User.m_warehouse.Any(i => i.m_index == 700003));
		Assert.Contains("Rune of Haste", Game.Screen());
		Assert.Null(User.GetRune(RuneFixture.NE));
		Game.Tap("root rune_item_Window/btn_close");

		// The book: only KA LO (Might) can still be made; its maker is its finder.
		Game.Tap("RUNE_BOOK");
		TapCaptioned("btn", "Mix");
		Game.Tap("btn_1");
		Until(() => User.m_warehouse.Count(i => i.m_index == 700001) == 2);
		Assert.Equal(m_game.Nickname, KMonoSingletonGeneratable<TalreLorDataManager>.Instance.GetRuneFinderNick(1));
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(2, Account.m_items.Values.Count(i => i.m_itemBase.m_itemIndex == 700001));
			Assert.Equal(0, Account.RuneLetterCount(RuneFixture.NE));
		}
	}

	[Fact]
	public void Job43WearsAndTakesOffARuneAndBuysARuneSlot()
	{
		Game.Tap("btn_rune");
		Game.Tap("RUNE_EQUIP");
		TapItem("pos_warehouse", 700001);
		Game.Tap("root rune_item_Window/window/btn_equip");
		Until(() => KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipRuneItems.Any(i => i.m_index == 700001));
		lock (m_game.Server.State.SyncRoot)
			Assert.Contains(Account.m_items.Values, i => i.m_itemBase.m_itemIndex == 700001 && i.m_runeSlot == 1);

		TapItem("grid_1", 700001);
		Game.Tap("root rune_item_Window/window/btn_release");
		Until(() => KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipRuneItems.Count == 0);
		Assert.Contains(User.m_warehouse, i => i.m_index == 700001);

		// Slot 1 is owned, so slot 2 (shop row 2101, 200 diamonds) is the one for sale.
		Game.Tap("2101");
		Assert.Contains("[root buy_slot] Buy a new rune slot? | 200 | 1,000", Game.Screen());
		Game.Tap("btn_ok");
		Until(() => User.m_runePageCount == 2 && User.m_diamond == 800);
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(800, Account.m_info.m_cash);
	}

	[Fact]
	public void Job44PutsARuneWordOnAnItemInTheCube()
	{
		Game.Tap("btn_cube");
		Game.Tap("RUNE_ITEM_MIX");
		TapItem("warehouse_slots", 100003);
		Game.Tap("tabs/4");
		foreach (int letter in new[] { RuneFixture.KA, RuneFixture.SU, RuneFixture.LO, RuneFixture.MI })
			TapItem("warehouse_slots", letter);
		Game.Tap("btn_runemix");
		Game.Tap("btn_1");
		Until(() => User.m_warehouse.Any(i => i.m_index == 100003 && i.m_isAncient == 1));
		Assert.Contains("Ancient Flame Edge", Game.Screen());
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Contains(Account.m_items.Values, i => i.m_itemBase.m_itemIndex == 100003 && i.m_isAncient == 1);
			// The maker is the word's finder, which the rune item book shows.
			Assert.Contains(m_game.Server.State.m_runeFinders, f => f.m_buffIndex == 101 && f.m_nickName == Account.m_info.m_name);
		}
	}

	[Fact]
	public void Job45RegistersAnItemInTheItemBookAndTheHeroGetsItsBonus()
	{
		Game.Tap("btn_collect");
		Assert.Contains("Defense : 0 %", Game.Screen());
		TapItem("Item_storage_slots", 200006);
		Game.Tap("btn_register");
		Game.Tap("btn_1");
		Until(() => KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_collectedItemBookInfo.Any(b => b.m_bookIndex == 2));
		Assert.Contains("Defense : 5 %", Game.Screen());
		Assert.DoesNotContain(User.m_warehouse, i => i.m_index == 200006);
		Assert.Single(KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_ItemBookOptions);
		lock (m_game.Server.State.SyncRoot)
			Assert.Contains(Account.m_itemBook, b => b.m_bookIndex == 2);
	}

	[Fact]
	public void Job46ShowsTheMileageBuffOfThePointsReached()
	{
		Game.Tap("btn_mbuff");
		string screen = Game.Screen();
		Assert.Contains("[root mbuff] 600 P | + 2 %", screen);
	}

	[Fact]
	public void Job47MakesGrowsAndTakesAlongABattlePet()
	{
		Game.Tap("btn_mercenary");
		Game.Tap("1002");
		KChampionInfo champ = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
		Until(() => champ.GetAllMercenaryList().Any(m => m.m_unitIndex == 1002));
		ulong id = champ.GetAllMercenaryList().First(m => m.m_unitIndex == 1002).m_mercenaryId;
		Assert.Contains("LV.1 -> LV.2", Game.Screen());

		TapCaptioned(id.ToString(), "Enchant");
		Until(() => champ.GetAllMercenaryList().First(m => m.m_mercenaryId == id).m_level == 2);
		Assert.Equal(99000, User.m_gold);

		// Taken along, the hound stands by the hero in the lobby at the map's battle pet spot.
		TapCaptioned(id.ToString(), "Equip");
		Until(() => KMonoSingletonGeneratable<KActorManager>.Instance.GetEquipBattlePet() != null);
		Assert.Equal(KMonoSingletonGeneratable<KMapManager>.Instance.GetPetTransform(2).position, KMonoSingletonGeneratable<KActorManager>.Instance.GetEquipBattlePet().transform.position);
		lock (m_game.Server.State.SyncRoot)
		{
			W2MercenaryInfo hound = Account.FindMercenary(id);
			Assert.Equal(2, hound.m_level);
			Assert.Equal(2, hound.m_equipSlot);
			Assert.Equal(4, Account.m_items.Values.First(i => i.m_itemBase.m_itemIndex == 900102).m_itemBase.m_itemCount);
		}
	}

	[Fact]
	public void Job48PreviewsWearsTakesOffAndBuysACostume()
	{
		KActorManager actors = KMonoSingletonGeneratable<KActorManager>.Instance;
		KAvatar heroModel = actors.Chamion.GetComponentInChildren<KAvatar>();
		Game.Tap("btn_skin");
		Assert.Contains("Costumes owned : 1", Game.Screen());
		// Only the costume not owned (Knight Plate) offers a preview: the mannequin wears it.
		KAvatar mannequinModel = actors.Mannequin.GetComponentInChildren<KAvatar>();
		Game.Tap("btn_preview");
		Assert.NotSame(mannequinModel, actors.Mannequin.GetComponentInChildren<KAvatar>());

		Game.Tap("btn_equip");
		Until(() => User.m_equipedSkinID != 0);
		Assert.NotSame(heroModel, actors.Chamion.GetComponentInChildren<KAvatar>());
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(1, Account.m_costumes.Single(c => c.m_costumeIndex == 5001).m_equipSlot);

		Game.Tap("btn_back");
		Until(() => User.m_equipedSkinID == 0);
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(0, Account.m_costumes.Single().m_equipSlot);

		// Knight Plate is bought as its package through the store: unpaid, nothing is granted.
		Assert.False(ShopTests.TapStorePurchase("btn_buy").IsSuccess);
		Game.Frames(20);
		lock (m_game.Server.State.SyncRoot)
			Assert.Single(Account.m_costumes);
		AndroidInAppPurchaseManager.TestCompleteNextPurchase();
		Game.Tap("btn_buy");
		Until(() => User.GetSkinInfoByIndex(5002) != null);
		// The window shows it owned once opened again.
		Game.Tap("btn_0");
		Game.Tap("root skin/btn_close");
		Game.Tap("btn_skin");
		Assert.Contains("Costumes owned : 2", Game.Screen());
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(2, Account.m_costumes.Count);
	}

	[Fact]
	public void RuneWordsMatchTheirLettersInOrder()
	{
		List<int> haste = new List<int> { RuneFixture.SU, RuneFixture.KA, RuneFixture.MI, RuneFixture.NE };
		Assert.Equal("3", AccountState.FindRuneWord("RUNECOMBINATIONTABLE", haste)[0]);
		haste.Reverse();
		Assert.Null(AccountState.FindRuneWord("RUNECOMBINATIONTABLE", haste));
		Assert.Null(AccountState.FindRuneWord("RUNECOMBINATIONTABLE", new List<int> { RuneFixture.KA }));
		Assert.Equal("101", AccountState.FindRuneWord("RUNEITEMCOMBINATIONTABLE", new List<int> { RuneFixture.KA, RuneFixture.SU, RuneFixture.LO, RuneFixture.MI })[0]);
	}

	[Fact]
	public void MercenaryGrowthCostsTheGoldAndStonesOfEachLevelPassed()
	{
		long gold;
		int stones;
		Assert.True(AccountState.MercenaryGrowCost(1, 3, out gold, out stones));
		Assert.Equal(1000 + 2000 + 3000, gold);
		Assert.Equal(3, stones);
		Assert.False(AccountState.MercenaryGrowCost(WorldDefine.DUGEON_MAX_FLOOR, 1, out gold, out stones));
	}
}
