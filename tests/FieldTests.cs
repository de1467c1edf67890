using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HS_C_Packet;
using Server;
using TypeDefine;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

/// <summary>
/// Runs a class's tests in the order of their names (J14_..., J15_...), so the jobs follow one
/// another as the player meets them.
/// </summary>
public class ByNameOrderer : ITestCaseOrderer
{
	public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
	{
		List<TTestCase> list = new List<TTestCase>(testCases);
		list.Sort((a, b) => string.CompareOrdinal(a.TestMethod.Method.Name, b.TestMethod.Method.Name));
		return list;
	}
}

/// <summary>
/// From the lobby into the dungeon, where the hero fights by itself: the floor
/// window and the portal scroll, the auto-battle, pick-ups, floor clears and the dungeon's end,
/// auto-extract, the portal home and back, death and revival, auto potions, pause, 3x speed and
/// the floor milestone rewards. Each test starts in the lobby; the helpers below are shared by
/// the classes, one game (login) per class.
/// </summary>
public abstract class FieldTestBase
{
	protected readonly LobbyFixture m_game;

	protected FieldTestBase(LobbyFixture game)
	{
		m_game = game;
		ToLobby();
	}

	protected AccountState Account
	{
		get { return m_game.Server.State.GetOrCreateAccount(m_game.Account); }
	}

	protected static KChampionInfo ChampInfo
	{
		get { return KMonoSingletonGeneratable<KMy>.Instance.ChampInfo; }
	}

	protected static KChampion Champion
	{
		get { return KMonoSingletonGeneratable<KActorManager>.Instance.Chamion; }
	}

	/// <summary>
	/// The floor state machine's state (TalreLorManager keeps it to itself).
	/// </summary>
	protected static eGAME_STATE FloorState
	{
		get { return (eGAME_STATE)typeof(TalreLorManager).GetField("m_currentState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(KMonoSingletonGeneratable<TalreLorManager>.Instance); }
	}

	protected static bool InScene(eSCENE_TYPE scene)
	{
		return KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == scene;
	}

	protected static bool Playing()
	{
		return InScene(eSCENE_TYPE.GAME) && KMonoSingletonGeneratable<KGUI>.Instance.GameWindow != null && FloorState == eGAME_STATE.FLOOR_PLAY;
	}

	/// <summary>
	/// The lobby is up and takes input again (the end of its entry).
	/// </summary>
	protected static bool InLobby()
	{
		return false == (bool)typeof(KSceneManager).GetField("m_isChanging", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(KMonoSingletonGeneratable<KSceneManager>.Instance) && InScene(eSCENE_TYPE.LOBBY) && KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow != null && false == KMonoSingletonGeneratable<KMy>.Instance.User.m_updateWarehouse
			&& false == (bool)typeof(KGUI).GetField("m_blockUIInput", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(KMonoSingletonGeneratable<KGUI>.Instance);
	}

	/// <summary>
	/// The screen and the faults the game logged, for a failed check.
	/// </summary>
	protected static string Report()
	{
		string units = "";
		foreach (KUnit unit in KMonoSingletonGeneratable<KActorManager>.Instance.m_units)
			units += unit.GetType().Name + ":" + unit.CurrentState + ":" + (float)unit.Ablility.m_HP + " ";
		List<string> faults = new List<string>();
		foreach (Exception e in EngineLoop.Exceptions)
		{
			string text = e.ToString();
			if (!faults.Contains(text))
				faults.Add(text);
		}
		units += " map=" + KMonoSingletonGeneratable<KIOSystem>.Instance.CurrentMap + " zone=" + (KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone() != null) + " scene=" + KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() + " floor=" + FloorState + " timeScale=" + Time.timeScale;
		return units + "\n" + Game.Screen() + "\n== faults ==\n" + string.Join("\n", faults.GetRange(0, Math.Min(5, faults.Count)));
	}

	/// <summary>
	/// Back to the lobby from wherever the last test left the game: message boxes answered, the
	/// dungeon left as the player gives up (REQ_RETURN_LOBBY), windows closed.
	/// </summary>
	protected void ToLobby()
	{
		BackToLobby();
		// A revival offer or the way home still pending from the last floor shows up a moment later.
		Game.Frames(90);
		BackToLobby();
	}

	void BackToLobby()
	{
		for (int i = 0; i < 30 && !(InLobby() && Game.Screen().IndexOf("[MSG]") < 0 && OpenWindow() == null); ++i)
		{
			if (KMonoSingletonGeneratable<KGUI>.Instance.PauseWindow)
			{
				Game.Tap("btn_excute");
				continue;
			}
			if (Game.Screen().Contains("[MSG]"))
			{
				Game.Tap(Program.Find("btn_2") != null ? "btn_2" : Program.Find("btn_1") != null ? "btn_1" : "btn_0");
				continue;
			}
			if (InScene(eSCENE_TYPE.GAME) && KMonoSingletonGeneratable<KGUI>.Instance.GameWindow != null && (FloorState == eGAME_STATE.FLOOR_PLAY || FloorState == eGAME_STATE.FLOOR_WAIT || FloorState == eGAME_STATE.FLOOR_TELEPORT) && Champion.CurrentState != eUNIT_STATE.RETURN)
			{
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RETURN_LOBBY();
				Game.Until(InLobby, 20);
				continue;
			}
			if (InLobby() && OpenWindow() != null)
			{
				EngineLoop.PressKey(KeyCode.Escape);
				Game.Frames(10);
				continue;
			}
			Game.Frames(30);
		}
		Assert.True(InLobby(), Report());
	}

	protected static string OpenWindow()
	{
		string[] windows = { "root dungeon", "root inventory", "root shop", "root item" };
		string screen = Game.Screen();
		return Array.Find(windows, w => screen.Contains("[" + w + "]"));
	}

	/// <summary>
	/// The server hands the account items (as a mail or the shop would) and tells the client.
	/// </summary>
	protected void GiveItem(uint itemIndex, int count)
	{
		lock (m_game.Server.State.SyncRoot)
		{
			List<W2Item> items = new List<W2Item> { Account.CreateItem(itemIndex, count, 1) };
			Account.m_session.Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref items).Serialize);
		}
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KMy>.Instance.User.GetItemCountByIndex((int)itemIndex) >= count));
	}

