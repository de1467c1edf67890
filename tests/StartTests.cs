using System;
using System.Collections.Generic;
using PelveVio;
using Server;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1-5: from the title through sign-in, the front server, the terms, the server window and a
/// new account's nickname into the lobby; job 12: keep-alive and reconnecting to the host.
/// </summary>
public class StartTests : IClassFixture<LobbyFixture>
{
	readonly LobbyFixture m_game;

	public StartTests(LobbyFixture game)
	{
		m_game = game;
	}

	[Fact]
	public void NewAccountReachesTheLobbyWithItsHero()
	{
		string screen = Game.Screen();
		Assert.Contains("[root lobby_new]", screen);
		Assert.Contains(m_game.Nickname, screen);
		Assert.Equal(m_game.Nickname, KMonoSingletonGeneratable<KMy>.Instance.User.m_name);
		lock (m_game.Server.State.SyncRoot)
			Assert.True(m_game.Server.State.GetOrCreateAccount(m_game.Account).m_clauseAccepted);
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
/// Job 13: Escape in the lobby asks, and OK quits.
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
