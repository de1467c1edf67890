using Server;
using UnityEngine;
using Xunit;

/// <summary>
/// A tutorial started as the game starts it (the cube button opens tutorial 2 over the
/// cube while it is incomplete) runs its steps through the player's taps to its end.
/// </summary>
public class TutorialTests : IClassFixture<LobbyFixture>
{
	readonly LobbyFixture m_game;

	public TutorialTests(LobbyFixture game)
	{
		m_game = game;
	}

	[Fact]
	public void CubeMixTutorialRunsThroughTheTapsToItsEnd()
	{
		KTutorialManager tutorials = KMonoSingletonGeneratable<KTutorialManager>.Instance;
		Assert.True(Game.Until(() => !tutorials.IsOnGoingTutorial()));
		m_game.Reach(1);		// the cube opens on floor 1
		Game.Tap("btn_cube");
		Assert.True(Game.Until(() => tutorials.IsOnGoingTutorial() && Game.Screen().Contains("Put three items in the cube")));

		Game.Tap("touch");
		// The three practice items of the tutorial's own warehouse, then the mix.
		for (int i = 0; i < 3; ++i)
			Game.Tap("tuto_cube_mix/warehouse_slots/" + i + "/inven_" + i);
		Game.Tap("tuto_cube_mix/pos_itemmix/btn_mix");
		Assert.True(Game.Until(() => Game.Screen().Contains("Here is the new item the cube made.")));
		Assert.Equal(100032, tutorials.m_warehouse[0].m_index);

		Game.Tap("touch");
		Assert.True(Game.Until(() => !tutorials.IsOnGoingTutorial()));
		Assert.True(tutorials.IsCompleteTutorial(2));
		Assert.Null(UnityEngine.GameObject.Find("tuto_cube_mix"));
		lock (m_game.Server.State.SyncRoot)
			Assert.Contains(2u, m_game.Server.State.FindAccount(m_game.Account).m_info.m_completeTutorial);
	}
}

/// <summary>
/// A new player's account: no tutorial done yet.
/// </summary>
public class FirstFloorFixture : LobbyFixture
{
	protected override void Seed(AccountState account)
	{
		account.m_info.m_completeTutorial.Remove(1);
	}
}

/// <summary>
/// Tutorial 1 starts in a new player's first lobby, leads through the battle button and
/// the floor list into the first floor, and holds the fight while it explains it.
/// </summary>
public class FirstFloorTutorialTests : IClassFixture<FirstFloorFixture>
{
	readonly FirstFloorFixture m_game;

	public FirstFloorTutorialTests(FirstFloorFixture game)
	{
		m_game = game;
	}

	[Fact]
	public void TheFirstLobbyLeadsIntoTheFirstFloorAndThroughItsFight()
	{
		KTutorialManager tutorials = KMonoSingletonGeneratable<KTutorialManager>.Instance;
		Assert.True(Game.Until(() => Game.Screen().Contains("Welcome, wanderer.")));
		Assert.True(tutorials.IsOnGoingTutorial());
		Game.Tap("touch");
		Assert.Contains("Tap Battle to choose a floor.", Game.Screen());
		Game.Tap("touch");
		Game.Tap("btn_battle");
		Assert.Contains("Enter the first floor.", Game.Screen());
		Game.Tap("touch");
		Game.Tap("1");

		// On the floor the guide stops the fight until it is read.
		Assert.True(Game.Until(() => Game.Screen().Contains("Monsters come to you."), 20), Game.Screen());
		Assert.Equal(0f, Time.timeScale);
		Game.Tap("touch");
		Assert.True(Time.timeScale > 0f);
		Assert.True(Game.Until(() => Game.Screen().Contains("Clear the floor, then step into the portal"), 30), Game.Screen());
		Game.Tap("touch");
		Assert.True(Game.Until(() => !tutorials.IsOnGoingTutorial()));
		lock (m_game.Server.State.SyncRoot)
			Assert.Contains(1u, m_game.Server.State.FindAccount(m_game.Account).m_info.m_completeTutorial);
		Assert.False(tutorials.CheckCompleteTutorial(1));
	}
}