	/// <summary>
	/// The account's top floor as the server sets it after a clear (UPDATE_TOP_FLOOR).
	/// </summary>
	protected void SetTopFloor(int floor)
	{
		lock (m_game.Server.State.SyncRoot)
		{
			Account.m_hero.m_worldInfo.m_topFloor = floor;
			Account.m_session.Push(HS_C_Protocol.HS2C_UPDATE_TOP_FLOOR, new PKT_HS2C_UPDATE_TOP_FLOOR(ref floor).Serialize);
		}
		Assert.True(Game.Until(() => (int)ChampInfo.m_clearFloorNumber == floor));
	}

	protected int ServerCount(int itemIndex)
	{
		lock (m_game.Server.State.SyncRoot)
			return Account.FieldItemCount(itemIndex);
	}

	/// <summary>
	/// The dungeon window, a floor's enter button, then the fight.
	/// </summary>
	protected void EnterFloor(int floor)
	{
		if (KMonoSingletonGeneratable<KMy>.Instance.User.GetPortalCount() < 1)
			GiveItem(KUser.PORTAL_INDEX, 5);
		Game.Tap("btn_battle");
		if (Program.Find(floor.ToString()) == null)
			Game.Tap("btn_l2");
		Game.Tap(floor.ToString());
		Assert.True(Game.Until(Playing, 20), Report());
	}

	/// <summary>
	/// Clears the floor being played: the hero's own fight, then standing in the portal.
	/// </summary>
	protected void ClearFloor()
	{
		int floor = (int)ChampInfo.m_floorNumber;
		Assert.True(Game.Until(() => FloorState == eGAME_STATE.FLOOR_TELEPORT, 30), Report());
		Assert.True(Game.Until(() => Playing() && (int)ChampInfo.m_floorNumber == floor + 1, 30), Report());
	}

	/// <summary>
	/// The floor the lobby's portal button goes back to, as the account's hero record holds it.
	/// </summary>
	protected void SetPortalFloor(int floor)
	{
		lock (m_game.Server.State.SyncRoot)
			Account.m_hero.m_worldInfo.m_portalFloor = floor;
		ChampInfo.m_portalFloor = floor;
	}
}

/// <summary>
/// A hero who has used up the portal scrolls a new account starts with.
/// </summary>
public class SpentScrollsFixture : LobbyFixture
{
	protected override void Seed(AccountState account)
	{
		while (account.FieldTakeOne(KUser.PORTAL_INDEX) != null)
		{
		}
	}
}

