using System;
using System.Collections.Generic;
using System.Diagnostics;
using PelveVio;
using Server;
using UnityEngine;
using Xunit;

/// <summary>
/// From the title through sign-in, the front server, the terms, the server window and a
/// new account's nickname into the lobby; keep-alive and reconnecting to the host.
/// </summary>
public class StartTests : IClassFixture<LobbyFixture>
{
	readonly LobbyFixture m_game;

	public StartTests(LobbyFixture game)
	{
		m_game = game;
	}

	[Fact]
	public void Job1TitleLoadsTheTablesAndSignsInWithTheStandInAccount()
	{
		Assert.NotNull(KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(100001));
		Assert.Equal(m_game.Account, KMonoSingletonGeneratable<KConfig>.Instance.m_PID);
	}

	[Fact]
	public void Job2And3FrontServerSignedInTheAccountThatAcceptedTheTerms()
	{
		lock (m_game.Server.State.SyncRoot)
		{
			AccountState account = m_game.Server.State.GetOrCreateAccount(m_game.Account);
			Assert.True(account.m_clauseAccepted);
			Assert.Equal(account.m_accountId, KMonoSingletonGeneratable<KNetwork>.Instance.accountId);
		}
	}

	[Fact]
	public void Job4And5NewAccountReachesTheLobbyWithItsWindowsAndHero()
	{
		string screen = Game.Screen();
		Assert.Contains("[root lobby_new]", screen);
		Assert.Contains("[root chat_s]", screen);
		Assert.Contains("[root quest]", screen);
		Assert.Contains(m_game.Nickname, screen);
		Assert.Equal(m_game.Nickname, KMonoSingletonGeneratable<KMy>.Instance.User.m_name);
		Assert.NotNull(KMonoSingletonGeneratable<KActorManager>.Instance.GetChampion());
		lock (m_game.Server.State.SyncRoot)
			Assert.Equal(m_game.Nickname, m_game.Server.State.FindAccountByNickName(m_game.Nickname).m_info.m_name);
	}

	[Fact]
	public void HostAnswersKeepAliveAndADroppedConnectionLogsInAgain()
	{
		List<string> log = new List<string>();
		m_game.Server.Log = line => { lock (log) log.Add(line); };
		try
		{
			Assert.True(Game.Until(() => { lock (log) return log.Exists(l => l.Contains("<- C2HS_KEEP_ALIVE")); }));

			foreach (HostSession session in m_game.Server.HostSessions())
				session.Close();
			Assert.True(Game.Until(() => { lock (log) return log.Exists(l => l.Contains("-> 0 HS2C_USER_RE_LOGIN")); }));
			Assert.True(Game.Until(() => Singleton<TransactionTaskManager>.Instance.m_isInitedNetwork));
			Assert.Contains("[root lobby_new]", Game.Screen());
		}
		finally
		{
			m_game.Server.Log = null;
		}
	}
}

/// <summary>
/// Escape in the lobby asks, and OK quits.
/// </summary>
public class QuitTests : IClassFixture<LobbyFixture>
{
	public QuitTests(LobbyFixture game)
	{
	}

	[Fact]
	public void EscapeInTheLobbyAsksAndOkQuits()
	{
		// Escape waits for the scene change to end, closes the popups the lobby opened, then asks.
		for (int i = 0; i < 10 && !Game.Screen().Contains("Leave the game?"); ++i)
		{
			EngineLoop.PressKey(KeyCode.Escape);
			Game.Frames(10);
		}
		Assert.Contains("Leave the game?", Game.Screen());
		Assert.False(EngineLoop.QuitRequested);

		Game.Tap("btn_1");
		Assert.True(EngineLoop.QuitRequested);
	}
}

/// <summary>
/// A game stopped at the title, ready for the tap to start.
/// </summary>
public class TitleFixture : LobbyFixture
{
	protected override bool GoesToLobby
	{
		get { return false; }
	}
}

/// <summary>
/// The nickname window refuses an empty name, a banned word and a name taken on the server
/// with the game's messages, then takes a free one.
/// </summary>
public class NicknameTests : IClassFixture<TitleFixture>
{
	readonly TitleFixture m_game;

	public NicknameTests(TitleFixture game)
	{
		m_game = game;
	}

	[Fact]
	public void RefusedNamesGetTheGamesMessageAndAFreeOneEntersTheLobby()
	{
		lock (m_game.Server.State.SyncRoot)
			m_game.Server.State.GetOrCreateAccount("someone else").CreateHero(1, "Taken");
		Game.Tap("btn_login");
		Game.Tap("tgl_check");
		Game.Tap("btn_close");

		// On the server list, the front server's pong comes every second, and the game answers it with a ping a second
		// later without holding up its frames.
		List<string> log = new List<string>();
		m_game.Server.Log = line => { lock (log) log.Add(line); };
		Stopwatch watch = Stopwatch.StartNew();
		long longest = 0;
		Func<bool> pinged = () => { lock (log) return log.Exists(l => l.Contains("<- C2FR_PING")); };
		while (!pinged() && watch.ElapsedMilliseconds < 6000)
		{
			long start = watch.ElapsedMilliseconds;
			Game.Frames(1);
			longest = Math.Max(longest, watch.ElapsedMilliseconds - start);
		}
		m_game.Server.Log = null;
		Assert.True(pinged());
		Assert.True(longest < 500, "a frame took " + longest + " ms");

		Game.Tap("1");
		Game.Wait("input");
		Game.Frames(40);	// the nickname window takes OK only after a second

		Game.Tap("btn_0");
		Assert.DoesNotContain("[MSG]", Game.Screen());

		Game.Type("input", "admin");
		Game.Tap("btn_0");
		Assert.Contains("That contains words that are not allowed.", Game.Screen());
		Game.Tap("MSG/btn_0");

		Game.Type("input", "admin7");
		Game.Tap("btn_0");
		Assert.Contains("That contains words that are not allowed.", Game.Screen());
		Game.Tap("MSG/btn_0");

		Game.Type("input", "Taken");
		Game.Tap("btn_0");
		Assert.True(Game.Until(() => Game.Screen().Contains("That nickname cannot be used.")));
		Game.Tap("MSG/btn_0");

		Game.Type("input", m_game.Nickname);
		Game.Tap("btn_0");
		Assert.True(Game.Until(() => KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow != null));
	}
}

/// <summary>
/// A task the server never answers is retried over a new connection, and after the third
/// time-out the game asks whether to try again. (The stand-in has no handler for the recommended
/// communities request, which nothing in the game's screens sends.)
/// </summary>
public class StalledTaskTests : IClassFixture<LobbyFixture>
{
	public StalledTaskTests(LobbyFixture game)
	{
	}

	[Fact]
	public void StalledTaskIsRetriedThenTheGameAsks()
	{
		new GetRecommendCommunityTask();
		TransactionTask task = Singleton<TransactionTaskManager>.Instance.GetWaitingTransactionTask();
		Assert.NotNull(task);

		Assert.True(Game.Until(() => Game.Screen().Contains("The connection is slow. Try again?"), 40));
		Assert.Same(task, Singleton<TransactionTaskManager>.Instance.GetWaitingTransactionTask());
		Assert.False(EngineLoop.QuitRequested);
	}
}
