/*
 * Drives the running game client through taps and typed text against an in-process server, and
 * checks the client's managers and screen dump on one side and the server's account and guild
 * state on the other. xUnit gives each test class one fixture instance, so server accounts, guilds
 * and other players persist from test to test; each test clears what it needs first, such as a
 * leftover guild or a spent action point total. Every read or write of server state is made under
 * SyncRoot, because the server works on the same objects from its own thread. ModeFixture builds
 * on SocialFixture but replaces its Seed without calling it, so the mode account gets no mails and
 * 1000 rather than 500 cash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Server;
using TypeDefine;
using UnityEngine;
using Xunit;

/// <summary>
/// The account of the social tests: two mails waiting, diamonds for a guild, action points to
/// donate.
/// </summary>
public class SocialFixture : LobbyFixture
{
	/// <summary>
	/// The seeded values feed later assertions: the 500 cash appears as the diamonds left after
	/// founding a guild (500 minus GuildCreateCost), and the two mails are what Job55 receives,
	/// first one and then all.
	/// </summary>
	protected override void Seed(AccountState account)
	{
		account.m_info.m_cash = 500;
		// Job59 donates 1000 of these points and expects 4000 to remain on both the client and the
		// server.
		account.m_actionPoint = 5000;
		account.AddMail(MakeMail("Admin", "Welcome gift", 100003, 1));		// Flame Edge
		account.AddMail(MakeMail("Admin", "Coffee break", 900004, 3));		// Healing Draught x3
	}

	/// <summary>
	/// Builds a mail carrying a single identified item stack. The item's type and class are copied
	/// from the server item table row for itemIndex, so the index must be one that table holds.
	/// </summary>
	public static W2MailInfo MakeMail(string sender, string title, uint itemIndex, int count)
	{
		W2MailInfo mail = new W2MailInfo();
		mail.m_sender = sender;
		mail.m_mailTitle = title;
		ServerItemRow row = ServerTables.FindItem(itemIndex);
		W2SimpleItem item = new W2SimpleItem();
		item.m_itemIndex = itemIndex;
		item.m_itemCount = count;
		item.m_itemType = (ushort)row.m_type;
		item.m_itemClass = (ushort)row.m_class;
		item.m_isIdentifyed = 1;
		mail.m_item.Add(item);
		return mail;
	}

	/// <summary>
	/// Another player on the server (made by the test under the lock): an account with a hero,
	/// not signed in.
	/// </summary>
	public AccountState OtherPlayer(string nickName)
	{
		// Looks the player up by nickname first, so calls from different tests get the same
		// account back and keep earlier changes to it. A new account's id is "other" plus the
		// nickname, and its hero is made with class 1. The caller must hold SyncRoot.
		AccountState other = Server.State.FindAccountByNickName(nickName);
		if (other == null)
		{
			other = Server.State.GetOrCreateAccount("other" + nickName);
			other.CreateHero(1, nickName);
		}
		return other;
	}
}

/// <summary>
/// Mail, chat and the block list, rankings, finding, joining, making and running a
/// guild, from the lobby; and the rules they rest on.
/// </summary>
public class SocialTests : IClassFixture<SocialFixture>
{
	/// <summary>
	/// There is one instance per test class, so state left by one test is still there for the next.
	/// </summary>
	readonly SocialFixture m_game;

	public SocialTests(SocialFixture game)
	{
		m_game = game;
		// Each job starts from the lobby: close what an earlier one left open.
		KMonoSingletonGeneratable<KGUI>.Instance.PopAllTutoWindow();
		// Pops up to ten windows, which clears the stacks these tests leave behind. Two frames
		// then let the UI settle before the first tap.
		for (int i = 0; i < 10; ++i)
			KMonoSingletonGeneratable<KGUI>.Instance.PopWindow();
		Game.Frames(2);
	}

	/// <summary>
	/// Fetched from the server by account id on each use. Read it only under SyncRoot.
	/// </summary>
	AccountState Account
	{
		get { return m_game.Server.State.FindAccount(m_game.Account); }
	}

	static KUser User
	{
		get { return KMonoSingletonGeneratable<KMy>.Instance.User; }
	}

	/// <summary>
	/// Fails with the whole screen dump as the message, so a timeout shows where the UI stopped.
	/// </summary>
	static void Until(Func<bool> condition)
	{
		Assert.True(Game.Until(condition), Game.Screen());
	}

	[Fact]
	public void Job55ListsTheMailAndReceivesOneThenAll()
	{
		Game.Tap("btn_mail");
		Until(() => Game.Screen().Contains("[root mail]"));
		Assert.Contains("Welcome gift", Game.Screen());
		Assert.Contains("Coffee break", Game.Screen());

		// Receiving the first cell's mail drops the client's list from two to one. Receiving all
		// clears the rest.
		Game.Tap("cell_mail(Clone)/btn");
		Until(() => KMonoSingletonGeneratable<KMailManager>.Instance.Mails.Count == 1);
		Game.Tap("btn_all");
		Until(() => KMonoSingletonGeneratable<KMailManager>.Instance.Mails.Count == 0);
		Assert.DoesNotContain("Welcome gift", Game.Screen());
		Assert.Contains(User.m_warehouse, i => i.m_index == 100003);
		Assert.Contains(User.m_warehouse, i => i.m_index == 900004);
		lock (m_game.Server.State.SyncRoot)
		{
			// The server side has to match: no mails left, the single item in m_items, and the
			// three-count stack merged into one count of 3.
			Assert.Empty(Account.m_mails);
			Assert.Contains(Account.m_items.Values, i => i.m_itemBase.m_itemIndex == 100003);
			Assert.Equal(3, Account.StackCount(900004));
		}
	}

	[Fact]
	public void Job56ChatsInTheChannelChangesChannelAndBlocksAPlayer()
	{
		AccountState other;
		lock (m_game.Server.State.SyncRoot)
		{
			// The other player is put in channel 7 before the switch, so its channel line can
			// reach this player only once both share that channel.
			other = m_game.OtherPlayer("Chatty");
			other.m_channel = 7;
		}
		Game.Tap("btn_chat");
		Until(() => Game.Screen().Contains("[root chatting_new]"));
		Game.Tap("btn_channel");
		Game.Type("channel_input", "7");
		Game.Enter();
		Until(() => KMonoSingletonGeneratable<KChattingManager>.Instance.ChannelName == "7");

		Game.Type("chat_input", "hello there");
		Game.Enter();
		Until(() => Game.Screen().Contains("hello there"));
		lock (m_game.Server.State.SyncRoot)
		{
			// The server stores the channel as a ulong, so the typed "7" must arrive as 7ul.
			Assert.Equal(7ul, Account.m_channel);
			m_game.Server.State.Chat(other, (byte)eCHATTING_TYPE.CHANNEL, "hi from Chatty");
		}
		Until(() => Game.Screen().Contains("hi from Chatty"));

		// Taps the ban button of a chat cell. The next assertion checks that it was Chatty's nick
		// that went onto the client's ban list.
		Game.Tap("cell_chat(Clone)/btn_ban");
		Assert.True(KMonoSingletonGeneratable<KChattingManager>.Instance.IsBanNick("Chatty"));
		lock (m_game.Server.State.SyncRoot)
			m_game.Server.State.Chat(other, (byte)eCHATTING_TYPE.CHANNEL, "still here");
		// The check is for an absence, which Until cannot wait on, so a fixed 30 frames give the
		// blocked line time to arrive if it were going to.
		Game.Frames(30);
		Assert.DoesNotContain("still here", Game.Screen());

		Game.Tap("btn_banlist");
		Until(() => Game.Screen().Contains("[root ban]"));
		Assert.Contains("Chatty", Game.Screen());
		// Tapping the name in the ban window releases the ban.
		Game.Tap("Chatty");
		Assert.False(KMonoSingletonGeneratable<KChattingManager>.Instance.IsBanNick("Chatty"));
		Game.Tap("root ban/btn_close");

		// The guild tab: a line goes to the guild's members only.
		AccountState guildmate;
		lock (m_game.Server.State.SyncRoot)
		{
			// The player may still be in a guild from an earlier test, so it leaves first.
			// CreateGuild then makes the player the owner.
			LeaveAnyGuild();
			ServerGuild guild = m_game.Server.State.CreateGuild(Account, "Talkers");
			guildmate = m_game.OtherPlayer("Guildmate");
			// Guildmate persists between runs and may already be in a guild, so it joins only when
			// it has none.
			if (guildmate.m_guild == null)
				m_game.Server.State.JoinGuild(guild, guildmate);
		}
		Game.Tap("GUILD");
		Game.Type("chat_input", "guild meeting");
		Game.Enter();
		Until(() => Game.Screen().Contains("guild meeting"));
		lock (m_game.Server.State.SyncRoot)
			m_game.Server.State.Chat(guildmate, (byte)eCHATTING_TYPE.GUILD, "see you there");
		Until(() => Game.Screen().Contains("see you there"));
		Assert.Equal(eCHATTING_TYPE.GUILD, KMonoSingletonGeneratable<KChattingManager>.Instance.ChattingType);
		Game.Tap("CHANNEL");
		// Back on the channel tab the guild line is gone, because it is shown only on the guild
		// tab.
		Assert.DoesNotContain("see you there", Game.Screen());
		Game.Tap("root chatting_new/btn_close");
	}

	[Fact]
	public void Job57ShowsTheFloorAndLevelRankings()
	{
		lock (m_game.Server.State.SyncRoot)
		{
			// Climber leads on floors but has a low level, and Veteran leads on level. This lets
			// each list show that it sorts by its own key.
			AccountState climber = m_game.OtherPlayer("Climber");
			climber.m_hero.m_worldInfo.m_topFloor = 40;
			climber.m_hero.m_heroLevel = 2;
			AccountState veteran = m_game.OtherPlayer("Veteran");
			veteran.m_hero.m_heroLevel = 30;
		}
		Game.Tap("btn_rank");
		Until(() => Game.Screen().Contains("[root rank]"));
		List<KRankInfo> floors = KRankManager.Instance.GetCurrentRankList();
		Assert.Equal("Climber", floors[0].m_nickName);
		Assert.Equal(40, floors[0].m_floorNumber);
		Assert.Contains("Climber", Game.Screen());

		Game.Tap("RANK_LEVEL");
		// The level tab is ready once the level-30 label appears.
		Until(() => Game.Screen().Contains("30 Lv"));
		Assert.Equal("Veteran", KRankManager.Instance.GetCurrentRankList()[0].m_nickName);
		Assert.True(KRankManager.Instance.GetCurrentMyRankInfo().m_rank > 0);
	}

	[Fact]
	public void ChatFilterKeepsABannedLineOffTheServer()
	{
		Game.Tap("btn_chat");
		Until(() => Game.Screen().Contains("[root chatting_new]"));
		Game.Type("chat_input", "get freegems here");
		Game.Enter();
		Until(() => Game.Screen().Contains("That contains words that are not allowed."));
		// After the refusal message, 20 more frames pass before the check that the refused line
		// never reached the chat.
		Game.Frames(20);
		Assert.DoesNotContain("get freegems here", Game.Screen());
		// The refused text is also cleared from the input.
		Assert.Equal("", Game.Wait("chat_input").GetComponent<UIInput>().value);
		// Chat has its own list (SLANG_CHAT): a word banned only in names goes through.
		Game.Type("chat_input", "ask the moderator");
		Game.Enter();
		Until(() => Game.Screen().Contains("ask the moderator"));
		Game.Tap("root chatting_new/btn_close");
	}

	[Fact]
	public void BlockListRefusesATwiceBlockedNickAndAFullListAndIsSaved()
	{
		KIOSystem io = KMonoSingletonGeneratable<KIOSystem>.Instance;
		List<string> nicks = Enumerable.Range(1, 20).Select(i => "Pest" + i).ToList();
		try
		{
			// AddBan reports its result as a code: 0 for added, 1 for a nick already on the list,
			// and 2 when the list is full. The test expects the list to be full once 20 nicks are
			// on it. It also assumes the list starts empty.
			Assert.Equal(0, io.AddBan(nicks[0]));
			Assert.Equal(1, io.AddBan(nicks[0]));
			for (int i = 1; i < nicks.Count; ++i)
				Assert.Equal(0, io.AddBan(nicks[i]));
			Assert.Equal(2, io.AddBan("OneTooMany"));
			// The list is saved in PlayerPrefs under BAN_LIST, one nick per line.
			Assert.Contains("Pest20", PlayerPrefs.GetString("BAN_LIST", "").Split('\n'));
		}
		finally
		{
			// The nicks are released even when an assertion fails, so the saved list does not stay
			// full for later runs.
			foreach (string nick in nicks)
				io.ReleaseBan(nick);
		}
		// Releasing also rewrites the saved list.
		Assert.DoesNotContain("Pest1", PlayerPrefs.GetString("BAN_LIST", "").Split('\n'));
	}

	/// <summary>
	/// Takes the player out of any guild (and guild request) an earlier test left it in.
	/// </summary>
	void LeaveAnyGuild()
	{
		// The caller holds SyncRoot. A guild the player owns is also removed from the server's
		// m_guilds, and a pending request is cleared on both sides: the player leaves the guild's
		// applicants and m_guildWaiting is reset.
		ServerState state = m_game.Server.State;
		ServerGuild guild = Account.m_guild;
		if (guild != null)
		{
			if (guild.IsOwner(Account))
				state.m_guilds.Remove(guild);
			state.LeaveGuild(Account);
		}
		if (Account.m_guildWaiting != null)
			Account.m_guildWaiting.m_applicants.Remove(Account);
		Account.m_guildWaiting = null;
	}

	/// <summary>
	/// Clicks the button of the active cell whose label shows text.
	/// </summary>
	static void TapInCell(string cell, string text, string button)
	{
		// Polls until an active object named cell has a UILabel child with exactly the given text
		// and a click sent to its button child is accepted. The lambda stores the match in found.
		// Ten frames then let the click's effects appear.
		GameObject found = null;
		Assert.True(Game.Until(() => (found = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
			.FirstOrDefault(g => g.name == cell && g.activeInHierarchy && g.GetComponentsInChildren<UILabel>().Any(l => l.text == text))) != null
			&& UICamera.SendClick(KUtil.FindGameObjectByName(found, button))), "no " + text + " in " + cell + "\n" + Game.Screen());
		Game.Frames(10);
	}

	[Fact]
	public void Job58FindsAndAsksToJoinAGuildThenFoundsOne()
	{
		ServerGuild ironclad;
		lock (m_game.Server.State.SyncRoot)
		{
			LeaveAnyGuild();
			// Ironclad is reused if an earlier run made it, with Founder as its owner. The
			// description is set again either way.
			ironclad = m_game.Server.State.FindGuildByName("Ironclad") ?? m_game.Server.State.CreateGuild(m_game.OtherPlayer("Founder"), "Ironclad");
			ironclad.m_info.m_description = "Steel and patience";
		}
		Game.Tap("btn_guild");
		Until(() => Game.Screen().Contains("[root guild]"));
		Assert.Contains("Steel and patience", Game.Screen());

		// The lowercase query must still match exactly the one guild named Ironclad.
		Game.Type("input_search", "ironclad");
		Game.Tap("btn_search");
		Until(() => KMonoSingletonGeneratable<KGuildManager>.Instance.m_recommendGuildInfos.Count == 1);
		TapInCell("cell_guild(Clone)", "Ironclad", "btn");
		Until(() => Game.Screen().Contains("Your request to join was sent."));
		lock (m_game.Server.State.SyncRoot)
			Assert.Same(ironclad, Account.m_guildWaiting);
		Game.Tap("btn_0");

		Game.Tap("btn_create");
		Game.Type("root guild_create/input", "Wayfarers");
		Game.Tap("btn_ok");
		Until(() => Game.Screen().Contains("Your guild was founded!"));
		Assert.True(KMonoSingletonGeneratable<KMy>.Instance.IsGuildMaster());
		Assert.Contains("Wayfarers", Game.Screen());
		// Seed's 500 cash less the founding cost.
		Assert.Equal(500 - ServerState.GuildCreateCost, (int)User.m_diamond);
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal("Wayfarers", Account.m_guild.m_info.m_guildName);
			// Founding a guild also withdrew the pending request, so Ironclad has no applicants
			// left.
			Assert.Empty(ironclad.m_applicants);
		}
	}

	[Fact]
	public void Job59RunsAGuildApprovesRejectsKicksEditsDonatesAndRanks()
	{
		ServerGuild guild;
		lock (m_game.Server.State.SyncRoot)
		{
			ServerState state = m_game.Server.State;
			LeaveAnyGuild();
			guild = state.CreateGuild(Account, "Keepers");
			// Slacker becomes a member and Newbie and Stranger become applicants, with each link
			// set on both sides: the applicant's waiting guild and the guild's applicant list.
			state.JoinGuild(guild, m_game.OtherPlayer("Slacker"));
			foreach (string nick in new[] { "Newbie", "Stranger" })
			{
				AccountState applicant = m_game.OtherPlayer(nick);
				applicant.m_guildWaiting = guild;
				guild.m_applicants.Add(applicant);
			}
			// Points are reset here because an earlier test may have spent them, and the donation
			// below expects to start from 5000.
			Account.m_actionPoint = 5000;
		}
		Game.Tap("btn_guild");
		Until(() => Game.Screen().Contains("Keepers"));

		Game.Tap("GUILD_VOLUNTEER");
		TapInCell("cell_guild_member(Clone)", "Newbie", "btn_accept");
		Until(() => Game.Screen().Contains("The member was accepted."));
		Game.Tap("btn_0");
		TapInCell("cell_guild_member(Clone)", "Stranger", "btn_rejection");
		Game.Tap("btn_0");
		Game.Tap("GUILD_MEMBER");
		TapInCell("cell_guild_member(Clone)", "Slacker", "btn_kick");
		Game.Tap("btn_1");
		Until(() => Game.Screen().Contains("The member was removed."));
		Game.Tap("btn_0");
		lock (m_game.Server.State.SyncRoot)
		{
			// Members are kept in order: the owner first, then Newbie once accepted. Slacker is
			// gone after the kick and Stranger was never added.
			Assert.Equal(new[] { m_game.Nickname, "Newbie" }, guild.m_members.Select(a => a.m_info.m_name));
			Assert.Empty(guild.m_applicants);
		}

		Game.Tap("GUILD_INFO");
		Game.Type("modify_input", "We climb together");
		Game.Tap("btn_save_intro");
		Until(() => KMonoSingletonGeneratable<KMy>.Instance.MyGuildInfo.m_description == "We climb together");
		Game.Type("notice_input", "Dungeon at nine");
		Game.Tap("btn_save_notice");
		Until(() => KMonoSingletonGeneratable<KMy>.Instance.MyGuildInfo.m_notice == "Dungeon at nine");

		Game.Tap("GUILD_DUNGEON");
		Game.Tap("1000");
		Game.Tap("btn_1");
		Until(() => Game.Screen().Contains("You donated 1000 points."));
		Game.Tap("btn_0");
		// The client's copy of the player's action points after the 1000 donation: 5000 - 1000 =
		// 4000.
		Assert.Equal(4000, KMonoSingletonGeneratable<KMy>.Instance.MyGuildBaseInfo.m_actionPoint);

		Game.Tap("GUILD_INFO");
		Game.Tap("guild_info/btn_rank");
		Until(() => Game.Screen().Contains("[root guild_rank]"));
		// The donor tops the guild dungeon ranking as the only member who has donated.
		Assert.Equal(m_game.Nickname, KMonoSingletonGeneratable<KGuildManager>.Instance.GetCurrentGuildDungeonRankList()[0].m_nickName);
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal("We climb together", guild.m_info.m_description);
			Assert.Equal("Dungeon at nine", guild.m_info.m_notice);
			// The guild was just created, so its dungeon points are exactly the one 1000 donation.
			Assert.Equal(1000, guild.m_dungeon.m_dungeonPoint);
			Assert.Equal(4000, Account.m_actionPoint);
		}
	}

	[Fact]
	public void Job59LeavesAGuildAndDisbandsOne()
	{
		ServerGuild other;
		lock (m_game.Server.State.SyncRoot)
		{
			LeaveAnyGuild();
			// Boss owns Drifters and the player joins only as a member, so the leave button
			// applies. btn_1 confirms the prompts.
			other = m_game.Server.State.CreateGuild(m_game.OtherPlayer("Boss"), "Drifters");
			m_game.Server.State.JoinGuild(other, Account);
		}
		Game.Tap("btn_guild");
		Until(() => Game.Screen().Contains("Drifters"));
		Game.Tap("btn_leave");
		Game.Tap("btn_1");
		Until(() => Game.Screen().Contains("You left the guild."));
		Assert.False(KMonoSingletonGeneratable<KMy>.Instance.IsJoinGuild());
		Game.Tap("btn_0");
		Game.Tap("root guild/btn_close");

		lock (m_game.Server.State.SyncRoot)
		{
			Assert.DoesNotContain(Account, other.m_members);
			// The player now founds Loners as owner, which is the case where disbanding is
			// offered.
			m_game.Server.State.CreateGuild(Account, "Loners");
		}
		Game.Tap("btn_guild");
		Until(() => Game.Screen().Contains("Loners"));
		Game.Tap("btn_break");
		Game.Tap("btn_1");
		Until(() => Game.Screen().Contains("The guild was disbanded."));
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Null(Account.m_guild);
			// Disbanding removes the guild from the server as well as from the player.
			Assert.Null(m_game.Server.State.FindGuildByName("Loners"));
		}
	}
}

/// <summary>
/// The account of the mode tests: honor for the level dungeon's quick clears, a place in the
/// tower's and PvP's last seasons, diamonds, a dragon gate key (the day's tickets come with the
/// login).
/// </summary>
public class ModeFixture : SocialFixture
{
	/// <summary>
	/// Clearing floors opens content. Reach(10) leaves the player at the point
	/// TheLevelDungeonOpensOnItsFirstFloor checks as the unlock.
	/// </summary>
	public ModeFixture()
	{
		Reach(10);		// a player who has climbed to the modes (content locks)
	}

	/// <summary>
	/// Replaces SocialFixture's Seed without calling it, so this account has no mails and its
	/// action points are left as they are.
	/// </summary>
	protected override void Seed(AccountState account)
	{
		account.m_info.m_honorPoint = 300;
		account.m_info.m_cash = 1000;
		account.m_towerPrevPoint = 120;		// last season's climb, its reward not yet taken
		account.m_pvpPrevPoint = 40;
		// Both flags start at 0 so the season rewards can be taken in the tower and PvP tests.
		account.m_towerPrevSeason.m_rewardFlag = account.m_pvpPrevSeason.m_rewardFlag = 0;
		// One key, which Job64 uses up.
		account.CreateItem(HostSession.DragonKeyIndex, 1, 1);
	}
}

/// <summary>
/// The guild dungeon, the challenge tower, PvP, the level dungeon's quick clear and
/// the dragon world, from the lobby; and the mode managers' clear and fail states.
/// </summary>
public class ModeTests : IClassFixture<ModeFixture>
{
	readonly ModeFixture m_game;

	/// <summary>
	/// A mode test ends by returning to the lobby, and the next test can start while the lobby is
	/// still loading. The constructor therefore waits up to 20 for the lobby window, with no
	/// loading screen, before popping windows.
	/// </summary>
	public ModeTests(ModeFixture game)
	{
		m_game = game;
		// A mode left by an earlier job ends in the lobby: wait until it is built again.
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY
			&& KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow != null && !Game.Screen().Contains("[root loading]"), 20), Game.Screen());
		KMonoSingletonGeneratable<KGUI>.Instance.PopAllTutoWindow();
		for (int i = 0; i < 10; ++i)
			KMonoSingletonGeneratable<KGUI>.Instance.PopWindow();
		Game.Frames(2);
	}

	AccountState Account
	{
		get { return m_game.Server.State.FindAccount(m_game.Account); }
	}

	static KUser User
	{
		get { return KMonoSingletonGeneratable<KMy>.Instance.User; }
	}

	static void Until(Func<bool> condition)
	{
		Assert.True(Game.Until(condition), Game.Screen());
	}

	[Fact]
	public void TheLevelDungeonOpensOnItsFirstFloor()
	{
		// At 9 the button shows the lock message and the window stays shut. At 10 it opens. The
		// test leaves the fixture at 10.
		m_game.Reach(9);
		Game.Tap("btn_lvdungeon");
		Assert.Contains("Clear more floors to unlock this.", Game.Screen());
		Assert.DoesNotContain("[root level dungeon]", Game.Screen());
		Game.Tap("btn_0");
		m_game.Reach(10);
		Game.Tap("btn_lvdungeon");
		Until(() => Game.Screen().Contains("[root level dungeon]"));
	}

	[Fact]
	public void Job63QuickClearsTheLevelDungeonOnceTenTimesAndMax()
	{
		// Example with 300 honor: one clear leaves 290, ten more leave 190, and max uses the
		// remaining 19 clears, shown as 38,000 exp, leaving 300 % 10 = 0. That is 30 clears in
		// all, or 300 / 10 * 2000 = 60,000 exp.
		m_game.Reach(25);
		int honor;
		long exp;
		lock (m_game.Server.State.SyncRoot)
		{
			honor = Account.m_info.m_honorPoint;	// 300, and more for each PvP fight so far
			exp = Account.m_hero.m_exp;
		}
		Game.Tap("btn_lvdungeon");
		Until(() => Game.Screen().Contains("[root level dungeon]"));
		Assert.Contains("20", Game.Screen());		// the floor 20 row: 10 honor, 2,000 exp

		Game.Tap("btn_quickclear_1");
		Until(() => User.m_honor == honor - 10);
		Game.Tap("btn_0");
		Game.Tap("btn_quickclear_10");
		Until(() => User.m_honor == honor - 110);
		Game.Tap("btn_0");
		Game.Tap("btn_quickclear_max");
		Until(() => Game.Screen().Contains(((honor - 110) / 10 * 2000).ToString("N0")));	// the clears left x 2,000 exp
		Assert.Equal(honor % 10, User.m_honor);
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(honor % 10, Account.m_info.m_honorPoint);
			Assert.Equal(exp + honor / 10 * 2000, Account.m_hero.m_exp);
			// The exp may have raised the hero's level, so the server and the client must agree on
			// it.
			Assert.Equal(Account.m_hero.m_heroLevel, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level);
		}
	}

	[Fact]
	public void Job61ShowsTowerRanksTakesTheSeasonRewardClimbsAndLeaves()
	{
		lock (m_game.Server.State.SyncRoot)
		{
			// Oldtimer's 500 last-season points beat the player's 120, which puts the player in
			// place 2. Towerman's 75 shows in the current ranking.
			m_game.OtherPlayer("Towerman").m_towerCurrSeason.m_point = 75;
			m_game.OtherPlayer("Oldtimer").m_towerPrevPoint = 500;
		}
		Game.Tap("btn_tower");
		Until(() => Game.Screen().Contains("[root tower_new]"));
		Assert.Contains("Towerman", Game.Screen());
		Assert.Contains("75 P", Game.Screen());
		// The day's five tickets. Entering the tower spends one, which leaves 4.
		Assert.Contains("5 / 5", Game.Screen());

		Game.Tap("RANK_TOWER_BEFORE");
		Until(() => Game.Screen().Contains("Oldtimer"));
		int diamonds = (int)User.m_diamond;
		Game.Tap("btn_reward");
		Until(() => User.m_prevInfo.m_rewardFlag == 1);
		// Both the flag and the diamonds are awaited, since each may update on the client
		// separately.
		Until(() => (int)User.m_diamond == diamonds + 150);		// place 2: the 2-10 row
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(1, Account.m_towerPrevSeason.m_rewardFlag);

		Game.Tap("RANK_TOWER");
		Game.Tap("root tower_new/btn_challenge");
		Until(() => KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.TOWER);
		Assert.Equal(4, User.m_towerInfo.m_ticketCount);
		// The hero fights on its own until it falls; then the tower sends it back with its points.
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY, 120), Game.Screen());
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.False(Account.m_inTower);
			// The points the tower sent back match on the client and the server.
			Assert.Equal(User.m_towerInfo.m_point, Account.m_towerCurrSeason.m_point);
		}
	}

	[Fact]
	public void Job62SetsThePresetTakesTheSeasonRewardGetsMatchesAndFights()
	{
		AccountState rival;
		lock (m_game.Server.State.SyncRoot)
		{
			rival = m_game.OtherPlayer("Rival");
			rival.m_pvpCurrSeason.m_point = 30;
		}
		Game.Tap("btn_challenge");
		Until(() => Game.Screen().Contains("[root challenge_new]"));
		Assert.Contains("Rival", Game.Screen());
		// Picking preset 1 is saved on the server as m_selectedPvPPresetIndex2.
		Game.Tap("view_preset/1");
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(1, Account.m_hero.m_selectedPvPPresetIndex2);

		Game.Tap("RANK_CHALLENGE_BEFORE");
		int diamonds = (int)User.m_diamond;
		Game.Tap("root challenge_new/btn_reward");
		Until(() => (int)User.m_diamond == diamonds + 500);		// place 1 of the last season
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(1, Account.m_pvpPrevSeason.m_rewardFlag);
			Assert.Equal(2, Account.m_items.Values.Count(i => i.m_itemBase.m_itemIndex == 29));
		}

		Game.Tap("RANK_CHALLENGE");
		Game.Tap("btn_ready");
		Until(() => Game.Screen().Contains("[root challenge ready]"));
		Assert.Contains("Rival", Game.Screen());
		// The opponent's cell is named by its hero id.
		Game.Tap(rival.m_hero.m_heroId.ToString());
		Until(() => KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.CHALLENGE);
		Assert.Equal(rival.m_hero.m_heroId, (ulong)KMonoSingletonGeneratable<KChallengeManager>.Instance.EnemyInfo.m_ID);
		// Both heroes fight on their own; the result goes to the server and the lobby comes back.
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY, 120), Game.Screen());
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Null(Account.m_pvpTarget);
			// One fight spent one of the five tickets.
			Assert.Equal(4, Account.m_pvpCurrSeason.m_ticketCount);
			// The automatic fight can go either way: a win gives PvpWinPoint, starting from this
			// account's 0 current-season points, and a loss records Rival as having beaten the
			// player.
			Assert.True(Account.m_pvpCurrSeason.m_point == HostSession.PvpWinPoint || Account.m_pvpBeatenBy.Contains(rival.m_hero.m_heroId));
			Assert.Equal(Account.m_pvpCurrSeason.m_point, User.m_pvpCurrentInfo.m_point);
		}
	}

	[Fact]
	public void Job64OpensTheDragonWorldWithTheKeyEntersFightsAndLeaves()
	{
		Game.Tap("btn_character");
		// The storage tab is named by the key's category. The cell is the active storage button
		// bound to that exact item.
		KItem key = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex((int)HostSession.DragonKeyIndex);
		Game.Tap(key.GetCategory().ToString());
		KItemButton cell = Array.Find(UnityEngine.Object.FindObjectsOfType<KItemButton>(), b => b.m_item == key && b.name.StartsWith("storage_") && b.gameObject.activeInHierarchy);
		Assert.NotNull(cell);
		Game.Tap(cell.name);
		// Confirming opens instance world 1 and uses up the key.
		Game.Tap("btn_1");
		Until(() => KMonoSingletonGeneratable<KMy>.Instance.GetInstanceWorldInfo(1) != null);
		Until(() => KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex((int)HostSession.DragonKeyIndex) == null);
		Game.Tap("root character/btn_close");
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Null(Account.FindStack(HostSession.DragonKeyIndex));
			// The world just opened is expected first in the server's list, owned by this player.
			Assert.Equal(m_game.Nickname, m_game.Server.State.OpenInstanceWorlds()[0].m_ownerUser);
		}

		Game.Tap("btn_lair");
		Game.Tap("btn_1");
		Until(() => KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.DRAGONWORLD);
		// The hero fights the dragons on its own until it falls; its gold and loot go to the server.
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY, 120), Game.Screen());
		ulong world = KMonoSingletonGeneratable<KMy>.Instance.GetInstanceWorldInfo(1).m_instanceWorldId;
		// One entry is counted on the client for this world and on the server.
		Assert.Equal(1, KMonoSingletonGeneratable<KDragonWorldManager>.Instance.GetEnteredCount(world));
		lock (m_game.Server.State.SyncRoot)
		{
			Assert.Equal(0ul, Account.m_inWorld);
			Assert.Equal(1, Account.m_enteredWorld.m_enteredCount);
		}
	}

	[Fact]
	public void Job60OpensTheGuildDungeonPicksALevelFightsAndSeesTheResult()
	{
		ServerGuild guild;
		ulong pieces;
		lock (m_game.Server.State.SyncRoot)
		{
			// Reuses a guild left by an earlier test or founds Delvers.
			guild = Account.m_guild ?? m_game.Server.State.CreateGuild(Account, "Delvers");
			guild.m_dungeon.m_dungeonStatus = 0;
			// One donation short of the maximum. The 1000 donation below brings the total to
			// exactly MAX_GUILD_DONATE_POINT, which opens the dungeon (status 1).
			guild.m_dungeon.m_dungeonPoint = DEFINE.MAX_GUILD_DONATE_POINT - 1000;	// the members' donations so far
			// Exactly the 1000 the donation needs, and the join count restarts at 0 so entering
			// can be counted.
			Account.m_actionPoint = 1000;
			Account.m_guildDungeonJoinCount = 0;
			pieces = Account.m_holyItemPoint;
		}
		Game.Tap("btn_guild");
		Until(() => Game.Screen().Contains("Delvers"));
		Game.Tap("GUILD_DUNGEON");
		Game.Tap("1000");
		Game.Tap("btn_1");
		Until(() => KMonoSingletonGeneratable<KMy>.Instance.MyGuildDungeonInfo.m_dungeonStatus == 1);
		Game.Tap("btn_0");
		Game.Tap("btn_EnterDungeon");
		Until(() => Game.Screen().Contains("[root guild_dungeon]"));
		Game.Tap("cell_guild_dungeon(Clone)/1");
		Until(() => KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.GUILDDUNGEON);
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(1, Account.m_guildDungeonJoinCount);
		// The scene can change before the fight starts, so the test waits for the manager's
		// private state to reach PLAY.
		Until(() => ManagerState<eGUILDDUNGEON_STATE>(KMonoSingletonGeneratable<KGuildDungeonManager>.Instance) == eGUILDDUNGEON_STATE.PLAY);
		Assert.Equal(1, KMonoSingletonGeneratable<KActorManager>.Instance.GetMonsterCount());		// the boss

		// The hero fights the boss on its own; a clear shows the pieces won, a fall goes straight back.
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KGUI>.Instance.GuildDungeonResultWindow != null
			|| KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY, 120), Game.Screen());
		// Only a clear shows the result window, with no monsters left and one piece won. A fall
		// returns to the lobby without it.
		if (KMonoSingletonGeneratable<KGUI>.Instance.GuildDungeonResultWindow != null)
		{
			Assert.Equal(0, KMonoSingletonGeneratable<KActorManager>.Instance.GetMonsterCount());
			Assert.Contains("x 1", Game.Screen());
			Game.Tap("btn_leave");
		}
		Until(() => KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY);
		lock (m_game.Server.State.SyncRoot)
		{
			// The level chosen is reset to 0 once the player is back in the lobby.
			Assert.Equal(0, Account.m_guildDungeonLevel);
			// The server adds exactly the count the client reports as won, whether that is a clear
			// or a fall.
			Assert.Equal(pieces + (ulong)KMonoSingletonGeneratable<KMy>.Instance.m_gainPieceCount, Account.m_holyItemPoint);
		}
	}

	/// <summary>
	/// Reads the private instance field m_currentState through reflection. The manager's runtime
	/// type must have that field, and it must hold a T. The challenge manager's state is an
	/// eTOWER_STATE.
	/// </summary>
	static T ManagerState<T>(object manager)
	{
		return (T)manager.GetType().GetField("m_currentState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(manager);
	}

	/// <summary>
	/// Starts a fight against Rival from the lobby and waits until it is being played.
	/// </summary>
	AccountState StartFight()
	{
		AccountState rival;
		lock (m_game.Server.State.SyncRoot)
		{
			rival = m_game.OtherPlayer("Rival");
			// Five tickets are set again so that fights run back to back never run out.
			Account.m_pvpCurrSeason.m_ticketCount = 5;
		}
		Game.Tap("btn_challenge");
		Game.Tap("btn_ready");
		Game.Tap(rival.m_hero.m_heroId.ToString());
		Until(() => ManagerState<eTOWER_STATE>(KMonoSingletonGeneratable<KChallengeManager>.Instance) == eTOWER_STATE.PLAY);
		return rival;
	}

	[Fact]
	public void ChallengeClearWinsPointsAndFailMarksTheOpponentForRevenge()
	{
		StartFight();
		long points;
		lock (m_game.Server.State.SyncRoot)
			points = Account.m_pvpCurrSeason.m_point;
		int honor = User.m_honor;
		// Forcing CLEAR skips the fight. The server gives PvpWinPoint and PvpWinHonor.
		KMonoSingletonGeneratable<KChallengeManager>.Instance.SetNextState(eTOWER_STATE.CLEAR);
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY, 30), Game.Screen());
		Assert.Equal(points + HostSession.PvpWinPoint, User.m_pvpCurrentInfo.m_point);
		Assert.True(Game.Until(() => User.m_honor == honor + HostSession.PvpWinHonor), Game.Screen());	// honor for the level dungeon

		// The lobby must be fully rebuilt before the next fight can be started from it.
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow != null && !Game.Screen().Contains("[root loading]"), 30), Game.Screen());
		AccountState rival = StartFight();
		// A forced FAIL leaves the points unchanged, adds PvpLoseHonor and records the rival in
		// m_pvpBeatenBy for revenge.
		KMonoSingletonGeneratable<KChallengeManager>.Instance.SetNextState(eTOWER_STATE.FAIL);
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY, 30), Game.Screen());
		Assert.Equal(points + HostSession.PvpWinPoint, User.m_pvpCurrentInfo.m_point);
		Assert.True(Game.Until(() => User.m_honor == honor + HostSession.PvpWinHonor + HostSession.PvpLoseHonor), Game.Screen());
		lock (m_game.Server.State.SyncRoot)
			Assert.Contains(rival.m_hero.m_heroId, Account.m_pvpBeatenBy);
	}

	[Fact]
	public void GuildDungeonClearShowsThePiecesWonAndFailGoesStraightBack()
	{
		ServerGuild guild;
		lock (m_game.Server.State.SyncRoot)
		{
			guild = Account.m_guild ?? m_game.Server.State.CreateGuild(Account, "Delvers");
			// The dungeon is opened only when it is not already open, since an earlier test may
			// have opened it.
			if (guild.m_dungeon.m_dungeonStatus != 1)
				m_game.Server.State.OpenGuildDungeon(guild);
			Account.m_guildDungeonJoinCount = 0;
		}
		// Runs a clear and then a fail in the same open dungeon. The join count was reset so both
		// entries are allowed.
		foreach (eGUILDDUNGEON_STATE end in new[] { eGUILDDUNGEON_STATE.CLEAR, eGUILDDUNGEON_STATE.FAIL })
		{
			Assert.True(Game.Until(() => KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow != null && !Game.Screen().Contains("[root loading]"), 30), Game.Screen());
			Game.Tap("btn_guild");
			Game.Tap("GUILD_DUNGEON");
			Game.Tap("btn_EnterDungeon");
			Game.Tap("cell_guild_dungeon(Clone)/1");
			Until(() => ManagerState<eGUILDDUNGEON_STATE>(KMonoSingletonGeneratable<KGuildDungeonManager>.Instance) == eGUILDDUNGEON_STATE.PLAY);
			ulong pieces;
			lock (m_game.Server.State.SyncRoot)
				pieces = Account.m_holyItemPoint;
			KMonoSingletonGeneratable<KGuildDungeonManager>.Instance.SetNextState(end);
			if (end == eGUILDDUNGEON_STATE.CLEAR)
			{
				Until(() => Game.Screen().Contains("[root guilddungeon_result]"));
				Assert.Contains("x 1", Game.Screen());		// level 1: one piece
				Game.Tap("btn_leave");
			}
			Assert.True(Game.Until(() => KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY, 30), Game.Screen());
			lock (m_game.Server.State.SyncRoot)
				Assert.Equal(pieces + (end == eGUILDDUNGEON_STATE.CLEAR ? 1ul : 0ul), Account.m_holyItemPoint);
		}
	}
}