/// <summary>
/// The floor window and the portal scroll, the hero's own fight, pick-ups, floor clears and the dungeon's end, in the order the player meets them.
/// </summary>
[TestCaseOrderer("ByNameOrderer", "Game.Tests")]
public class FieldTests : FieldTestBase, IClassFixture<SpentScrollsFixture>
{
	public FieldTests(SpentScrollsFixture game) : base(game)
	{
	}

	[Fact]
	public void J14_WithoutAPortalScrollTheShopOpensWithOneTheFloorIsEntered()
	{
		Game.Tap("btn_battle");
		Assert.Contains("[root dungeon] 1 - 200", Game.Screen());
		Game.Tap("1");
		Assert.Contains(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(34), Game.Screen());
		Game.Tap("btn_0");
		Assert.True(Game.Until(() => !Game.Screen().Contains("[root dungeon]") && Game.Screen().Contains("[root shop")), Report());
		Assert.True(InScene(eSCENE_TYPE.LOBBY));
		ToLobby();

		GiveItem(KUser.PORTAL_INDEX, 5);
		EnterFloor(1);
		Assert.Contains("1F", Game.Screen());
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(1, Account.m_fieldFloor);
	}

	[Fact]
	public void J15_TheHeroFightsByItselfAndTheTouchSpinsTheWhirlwind()
	{
		EnterFloor(1);
		int enemies = KMonoSingletonGeneratable<TalreLorManager>.Instance.GetEnemeyCount();
		bool numbers = false;
		Assert.True(Game.Until(() =>
		{
			numbers |= Game.Screen().Contains("[label] ");
			return (float)Champion.Ablility.m_MP >= DEFINE.REQUIRE_WHIRLWIND_MP && (Champion.CurrentState == eUNIT_STATE.ATTACK || Champion.CurrentState == eUNIT_STATE.TRACE);
		}, 20), Report());

		// Touch and drag: the hero spins under the player's hand and moves the way of the drag.
		EngineLoop.SetMouse(new Vector3(360, 640, 0), true);
		Game.Frames(2);
		EngineLoop.SetMouse(new Vector3(460, 640, 0), true);
		Game.Frames(3);
		Assert.True(Champion.IsWhirlwind(), "down=" + KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown + " state=" + Champion.CurrentState + " mp=" + (float)Champion.Ablility.m_MP + " floor=" + FloorState + "\n" + Report());
		Assert.True(Champion.SkillMoveDirection.magnitude > 0.9f, "the drag does not steer the spin");
		EngineLoop.SetMouse(new Vector3(460, 640, 0), false);
		Game.Frames(3);
		Assert.False(KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown);

		Assert.True(Game.Until(() => { numbers |= Game.Screen().Contains("[label] "); return FloorState == eGAME_STATE.FLOOR_TELEPORT; }, 30), Report());
		Assert.True(numbers, "no damage numbers were shown");
		Assert.True(enemies > 0);
		Assert.Equal(0, KMonoSingletonGeneratable<TalreLorManager>.Instance.GetEnemeyCount());
		Assert.True(ChampInfo.m_monsterKillInfo.m_monsterKill >= enemies);
	}

	[Fact]
	public void J16_GoldAndItemsArePickedUpIntoTheBag()
	{
		EnterFloor(1);
		int bagBefore;
		lock (m_game.Server.State.SyncRoot)
			bagBefore = Account.TravelBagItemCount();
		Assert.True(Game.Until(() => FloorState == eGAME_STATE.FLOOR_TELEPORT, 30), Report());
		// What lies on the floor is picked up on the way to the portal.
		Assert.True(Game.Until(() => FloorState == eGAME_STATE.FLOOR_CLEAR, 30), Report());
		int gold = ChampInfo.m_gainGold;
		int items = ChampInfo.m_floorInventory.Count;
		// Rune letters go to the server's letters, not the bag.
		int letters = ChampInfo.m_floorInventory.FindAll(i => i.m_type == eITEM_TYPE.RUNE).Count;
		Assert.True(gold > 0, Report());
		Assert.True(items > 0, Report());
		Assert.Contains(KString.FormatSubstring("{0:N}", ".", (int)ChampInfo.m_pickupGold), Game.Screen());

		// The floor report puts them in the server's travel bag, and the bag comes back with ids.
		Assert.True(Game.Until(() => Playing() && (int)ChampInfo.m_floorNumber == 2, 30), Report());
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(bagBefore + items - letters, Account.TravelBagItemCount());
		Assert.True(ChampInfo.m_inventory.Count > 0, Report());
		Assert.True(ChampInfo.m_inventory.TrueForAll(i => i.m_ID != 0));
	}

