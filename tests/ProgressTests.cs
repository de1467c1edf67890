/*
 * Drives the game client through the lobby with Game.Tap, Game.Type and Game.Until, then checks
 * the client's singletons and the server's AccountState, with every server read taken under
 * State.SyncRoot. Server-side changes such as exp, quest progress, achievements and top floor are
 * made on the account and then pushed to the client through the HostSession. ProgressTests,
 * LanguageTests and KindVoteHelpTests each get their own LobbyFixture through IClassFixture, which
 * the tests of that class share. ProgressRuleTests calls AccountState and ServerState directly on
 * a fresh ServerState, with no UI. GameCenterLinkTests starts its own server and KApp for each
 * test and drains the process-wide task queue in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Server;
using TypeDefine;
using UnityEngine;
using Xunit;

/// <summary>
/// From the lobby: nickname, language, coupon, newcomer reward,
/// quest, achievements, events and the like reward, attendance, notices and settings.
/// </summary>
public class ProgressTests : IClassFixture<LobbyFixture>
{
	/// <summary>
	/// One logged-in lobby shared by every test of this class; a test that changes a setting or
	/// leaves a window open affects the next test.
	/// </summary>
	readonly LobbyFixture m_game;

	public ProgressTests(LobbyFixture game)
	{
		m_game = game;
		// xUnit builds a new instance for each test, so this runs before every test and clears
		// windows an earlier test left open.
		CloseAll();
	}

	AccountState Account
	{
		// Looked up again on each access rather than cached; every use here holds State.SyncRoot
		// around it.
		get { return m_game.Server.State.FindAccount(m_game.Account); }
	}

	HostSession Session
	{
		// First throws if no session has signed in with the fixture's login name; the null check
		// skips sessions that have no account yet.
		get { return m_game.Server.HostSessions().First(s => s.Account != null && s.Account.m_loginName == m_game.Account); }
	}

	/// <summary>
	/// Back to the bare lobby: message boxes and popups closed.
	/// </summary>
	static void CloseAll()
	{
		KGUI gui = KMonoSingletonGeneratable<KGUI>.Instance;
		// Pops windows one at a time until the count reaches zero, then lets five frames run
		// before the test starts tapping.
		while (gui.GetWindowCount() > 0)
			gui.PopWindow();
		Game.Frames(5);
	}

	[Fact]
	public void ChangeNicknameShowsTheNewName()
	{
		// The prefix makes the new name differ from the current one: nickname "Abc" becomes
		// "ReAbc".
		string nick = "Re" + m_game.Nickname;
		Game.Tap("btn_nick");
		Game.Type("input", nick);
		Game.Tap("btn_ok");

		// Checks the change in three places in turn: the client's user model, the notice text, and
		// the server's account record.
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KMy>.Instance.User.m_name == nick));
		Assert.True(Game.Until(() => Game.Screen().Contains("Your nickname was changed.")), Game.Screen());
		Assert.Contains(nick, Game.Screen());
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(nick, Account.m_info.m_name);
	}

	[Fact]
	public void CouponIsMailedOnceAndAnEmptyFieldSendsNothing()
	{
		// WELCOME2024 is one of the server's own codes (ServerData.txt): 1,000 gold, once an account.
		Game.Tap("btn_tool");
		Game.Tap("coupon/btn");
		Game.Frames(40);	// the coupon window takes OK after a second
		// OK with an empty field; the screen carries "[MSG]" only while a message box is up, so
		// its absence shows nothing was sent.
		Game.Tap("root coupon/btn_0");
		Assert.DoesNotContain("[MSG]", Game.Screen());

		// Typed in lower case, while the code above is written in upper case, so a match here
		// shows the server ignores case.
		Game.Type("root coupon/input", "welcome2024");
		Game.Tap("root coupon/btn_0");
		Assert.True(Game.Until(() => Game.Screen().Contains("Coupon accepted. Check your mailbox.")));
		lock (m_game.Server.State.SyncRoot)
			Assert.Contains(Account.m_mails, m => m.m_item.Exists(i => i.m_itemIndex == 900002 && i.m_itemCount == 1000));
		Game.Tap("MSG/btn_0");

		// The field still holds the accepted code, so this tap sends the same code a second time.
		Game.Tap("root coupon/btn_0");
		Assert.True(Game.Until(() => Game.Screen().Contains("You already used this coupon.")));
		Game.Tap("MSG/btn_0");
		Game.Type("root coupon/input", "NOSUCHCODE");
		Game.Tap("root coupon/btn_0");
		Assert.True(Game.Until(() => Game.Screen().Contains("This coupon is not valid.")));
		lock (m_game.Server.State.SyncRoot)
			Assert.Single(Account.m_mails, m => m.m_item.Exists(i => i.m_itemIndex == 900002 && i.m_itemCount == 1000));
	}

	[Fact]
	public void NewcomerRewardNeedsLevel300()
	{
		Game.Tap("btn_tool");
		Game.Tap("recommander/btn");
		// Checked without Until, so the refusal is already on screen right after the tap.
		Assert.Contains("Reach level 300 to claim the newcomer reward.", Game.Screen());
		Game.Tap("MSG/btn_0");

		lock (m_game.Server.State.SyncRoot)
		{
			// The exp that ends level 299 (LEVELTABLE) takes the hero to 300.
			ServerTable levels = ServerTables.Get("LEVELTABLE");
			// Finds the LEVELTABLE row for level NewcomerRewardLevel - 1 and adds the gap between
			// its m_exp and the hero's exp, so the total lands exactly on that value. For example,
			// a row value of 5000 with 1200 exp held adds 3800.
			Assert.True(Account.AddHeroExp(long.Parse(levels.Get(levels.FindRow(HostSession.NewcomerRewardLevel - 1), "m_exp")) - Account.m_hero.m_exp));
			Assert.Equal(HostSession.NewcomerRewardLevel, Account.m_hero.m_heroLevel);
			// The packet constructor takes ref arguments, so the values go into locals first; Push
			// is given the Serialize method group rather than bytes.
			byte result = 0;
			int level = Account.m_hero.m_heroLevel;
			HeroStatus status = Account.m_hero.m_statusInfo;
			Session.Push(HS_C_Packet.HS_C_Protocol.HS2C_LEVEL_UP, new HS_C_Packet.PKT_HS2C_LEVEL_UP(ref result, ref level, ref status).Serialize);
		}
		// Waits until the pushed level reaches the client; a tap before that would still be
		// refused.
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level == HostSession.NewcomerRewardLevel));
		Game.Tap("recommander/btn");
		Assert.True(Game.Until(() => Game.Screen().Contains("Welcome gift received.")));
		lock (m_game.Server.State.SyncRoot)
		{
			// The status is stored as an int, so the enum is cast for the comparison.
			Assert.Equal((int)eNEWBIE_REWARD_STATUS.REWARDED, Account.m_info.m_recommanderStatus);
			Assert.Contains(Account.m_mails, m => m.m_item.Exists(i => i.m_itemIndex == AccountState.DiamondIndex && i.m_itemCount == 300));
		}
		Game.Tap("MSG/btn_0");
		// A second claim after the reward was given is refused at once.
		Game.Tap("recommander/btn");
		Assert.Contains("You already received the newcomer reward.", Game.Screen());
	}

	[Fact]
	public void EventDayAndLikeRewardsAreMailed()
	{
		// The server's own event 7 (ServerData.txt): day 1 mails 300 gold.
		Game.Tap("btn_event");
		Assert.True(Game.Until(() => Game.Screen().Contains("Winter festival")));

		// Unity appends "(Clone)" to instantiated objects, so the path names the first event cell
		// created from its prefab.
		Game.Tap("cell_event(Clone)/btn");
		Assert.True(Game.Until(() => Game.Screen().Contains("Reward received.")));
		Game.Tap("MSG/btn_0");
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Contains(Account.m_mails, m => m.m_item.Exists(i => i.m_itemIndex == AccountState.GoldIndex && i.m_itemCount == 300));
			// The event's day index reads 1 after the first day's reward.
			Assert.Equal(1, Account.m_eventRecompenses.Find(r => r.m_eventId == 7).m_dayIndex);
		}

		Game.Tap("btn_move");
		Assert.True(Game.Until(() => Game.Screen().Contains("Reward received.")));
		lock (m_game.Server.State.SyncRoot)
		{
			// The like reward's status flag reads 1 after the claim, and the diamonds come by
			// mail.
			Assert.Equal(1, Account.m_info.m_commonAccountContents.m_faceBookEventStatus);
			Assert.Contains(Account.m_mails, m => m.m_item.Exists(i => i.m_itemIndex == AccountState.DiamondIndex && i.m_itemCount == HostSession.FacebookRewardDiamonds));
		}
	}

	[Fact]
	public void QuestDoneIsClaimedAndTheNextQuestShows()
	{
		long gold;
		lock (m_game.Server.State.SyncRoot)
		{
			gold = Account.m_info.m_gold;
			// Adds 25 kills while the first quest shows (10/10), so progress is capped at the
			// quest's target.
			Account.AddQuestProgress(eQUEST_TYPE.KILL_MONSTER, 25);
			Session.PushQuestProgress();
		}
		Assert.True(Game.Until(() => Game.Screen().Contains("(10/10)")));

		Game.Tap("btn_quest_reward");
		// After the claim the client shows quest 2 with its progress back at (0/30).
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KQuestManager>.Instance.CurrentQuestIndex == 2));
		Assert.Contains("(0/30)", Game.Screen());
		// Notices show one at a time; another test's may still be on screen.
		Assert.True(Game.Until(() => Game.Screen().Contains("Quest reward received.")), Game.Screen());
		lock (m_game.Server.State.SyncRoot)
		{
			// The server shows the quest reward as exactly 500 gold, and the quest index moved to
			// 2.
			Assert.Equal(gold + 500, Account.m_info.m_gold);
			Assert.Equal(2, Account.m_info.m_questIndex);
		}
	}

	[Fact]
	public void AchievementsAreClaimedOneTypeThenAll()
	{
		int cash;
		long gold;
		lock (m_game.Server.State.SyncRoot)
		{
			cash = Account.m_info.m_cash;
			gold = Account.m_info.m_gold;
			// AddAchievementCount returns the updated achievement, which PushAchievement sends:
			// 150 kills against a target of 100, and 6 floors against 5.
			Session.PushAchievement(Account.AddAchievementCount(eACHIEVEMENT_TYPE.KILL_MONSTER, 150));
			Session.PushAchievement(Account.AddAchievementCount(eACHIEVEMENT_TYPE.CLEAR_FLOOR, 6));
		}
		// Waits for the client to hold the floor count of 6 before the window is opened.
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KAchievementManager>.Instance.Achievements.Exists(a => a.m_achievementType == (int)eACHIEVEMENT_TYPE.CLEAR_FLOOR && a.m_currentCount == 6)));
		Game.Tap("btn_achieve");
		Assert.Contains("150 / 100", Game.Screen());
		Assert.Contains("6 / 5", Game.Screen());

		// Each cell's button is named after its achievement type.
		Game.Tap("cell_achieve(Clone)/" + (int)eACHIEVEMENT_TYPE.KILL_MONSTER);
		Assert.True(Game.Until(() => Game.Screen().Contains("150 / 1000")));
		Assert.Contains("6 / 5", Game.Screen());
		// Claims all that remain; the floor target moves from 5 to 20.
		Game.Tap("btn_all");
		Assert.True(Game.Until(() => Game.Screen().Contains("6 / 20")));
		Assert.True(Game.Until(() => Game.Screen().Contains("x 20")), Game.Screen());		// the floors' diamonds, as paid
		lock (m_game.Server.State.SyncRoot)
		{
			// 10 diamonds from the kill step plus 20 from the floor step, no gold; m_receivedCount
			// holds the target of the claimed kill step.
			Assert.Equal(cash + 10 + 20, Account.m_info.m_cash);
			Assert.Equal(gold, Account.m_info.m_gold);
			Assert.Equal(100, Account.Achievement(eACHIEVEMENT_TYPE.KILL_MONSTER).m_receivedCount);
		}
	}

	[Fact]
	public void AttendanceRewardOfTheDayIsTaken()
	{
		int cash;
		lock (m_game.Server.State.SyncRoot)
			cash = Account.m_info.m_cash;
		Game.Tap("btn_accum_reward");
		// The attendance window shows day 1 of 7.
		Assert.Contains("1 / 7", Game.Screen());
		Game.Tap("btn_reward");
		Assert.Contains("[MSG] Attendance | Claim your attendance reward?", Game.Screen());
		Game.Tap("MSG/btn_1");

		Assert.True(Game.Until(() => Game.Screen().Contains("Attendance reward: 10 diamonds.")));
		// After the claim, both the client and the server hold an attendance index of 0.
		Assert.Equal(0, KMonoSingletonGeneratable<KMy>.Instance.User.m_attendRewardIndex);
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(cash + 10, Account.m_info.m_cash);
			Assert.Equal(0, Account.m_info.m_attendRewardIndex);
		}
	}

	[Fact]
	public void NoticeTickerAndWhatsNewBoard()
	{
		// The server's own notice and new feature (ServerData.txt).
		// The lobby asks for the notices ten minutes after login: frames of ten seconds.
		float step = EngineLoop.FrameStep;
		// Ten minutes at ten seconds a frame is 60 frames, which Until can reach; the static step
		// is restored in finally so later tests run at the usual rate.
		EngineLoop.FrameStep = 10f;
		try
		{
			Assert.True(Game.Until(() => Game.Screen().Contains("The tavern opens at dawn.")));
		}
		finally
		{
			EngineLoop.FrameStep = step;
		}

		Game.Tap("btn_cafe");
		Assert.True(Game.Until(() => Game.Screen().Contains("Rune words can now be put on rings.")));
	}

	[Fact]
	public void SettingsAreKeptInPlayerPrefs()
	{
		Game.Tap("btn_tool");
		Assert.Contains(KMonoSingletonGeneratable<KSettingManager>.Instance.ID, Game.Screen());
		Game.Tap("damage/switch");
		Game.Tap("sound/switch");
		Assert.False(KMonoSingletonGeneratable<KSettingManager>.Instance.VisibleDamageFont);
		Assert.False(KMonoSingletonGeneratable<KSettingManager>.Instance.Sound);
		// PlayerPrefs are saved to a tab-separated text file in DataFolder; after the sound is
		// switched off, the sound key holds 0.
		string prefs = File.ReadAllText(Path.Combine(EngineLoop.DataFolder, "PlayerPrefs.txt"));
		Assert.Contains("i\tKEY_SETTING_SOUND\t0", prefs);

		TextWriter console = Console.Error;
		StringWriter log = new StringWriter();
		// The URL the button opens is written to Console.Error, so the stream is captured here and
		// put back in finally.
		Console.SetError(log);
		try
		{
			Game.Tap("kindvote/btn");
		}
		finally
		{
			Console.SetError(console);
		}
		Assert.Contains("OpenURL: https://community.example/", log.ToString());
		// Switches both settings back on so the shared lobby's later tests start with them as
		// before.
		Game.Tap("damage/switch");
		Game.Tap("sound/switch");
		Assert.True(KMonoSingletonGeneratable<KSettingManager>.Instance.Sound);

		Game.Tap("games/btn");
		Assert.Contains("[root games]", Game.Screen());
		Game.Tap("root games/btn_close");

		// The credits close on the next touch anywhere; a touch under the opening curtain, before
		// they are up, leaves them to the next one.
		for (int early = 0; early < 2; ++early)
		{
			// Pass 0 waits before touching; pass 1 also touches at once, under the opening
			// curtain, and in both passes the credits must still open and then close on a later
			// touch.
			Game.Tap("dev/btn", 1);
			if (early == 1)
				TouchAnywhere();
			Assert.True(Game.Until(() => Game.Screen().Contains("[root credit]")));
			// Thirty frames pass before the closing touch, and sixty after the close before the
			// next pass.
			Game.Frames(30);
			TouchAnywhere();
			Assert.True(Game.Until(() => !Game.Screen().Contains("[root credit]")));
			Game.Frames(60);
		}
		Game.Tap("root setting_global/btn_close");

		static void TouchAnywhere()
		{
			// A touch is a press at the origin and a release one frame later.
			EngineLoop.SetMouse(Vector3.zero, true);
			Game.Frames(1);
			EngineLoop.SetMouse(Vector3.zero, false);
		}
	}
}

/// <summary>
/// The language chosen in the settings is saved on the server and the game quits to apply
/// it; after a restart the settings (PlayerPrefs) are still there.
/// </summary>
public class LanguageTests : IClassFixture<LobbyFixture>
{
	readonly LobbyFixture m_game;

	public LanguageTests(LobbyFixture game)
	{
		// No CloseAll here: this class has its own fixture, and its single test starts from that
		// fixture's lobby.
		m_game = game;
	}

	[Fact]
	public void ChangeLanguageQuitsAndTheSettingsSurviveARestart()
	{
		Game.Tap("btn_tool");
		Game.Tap("damage/switch");
		Game.Tap("btn_Lang");
		Assert.Contains("Chinese (Simplified)", Game.Screen());
		Game.Tap("grid/3");
		Assert.Contains("Change the language?", Game.Screen());
		Game.Tap("MSG/btn_1", 0);

		// The test reads QuitRequested instead of the process exiting.
		Assert.True(Game.Until(() => EngineLoop.QuitRequested));
		// Index 3 is the grid cell tapped above, and the same code is saved on the server account.
		Assert.Equal(3, KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex);
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(3, m_game.Server.State.FindAccount(m_game.Account).m_info.m_languageCode);

		// A restart: the engine starts KApp again with the same saved data.
		EngineLoop.Reset();
		// After Reset, a new KApp runs against the same DataFolder, so only what the prefs file
		// kept can carry over.
		new GameObject("KApp").AddComponent<KApp>();
		Game.Wait("touch");
		// Language 3 and the damage font switched off both came back from the file; Sound, which
		// was not touched, stays on.
		Assert.Equal(3, KMonoSingletonGeneratable<KSettingManager>.Instance.Language);
		Assert.False(KMonoSingletonGeneratable<KSettingManager>.Instance.VisibleDamageFont);
		Assert.True(KMonoSingletonGeneratable<KSettingManager>.Instance.Sound);
	}
}

/// <summary>
/// The kind-player vote the lobby offers (after a quest claim) once the hero reached floor
/// 300; the help pages; the first tutorial the lobby starts for a new account.
/// </summary>
public class KindVoteHelpTests : IClassFixture<LobbyFixture>
{
	readonly LobbyFixture m_game;

	public KindVoteHelpTests(LobbyFixture game)
	{
		m_game = game;
	}

	[Fact]
	public void KindVoteOpensAfterAQuestAtFloor300()
	{
		// Substring(4) drops the nickname's first four characters and throws if the name is
		// shorter.
		string kind = "Kindly" + m_game.Nickname.Substring(4);
		lock (m_game.Server.State.SyncRoot)
		{
			ServerState state = m_game.Server.State;
			// A second account, whose hero carries the kind name, is the one the vote goes to.
			state.GetOrCreateAccount("kind" + m_game.Account).CreateHero(1, kind);
			AccountState account = state.FindAccount(m_game.Account);
			// The top floor is set to KindVoteTopFloor and the first quest is completed with 10
			// kills; both are pushed, so the quest claim can open the vote window.
			account.m_hero.m_worldInfo.m_topFloor = HostSession.KindVoteTopFloor;
			account.AddQuestProgress(eQUEST_TYPE.KILL_MONSTER, 10);
			HostSession session = account.m_session;
			int topFloor = account.m_hero.m_worldInfo.m_topFloor;
			session.Push(HS_C_Packet.HS_C_Protocol.HS2C_UPDATE_TOP_FLOOR, new HS_C_Packet.PKT_HS2C_UPDATE_TOP_FLOOR(ref topFloor).Serialize);
			session.PushQuestProgress();
		}
		Assert.True(Game.Until(() => Game.Screen().Contains("(10/10)")));
		Game.Tap("btn_quest_reward");
		Assert.True(Game.Until(() => Game.Screen().Contains("[root kindvote_new]")));

		Game.Frames(40);	// the vote window takes OK after a second
		Game.Type("root kindvote_new/input", kind);
		Game.Tap("root kindvote_new/btn_0");
		Assert.True(Game.Until(() => !Game.Screen().Contains("[root kindvote_new]")));
		lock (m_game.Server.State.SyncRoot)
		{
			// The vote adds 1 to the target's kind count and sets the voter's vote flag to 1.
			Assert.Equal(1, m_game.Server.State.FindAccountByNickName(kind).m_info.m_kindCount);
			Assert.Equal(1, m_game.Server.State.FindAccount(m_game.Account).m_info.m_kindPlayerVoteFlag);
		}
	}

	[Fact]
	public void HelpPagesTurn()
	{
		Game.Tap("btn_help");
		// The help window opens on page 1 of 2; right and left turn one page each.
		Assert.Contains("1 / 2", Game.Screen());
		Assert.Contains("Your hero fights on his own.", Game.Screen());
		Game.Tap("btn_right");
		Assert.Contains("2 / 2", Game.Screen());
		Assert.Contains("Step into the portal to reach the next floor.", Game.Screen());
		Game.Tap("btn_left");
		Assert.Contains("1 / 2", Game.Screen());
		Game.Tap("root help/btn_close");
		Assert.DoesNotContain("[root help]", Game.Screen());
	}
}

/// <summary>
/// The rules the progress jobs rest on: quest and achievement progress on the server, the order
/// tutorial steps run in.
/// </summary>
public class ProgressRuleTests
{
	[Fact]
	public void QuestProgressCountsItsOwnTypeUpToTheTarget()
	{
		// Each rule test builds its own ServerState, so no state is shared with the lobby fixture.
		AccountState account = new ServerState().GetOrCreateAccount("rules");
		account.CreateHero(1, "Rules");
		Assert.Equal(1, account.m_info.m_questIndex);
		// Quest 1 counts only KILL_MONSTER: REVIEW returns false, 4 kills return true, and a
		// further 40 stop at the target of 10.
		Assert.False(account.AddQuestProgress(eQUEST_TYPE.REVIEW, 5));
		Assert.True(account.AddQuestProgress(eQUEST_TYPE.KILL_MONSTER, 4));
		Assert.False(account.IsQuestComplete());
		Assert.True(account.AddQuestProgress(eQUEST_TYPE.KILL_MONSTER, 40));
		Assert.Equal(10, account.m_info.m_questProgress);
		Assert.True(account.IsQuestComplete());

		// Quest 2 asks for a cleared floor as well; quest 3 (a review) starts done.
		account.NextQuest();
		Assert.Equal(2, account.m_info.m_questIndex);
		// Quest 2 stays incomplete after 30 kills until the top floor is at least 1; quest 3 is
		// complete as soon as it starts, and after it the index is 0.
		account.AddQuestProgress(eQUEST_TYPE.KILL_MONSTER, 30);
		Assert.False(account.IsQuestComplete());
		account.m_hero.m_worldInfo.m_topFloor = 1;
		Assert.True(account.IsQuestComplete());
		account.NextQuest();
		Assert.True(account.IsQuestComplete());
		account.NextQuest();
		Assert.Equal(0, account.m_info.m_questIndex);
	}

	[Fact]
	public void AchievementStepsAreClaimedInOrderOfTheirTargets()
	{
		AccountState account = new ServerState().GetOrCreateAccount("rules");
		account.CreateHero(1, "Rules");
		// 99 kills leave no step claimable; 1001 more make 1100, which passes two step targets.
		W2AchievementInfo kills = account.AddAchievementCount(eACHIEVEMENT_TYPE.KILL_MONSTER, 99);
		Assert.Empty(account.ClaimableAchievementSteps(kills));
		account.AddAchievementCount(eACHIEVEMENT_TYPE.KILL_MONSTER, 1001);
		Assert.Equal(2, account.ClaimableAchievementSteps(kills).Count);
		// Marking 100 as received leaves one claimable step.
		kills.m_receivedCount = 100;
		Assert.Single(account.ClaimableAchievementSteps(kills));

		// LEVEL_UP follows the hero's level, and never goes down.
		account.m_hero.m_heroLevel = 12;
		// LEVEL_UP takes the hero's level, here 12; at level 3 the call returns null and the count
		// stays at 12.
		Assert.Equal(12, account.AddAchievementCount(eACHIEVEMENT_TYPE.LEVEL_UP, 0).m_currentCount);
		account.m_hero.m_heroLevel = 3;
		Assert.Null(account.AddAchievementCount(eACHIEVEMENT_TYPE.LEVEL_UP, 0));
	}

	[Fact]
	public void FloorLootTakesRuneLettersAndKeepsDroppedGearUnidentified()
	{
		AccountState account = new ServerState().GetOrCreateAccount("rules");
		account.CreateHero(1, "Rules");
		// The client sends its gear and rune drops without an index, its consumables with one.
		W2SimpleItem sword = new W2SimpleItem { m_itemType = (ushort)eITEM_TYPE.WEAPON, m_itemClass = (ushort)eITEM_CLASS.RARE, m_itemCount = 1 };
		W2SimpleItem letter = new W2SimpleItem { m_itemType = (ushort)eITEM_TYPE.RUNE, m_itemClass = (ushort)eITEM_CLASS.RARE, m_itemCount = 1 };
		W2SimpleItem scroll = new W2SimpleItem { m_itemIndex = AccountState.IdentifyScrollIndex, m_itemType = (ushort)eITEM_TYPE.CONSUMABLE, m_itemCount = 1 };
		List<W2Item> added = account.AddFloorLoot(new List<W2SimpleItem> { sword, letter, scroll }, 1);
		// Of the three drops only the sword and the rune come back; the scroll, which has an
		// index, is not in the list.
		Assert.Equal(2, added.Count);
		Assert.Equal(0, added[0].m_itemBase.m_isIdentifyed);
		Assert.Equal("RARE", ServerTables.Get("ITEM_WEAPON").Get(ServerTables.FindItem(added[0].m_itemBase.m_itemIndex).m_row, "m_class"));
		Assert.Equal(1, added[1].m_itemBase.m_isIdentifyed);
		// The rune's index is filled in on the passed item itself, within KA to SU, and the
		// account counts one of that letter.
		Assert.InRange(letter.m_itemIndex, (uint)RuneFixture.KA, (uint)RuneFixture.SU);
		Assert.Equal(1, account.RuneLetterCount((int)letter.m_itemIndex));
		// An item with an index but no type gives null.
		Assert.Null(account.AddFloorLoot(new List<W2SimpleItem> { new W2SimpleItem { m_itemIndex = 123, m_itemCount = 1 } }, 1));
	}

	[Fact]
	public void AttendanceMovesOneDayPerNewDayAndWrapsAfterTheLast()
	{
		AccountState account = new ServerState().GetOrCreateAccount("rules");
		DateTime day = new DateTime(2026, 1, 1, 9, 0, 0);
		account.CheckAttendance(day);
		// Two checks five hours apart on the same day move the index once, to 1.
		account.CheckAttendance(day.AddHours(5));
		Assert.Equal(1, account.m_info.m_attendRewardIndex);
		for (int i = 1; i < DEFINE.ACCUM_REWARD_MAX_DAY; ++i)
			account.CheckAttendance(day.AddDays(i));
		Assert.Equal(DEFINE.ACCUM_REWARD_MAX_DAY, account.m_info.m_attendRewardIndex);
		account.CheckAttendance(day.AddDays(DEFINE.ACCUM_REWARD_MAX_DAY));
		Assert.Equal(1, account.m_info.m_attendRewardIndex);
	}

	[Fact]
	public void ASeasonEndsAfterItsLengthAndItsPointsBecomeLastSeasons()
	{
		ServerState state = new ServerState();
		DateTime now = new DateTime(2026, 1, 1, 9, 0, 0);
		// The lambda captures the local, so each later change to now moves the server's clock.
		state.Clock = () => now;
		state.m_seasonLength = TimeSpan.FromMinutes(10);
		AccountState account = state.GetOrCreateAccount("rules");
		// Called once at the start time; nine minutes later nothing has moved.
		state.CloseSeasons();
		account.m_towerCurrSeason.m_point = 70;
		account.m_pvpCurrSeason.m_point = 20;
		account.m_towerPrevSeason.m_rewardFlag = 1;
		now = now.AddMinutes(9);
		state.CloseSeasons();
		Assert.Equal(0, account.m_towerPrevPoint);
		now = now.AddMinutes(1);
		// At ten minutes the season ends: current points become previous points, current points
		// drop to zero, and reward flags are cleared.
		state.CloseSeasons();
		Assert.Equal(70, account.m_towerPrevPoint);
		Assert.Equal(20, account.m_pvpPrevPoint);
		Assert.Equal(0, account.m_towerCurrSeason.m_point + account.m_pvpCurrSeason.m_point);
		Assert.Equal(0, account.m_towerPrevSeason.m_rewardFlag + account.m_pvpPrevSeason.m_rewardFlag);
		// A season with no points leaves nothing to claim.
		now = now.AddMinutes(10);
		state.CloseSeasons();
		Assert.Equal(0, account.m_towerPrevPoint);
		// After a season with no points, the previous tower points are 0 and the PvP reward flag
		// is 1.
		Assert.Equal(1, account.m_pvpPrevSeason.m_rewardFlag);
	}

	[Fact]
	public void TutorialStepsRunInFileOrder()
	{
		// Writes the tutorial file to a temporary folder and points ResourcesFolder at it; the old
		// folder is restored in finally.
		string folder = Directory.CreateTempSubdirectory("tutorial-test").FullName;
		Directory.CreateDirectory(Path.Combine(folder, "tutorial"));
		File.WriteAllText(Path.Combine(folder, "tutorial", "t_order.xml"),
			"<tutorial index=\"5\"><seq><guide step=\"1\" dialog=\"11\"/><esc block=\"true\"/></seq>" +
			"<seq><guide step=\"2\" dialog=\"12\"/><guide step=\"3\" dialog=\"13\"/></seq></tutorial>");
		string resources = EngineLoop.ResourcesFolder;
		EngineLoop.ResourcesFolder = folder;
		try
		{
			EngineLoop.Reset();
			KTutorialSequence seq = new KTutorialSequence();
			seq.Load("tutorial/t_order");
			// The two seq elements flatten into one list of four entries: guide 1, the esc entry,
			// then guides 2 and 3.
			Assert.Equal(4, seq.m_datas.Count);
			Assert.IsType<KTutorialEsc>(seq.m_datas[1]);
			Assert.Equal(new[] { 1, 2, 3 }, seq.m_datas.OfType<KTutorialGuide>().Select(g => g.m_stepIdx).ToArray());
		}
		finally
		{
			EngineLoop.ResourcesFolder = resources;
			EngineLoop.Reset();
		}
	}
}

/// <summary>
/// The front server answers HAVE_DEVICE_INFO (6) for a device holding a guest record; the
/// game asks to link it to the Game Center player (the stand-in account), or else to delete it and
/// sign in to Game Center (Cancel quits). Both paths go on into the lobby.
/// </summary>
public class GameCenterLinkTests : IDisposable
{
	readonly StandInServer m_server;
	/// <summary>
	/// The device id keys the account that is registered as a guest in the constructor.
	/// </summary>
	readonly string m_device = SystemInfo.deviceUniqueIdentifier;

	public GameCenterLinkTests()
	{
		EngineLoop.Reset();
		EngineLoop.DataFolder = Directory.CreateTempSubdirectory("game-tests").FullName;
		// A random six-character suffix gives each test a fresh account name.
		GooglePlayManager.StandInAccount = "ios" + Guid.NewGuid().ToString("N").Substring(0, 6);
		m_server = StandInServer.Start(0, 0);
		m_server.Log = null;
		lock (m_server.State.SyncRoot)
		{
			m_server.State.GetOrCreateAccount(m_device);
			m_server.State.m_guestDevices.Add(m_device);
		}
		new GameObject("KApp").AddComponent<KApp>();
		Game.Wait("touch");
		// The server's front port goes into KConfig after the title screen is up and before login
		// is tapped.
		KMonoSingletonGeneratable<KConfig>.Instance.m_frontServerPort = (ushort)m_server.FrontPort;
		Game.Tap("btn_login");
		Assert.True(Game.Until(() => Game.Screen().Contains("This device has a guest record.")));
		Assert.DoesNotContain("[root agreement]", Game.Screen());
	}

	public void Dispose()
	{
		m_server.Stop();
		// The task queue is one per process: end what the unfinished sign-in left waiting.
		PelveVio.TransactionTaskManager manager = PelveVio.TransactionTaskManager.Instance;
		// Advances the queue, then closes each waiting task until none is left, and resets the
		// network flag along with it.
		manager.Next();
		for (PelveVio.TransactionTask task = manager.GetWaitingTransactionTask(); task != null; task = manager.GetWaitingTransactionTask())
		{
			task.Close();
			manager.Next();
		}
		manager.m_isInitedNetwork = false;
		EngineLoop.Reset();
	}

	bool IsGuest()
	{
		lock (m_server.State.SyncRoot)
			return m_server.State.m_guestDevices.Contains(m_device);
	}

	// The agreement, the server list and a new hero, into the lobby; the account signed in there.
	AccountState EnterLobby()
	{
		// Accepts the agreement, picks server 1 and names the hero "Linked"; the signed-in account
		// is then found by that nickname.
		Assert.True(Game.Until(() => Game.Screen().Contains("[root agreement]")));
		Game.Tap("tgl_check");
		Game.Tap("btn_close");
		Game.Tap("1");
		Game.Type("input", "Linked");
		Game.Frames(40);
		Game.Tap("btn_0");
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow != null, 20));
		lock (m_server.State.SyncRoot)
			return m_server.State.FindAccountByNickName("Linked");
	}

	[Fact]
	public void LinkingKeepsTheGuestRecordForGameCenter()
	{
		// Choosing to link: afterwards the device record and the account named in StandInAccount
		// resolve to the same AccountState.
		Game.Tap("MSG/btn_1");
		AccountState account = EnterLobby();
		Assert.False(IsGuest());
		lock (m_server.State.SyncRoot)
		{
			Assert.Same(m_server.State.FindAccount(m_device), account);
			// The Game Center player's next sign-in finds the linked record.
			Assert.Same(account, m_server.State.FindAccount(GooglePlayManager.StandInAccount));
		}
	}

	[Fact]
	public void DeletingTheGuestRecordSignsInToGameCenter()
	{
		// Choosing to delete asks again; btn_1 confirms, and afterwards the device record belongs
		// to a different account from the one signed in.
		Game.Tap("MSG/btn_2");
		Assert.True(Game.Until(() => Game.Screen().Contains("Delete it? Cancel quits the game.")));
		Game.Tap("MSG/btn_1");
		AccountState account = EnterLobby();
		Assert.False(IsGuest());
		lock (m_server.State.SyncRoot)
		{
			Assert.Same(m_server.State.FindAccount(GooglePlayManager.StandInAccount), account);
			Assert.NotSame(m_server.State.FindAccount(m_device), account);
		}
	}

	[Fact]
	public void KeepingTheGuestRecordQuits()
	{
		Game.Tap("MSG/btn_2");
		Assert.True(Game.Until(() => Game.Screen().Contains("Delete it? Cancel quits the game.")));
		// Cancel on the delete prompt sets QuitRequested and leaves the device registered as a
		// guest.
		Game.Tap("MSG/btn_2", 0);
		Assert.True(EngineLoop.QuitRequested);
		Assert.True(IsGuest());
	}
}
