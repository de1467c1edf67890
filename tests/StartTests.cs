using Xunit;

/// <summary>
/// Jobs 1-5: from the title through sign-in, the front server, the terms, the server window and a
/// new account's nickname into the lobby.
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
}