	[Fact]
	public void J17_AClearedFloorIsReportedAndTheNextOneFollowsTheLastEndsTheDungeon()
	{
		long goldBefore;
		lock (m_game.Server.State.SyncRoot)
			goldBefore = Account.m_info.m_gold;
		EnterFloor(1);
		ClearFloor();
		Assert.Contains("2F", Game.Screen());
		Assert.Equal(1, (int)ChampInfo.m_clearFloorNumber);
		lock (m_game.Server.State.SyncRoot)
		{
			FieldReport report = Account.m_lastFieldReport;
			Assert.Equal(1, report.m_floor);
			Assert.True(report.m_exp > 0 && report.m_gold > 0, report.m_exp + " " + report.m_gold);
			Assert.True(report.m_kills.m_monsterKill >= 10);
			Assert.Equal(goldBefore + report.m_gold, Account.m_info.m_gold);
			Assert.True(Account.m_hero.m_worldInfo.m_topFloor >= 1);
			Assert.Equal(2, Account.m_fieldFloor);
			// The kills count towards the quest (the first one is a kill quest).
			Assert.True(Account.m_info.m_questProgress > 0);
			// And on the worn gear (the item quest of an evolving item).
			Assert.Contains(Account.m_items.Values, i => i.m_equipSlot != 0 && i.m_killedMonsterCount >= report.m_kills.m_monsterKill);
		}
		// The item window reads the count the server sends back.
		Assert.True(Game.Until(() => ChampInfo.GetEquipWeaponItem().m_killedMonsterCount >= 10));

		// The last floor (kept as the floor to come back to): the dungeon is finished instead of
		// going on.
		SetPortalFloor(DEFINE.DUGEON_MAX_FLOOR);
		lock (m_game.Server.State.SyncRoot)
			Account.m_hero.m_worldInfo.m_topFloor = DEFINE.DUGEON_MAX_FLOOR - 1;
		ToLobby();
		Game.Tap("btn_portal");
		Assert.True(Game.Until(Playing, 20), Report());
		// The last floor's enemies outmatch a new hero: the test fells them, as the floor rule test does.
		Assert.True(Game.Until(() =>
		{
			foreach (KUnit unit in KMonoSingletonGeneratable<KActorManager>.Instance.m_units.ToArray())
				if (unit.Team == eTEAM_TYPE.BLUE && unit.IsPossibleDamage())
					unit.SetDamage(eELEMENT.PHYSICAL, 10000000f, Champion.ID, 1);
			return InLobby();
		}, 60), Report());
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(2, Account.m_lastFieldReport.m_returnType);
			Assert.Equal(DEFINE.DUGEON_MAX_FLOOR, Account.m_hero.m_worldInfo.m_topFloor);
			Assert.Equal(0, Account.m_hero.m_worldInfo.m_portalFloor);
		}
		Assert.Equal(DEFINE.DUGEON_MAX_FLOOR, (int)ChampInfo.m_clearFloorNumber);
	}
}

/// <summary>
/// Home by the portal and back to the same floor.
/// </summary>
public class FieldPortalTests : FieldTestBase, IClassFixture<LobbyFixture>
{
	public FieldPortalTests(LobbyFixture game) : base(game)
	{
	}

	[Fact]
	public void J19_ThePortalTakesTheHeroHomeAndBackToTheSameFloor()
	{
		EnterFloor(1);
		int scrolls = ServerCount(KUser.PORTAL_INDEX);
		Assert.True(Game.Until(() => Champion.CurrentState == eUNIT_STATE.TRACE || Champion.CurrentState == eUNIT_STATE.ATTACK, 20), Report());
		Game.Tap("btn_portal", 1);
		Assert.Equal(eUNIT_STATE.RETURN, Champion.CurrentState);
		Assert.True(Game.Until(InLobby, 30), Report());
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(0, Account.m_lastFieldReport.m_returnType);
			Assert.Equal(1, Account.m_hero.m_worldInfo.m_portalFloor);
		}
		Assert.Equal(scrolls - 1, ServerCount(KUser.PORTAL_INDEX));
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KMy>.Instance.User.GetPortalCount() == scrolls - 1));
		Assert.Equal(1, (int)ChampInfo.m_portalFloor);

		ToLobby();
		Game.Tap("btn_portal");
		Assert.True(Game.Until(Playing, 20), Report());
		Assert.Equal(1, (int)ChampInfo.m_floorNumber);
	}
}

/// <summary>
/// Death, the apple, and the way home.
/// </summary>
public class FieldDeathTests : FieldTestBase, IClassFixture<LobbyFixture>
{
	public FieldDeathTests(LobbyFixture game) : base(game)
	{
	}

	[Fact]
	public void J20_TheFallenHeroRevivesWithAnAppleOrGoesHome()
	{
		GiveItem(AccountState.RESURRECTION_ITEM_INDEX, 1);
		SetTopFloor(20);
		EnterFloor(21);
		// The floor is too strong: the hero falls, and the apple is offered.
		Assert.True(Game.Until(() => FloorState == eGAME_STATE.FLOOR_WAIT && Program.Find("btn_1") != null, 60), Report());
		Assert.Contains(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(126), Game.Screen());
		Game.Tap("btn_1");
		Assert.True(Game.Until(() => false == Champion.IsDie() && Champion.CurrentState != eUNIT_STATE.RESURRECTION, 20), Report());
		Assert.Equal(0, ServerCount(AccountState.RESURRECTION_ITEM_INDEX));
		Assert.Equal(0, KMonoSingletonGeneratable<KMy>.Instance.User.GetItemCountByIndex(AccountState.RESURRECTION_ITEM_INDEX));

		// Falling again with no apple and too few diamonds: only the way home is left.
		Assert.True(Game.Until(() => FloorState == eGAME_STATE.FLOOR_WAIT && Game.Screen().Contains(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(17)), 60), Report());
		Game.Tap("btn_0");
		Assert.True(Game.Until(InLobby, 20), Report());
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(1, Account.m_lastFieldReport.m_returnType);
			Assert.Equal(0, Account.m_fieldFloor);
		}
	}
}

/// <summary>
/// Auto potions.
/// </summary>
public class FieldPotionTests : FieldTestBase, IClassFixture<LobbyFixture>
{
	public FieldPotionTests(LobbyFixture game) : base(game)
	{
	}

	[Fact]
	public void J21_AutoPotionsHealTheHeroAndAreCounted()
	{
		GiveItem(900004, 5);
		KMonoSingletonGeneratable<KSettingManager>.Instance.AutoHpPotion = true;
		// Floor 1 and then floor 2 wear the hero down below half its health.
		EnterFloor(1);
		Assert.True(Game.Until(() => ServerCount(900004) < 5, 60), Report());
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KMy>.Instance.User.GetItemCountByIndex(900004) == ServerCount(900004)), Report());
	}
}

/// <summary>
/// Pause, and the game speed with the speed package.
/// </summary>
[TestCaseOrderer("ByNameOrderer", "Game.Tests")]
public class FieldControlTests : FieldTestBase, IClassFixture<LobbyFixture>
{
	public FieldControlTests(LobbyFixture game) : base(game)
	{
	}

	[Fact]
	public void J22_PauseStopsTheBattleAndResumeGoesOn()
	{
		EnterFloor(1);
		Game.Tap("btn_pause");
		Assert.Contains("[root pause]", Game.Screen());
		Assert.Equal(0f, Time.timeScale);
		Vector3 before = Champion.TM.position;
		Game.Frames(30);
		Assert.Equal(before, Champion.TM.position);
		Game.Tap("btn_excute");
		Assert.DoesNotContain("[root pause]", Game.Screen());
		Assert.True(Time.timeScale > 0f);
		Assert.True(Game.Until(() => Champion.TM.position != before, 10), Report());
	}

	[Fact]
	public void J23_TheSpeedPackageFromTheMailboxAllowsThreeTimesTheGameSpeedOnce()
	{
		// The speed package is sold through the store: unpaid, nothing is mailed; the test's own
		// purchase mails it.
		Game.Tap("btn_point_shop");
		Game.Tap("3");
		Assert.Equal("pkg_game_speed_g", ShopTests.TapStorePurchase("btn_buy").Purchase.SKU);
		Game.Frames(20);
		Assert.False(KMonoSingletonGeneratable<KMailManager>.Instance.IsHaveGameSpeedPackage());
		lock (m_game.Server.State.SyncRoot)
			Assert.DoesNotContain(Account.m_mails, m => m.m_item.Exists(i => i.m_itemIndex == eSPECIAL_ITEM_INDEX.GAMESPEED_3X));
		AndroidInAppPurchaseManager.TestCompleteNextPurchase();
		Game.Tap("btn_buy");
		Assert.True(Game.Until(() => Game.Screen().Contains(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(46))), Report());
		Game.Tap("btn_0");
		Game.Tap("root shop_package/btn_close");
		Game.Tap("btn_mail");
		Assert.True(Game.Until(() => Game.Screen().Contains("[root mail]")), Report());
		Assert.Contains("Speed Package", Game.Screen());
		Game.Tap("root mail/btn_close");

		EnterFloor(1);
		Game.Tap("btn_speed");
		Assert.Contains("x2", Game.Screen());
		Game.Tap("btn_speed");
		Assert.True(Game.Until(() => Game.Screen().Contains("x3")), Report());
		Assert.Equal(3f, Time.timeScale);
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.DoesNotContain(Account.m_mails, m => m.m_item.Exists(i => i.m_itemIndex == eSPECIAL_ITEM_INDEX.GAMESPEED_3X));
			Assert.Single(Account.m_buffs, b => b.m_buffIndex == DEFINE.GAME_SPEED_3);
		}
		Game.Tap("btn_speed");
		Game.Tap("btn_speed");
		Game.Tap("btn_speed");
		Assert.Contains("x3", Game.Screen());

		// A second use while the speed is on is refused.
		List<string> log = new List<string>();
		m_game.Server.Log = line => { lock (log) log.Add(line); };
		try
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_FAST_GAMESPEED();
			Assert.True(Game.Until(() => { lock (log) return log.Exists(l => l.Contains("USE_SPECIAL_ITEM DUPULICATE_USE")); }));
		}
		finally
		{
			m_game.Server.Log = null;
		}
		lock (m_game.Server.State.SyncRoot)
			Assert.Single(Account.m_buffs, b => b.m_buffIndex == DEFINE.GAME_SPEED_3);
	}
}

/// <summary>
/// The floor milestone rewards.
/// </summary>
public class FieldRewardTests : FieldTestBase, IClassFixture<LobbyFixture>
{
	public FieldRewardTests(LobbyFixture game) : base(game)
	{
	}

	[Fact]
	public void J24_FloorMilestoneRewardsAreClaimedInTheDungeonWindow()
	{
		SetTopFloor(2);
		int claimed;
		long cash;
		lock (m_game.Server.State.SyncRoot)
		{
			claimed = Account.m_info.m_ClimbingRewardIndex;
			cash = Account.m_info.m_cash;
		}
		Assert.Equal(0, claimed);
		Game.Tap("btn_battle");
		// Floor 1's cell shows its milestone (reach floor 2) with the claim button instead of entry.
		Assert.Contains("Reward", Game.Screen());
		Game.Tap("1");
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KMy>.Instance.User.m_climbingRewardIndex == 1), Report());
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(1, Account.m_info.m_ClimbingRewardIndex);
			Assert.Equal(cash + 10, Account.m_info.m_cash);
		}
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond == cash + 10), Report());
	}
}

/// <summary>
/// With the auto-extract package, a floor's plain gear, and the grades set in the field's
/// extract window, are extracted into refine stones.
/// </summary>
public class FieldExtractTests : FieldTestBase, IClassFixture<LobbyFixture>
{
	public FieldExtractTests(LobbyFixture game) : base(game)
	{
	}

	string Loot()
	{
		string text = "";
		lock (m_game.Server.State.SyncRoot)
			foreach (W2SimpleItem item in Account.m_lastFieldReport.m_items)
				text += item.m_itemIndex + "/" + (eITEM_CLASS)item.m_itemClass + " ";
		return text + "\n";
	}

	[Fact]
	public void J18_LootIsExtractedAfterTheFloorByTheGradesSetInTheField()
	{
		// The auto-extract package, bought through the store (the test's own purchase).
		AndroidInAppPurchaseManager.TestCompleteNextPurchase();
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_PACKAGE(19);
		Assert.True(Game.Until(() => Game.Screen().Contains(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(46))), Report());
		Game.Tap("btn_0");
		int stones;
		W2Item sword, blade, mail;
		lock (m_game.Server.State.SyncRoot)
		{
			stones = Account.StackCount(AccountState.RefineStoneIndex);
			// Loot from an earlier floor waits in the bag: plain, and a rare weapon and armor.
			sword = Account.CreateItem(100001, 1, 1);
			blade = Account.CreateItem(100002, 1, 1);
			mail = Account.CreateItem(200002, 1, 1);
			List<W2Item> bag = new List<W2Item> { sword, blade, mail };
			bag.ForEach(i => i.m_inTravelBag = 1);
			Account.m_session.Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref bag).Serialize);
		}
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageInfoByPackageIndex(19) != null && ChampInfo.m_inventory.Count >= 3));
		EnterFloor(1);
		// Rare weapons are extracted too, set in the field's extract window.
		Game.Tap("btn_extract");
		Assert.Contains("[root detail]", Game.Screen());
		Game.Tap("rare/WEAPON");
		Game.Tap("root detail/btn_close");
		Assert.Equal(0x10000000, KMonoSingletonGeneratable<KSettingManager>.Instance.ExtractRareValue);
		ClearFloor();
		Assert.True(Game.Until(() =>
		{
			lock (m_game.Server.State.SyncRoot)
				return Account.StackCount(AccountState.RefineStoneIndex) > stones && !Account.m_items.ContainsKey(blade.m_itemBase.m_itemId);
		}, 10), Loot() + Report());
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.False(Account.m_items.ContainsKey(sword.m_itemBase.m_itemId));
			Assert.True(Account.m_items.ContainsKey(mail.m_itemBase.m_itemId));
		}
	}
}

/// <summary>
/// The rules under the field jobs, on the units of a real floor: damage and its elements, a buff
/// applied and run out, the bag's limit on pick-ups, and the floor state machine's clear and
/// fail states (a few per class, one login each).
/// </summary>
public abstract class FieldRuleTestBase : FieldTestBase
{
	protected FieldRuleTestBase(LobbyFixture game) : base(game)
	{
	}

	protected static KUnit Monster()
	{
		KUnit monster = null;
		Assert.True(Game.Until(() => (monster = KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Find(u => u.Team == eTEAM_TYPE.BLUE && u.IsPossibleDamage())) != null, 10), Report());
		return monster;
	}
}

public class FieldDamageRuleTests : FieldRuleTestBase, IClassFixture<LobbyFixture>
{
	public FieldDamageRuleTests(LobbyFixture game) : base(game)
	{
	}

	[Fact]
	public void DamageIsCutByTheDefendersReductionAndIsNeverBelowOne()
	{
		EnterFloor(1);
		KUnit monster = Monster();
		monster.Ablility.m_HP = 1000f;
		monster.Ablility.m_reduceDamage = 25f;
		Assert.Equal(30f, monster.SetDamage(eELEMENT.PHYSICAL, 40f, Champion.ID, 1));
		Assert.Equal(970f, (float)monster.Ablility.m_HP);
		Assert.Equal(1f, monster.SetDamage(eELEMENT.PHYSICAL, 0.5f, Champion.ID, 1));
		Assert.Equal(969f, (float)monster.Ablility.m_HP);
	}

	[Fact]
	public void TheNearestEnemyInSightIsFoundWhereverItStandsInTheList()
	{
		EnterFloor(1);
		List<KUnit> enemies = null;
		Assert.True(Game.Until(() => (enemies = KMonoSingletonGeneratable<KActorManager>.Instance.m_units.FindAll(u => u.Team == eTEAM_TYPE.BLUE && u.IsPossibleHit())).Count >= 2, 10), Report());
		for (int i = 0; i < enemies.Count; ++i)
			enemies[i].transform.position = Champion.transform.position + new Vector3(1f + i, 0f, 0f);
		Assert.Same(enemies[0], KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemeyBySight(Champion, 100f));
	}

	[Fact]
	public void AGuidedMissileHitsItsTargetOnceWithOrWithoutAnActionPath()
	{
		EnterFloor(1);
		KUnit monster = Monster();
		// Far from the hero, so only the missiles reach it.
		monster.transform.position = Champion.transform.position + new Vector3(50f, 0f, 0f);
		monster.Ablility.m_HP = 1000f;
		monster.Ablility.m_reduceDamage = 0f;
		foreach (string path in new[] { null, "ActionData/1/1_attack_0" })
		{
			float hp = monster.Ablility.m_HP;
			KMissile missile = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMissile(monster.transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity);
			missile.Init();
			missile.Team = Champion.Team;
			missile.MasterID = Champion.ID;
			missile.Damage = 40f;
			missile.Element = eELEMENT.PHYSICAL;
			missile.ActionPath = path;
			missile.SetUpdate(eMISSILE_TYPE.GUIDED);
			missile.TagetActor = monster;
			Game.Frames(5);
			Assert.Equal(hp - 40f, (float)monster.Ablility.m_HP);
		}
	}

	[Fact]
	public void AnAttackCarriesTheAttackersElementShares()
	{
		EnterFloor(1);
		KUnit monster = Monster();
		Champion.Ablility.m_fireDamage = 50f;
		Champion.Ablility.m_coldDamage = 10f;
		KMonoSingletonGeneratable<KAttackManager>.Instance.AddAttack(200f, Champion, monster, "ActionData/1/1_attack_0");
		List<KAttack> attacks = (List<KAttack>)typeof(KAttackManager).GetField("m_attacks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(KMonoSingletonGeneratable<KAttackManager>.Instance);
		KAttack attack = attacks[attacks.Count - 1];
		Assert.Equal(100f, attack.m_fireDamage);
		Assert.Equal(20f, attack.m_coldDamage);
		Assert.Equal(0f, attack.m_lightningDamage);
		Assert.Equal(monster.ID, attack.m_defenceID);
	}
}

public class FieldBuffRuleTests : FieldRuleTestBase, IClassFixture<LobbyFixture>
{
	public FieldBuffRuleTests(LobbyFixture game) : base(game)
	{
	}

	[Fact]
	public void ABuffRaisesTheUnitWhileItLastsAndIsGoneAfter()
	{
		EnterFloor(1);
		Assert.True(Game.Until(() => Champion.CurrentState == eUNIT_STATE.TRACE || Champion.CurrentState == eUNIT_STATE.ATTACK, 20), Report());
		List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> values = new List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> { 30f, 50f };
		KBuff buff = Champion.AgentBuff.AddBuff(eBUFF_TYPE.AttackSpeed, Champion, 1f, values);
		Assert.Equal(30f, (float)Champion.Ablility.m_buffAttackSpeed1);
		Assert.Same(buff, Champion.AgentBuff.GetBuffByType(eBUFF_TYPE.AttackSpeed));
		Assert.True(Game.Until(() => Champion.AgentBuff.GetBuffByType(eBUFF_TYPE.AttackSpeed) == null, 5), Report());
		Assert.Equal(0f, (float)Champion.Ablility.m_buffAttackSpeed1);
	}

	[Fact]
	public void AFullBagTakesNoMorePickUps()
	{
		EnterFloor(1);
		Assert.True(ChampInfo.IsPossiblePickupItem());
		ChampInfo.m_bagSlotCount = ChampInfo.m_inventory.Count;
		Assert.False(ChampInfo.IsPossiblePickupItem());
		Assert.Equal(0, ChampInfo.GetBagSlotRemainCount());
		ChampInfo.m_bagSlotCount = 12;
	}
}

public class FieldStateRuleTests : FieldRuleTestBase, IClassFixture<LobbyFixture>
{
	public FieldStateRuleTests(LobbyFixture game) : base(game)
	{
	}

	[Fact]
	public void TheFloorClearsWhenItsEnemiesAreDeadAndWaitsWhenTheHeroFalls()
	{
		EnterFloor(1);
		Assert.True(Game.Until(() =>
		{
			foreach (KUnit unit in KMonoSingletonGeneratable<KActorManager>.Instance.m_units.ToArray())
				if (unit.Team == eTEAM_TYPE.BLUE && unit.IsPossibleDamage())
					unit.SetDamage(eELEMENT.PHYSICAL, 100000f, Champion.ID, 1);
			return FloorState == eGAME_STATE.FLOOR_TELEPORT;
		}, 20), Report());
		Assert.Equal(0, KMonoSingletonGeneratable<TalreLorManager>.Instance.GetEnemeyCount());

		Champion.SetDamage(eELEMENT.PHYSICAL, 100000f, 0, 1, false, eATTAK_TYPE.MELEE);
		Assert.True(Game.Until(() => FloorState == eGAME_STATE.FLOOR_WAIT, 10), Report());
		Assert.True(Champion.IsDie());
	}
}
