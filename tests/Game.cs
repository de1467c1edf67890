using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Server;
using UnityEngine;

/// <summary>
/// Drives the game as Player does: frames, taps on objects by name, typing into inputs, the screen
/// as text. Every wait is bounded.
/// </summary>
public static class Game
{
	public static void Frames(int count)
	{
		for (int i = 0; i < count; ++i)
			EngineLoop.RunFrame();
	}

	/// <summary>
	/// Runs frames (letting the sockets work between them) until the condition holds.
	/// </summary>
	public static bool Until(Func<bool> condition, double seconds = 10)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!condition())
		{
			if (watch.Elapsed.TotalSeconds > seconds || EngineLoop.QuitRequested)
				return false;
			EngineLoop.RunFrame();
			Thread.Sleep(1);
		}
		return true;
	}

	public static GameObject Wait(string name)
	{
		GameObject found = null;
		if (!Until(() => (found = Program.Find(name)) != null))
			throw new Exception("no active object named " + name + "\n" + Program.Screen());
		return found;
	}

	/// <summary>
	/// Clicks the newest active object with that name as NGUI would, once it takes clicks, then
	/// lets the game answer.
	/// </summary>
	public static void Tap(string name, int frames = 10)
	{
		GameObject found = null;
		if (!Until(() => (found = Program.Find(name)) != null && UICamera.SendClick(found)))
			throw new Exception("no clickable object named " + name + "\n" + Program.Screen());
		Frames(frames);
	}

	/// <summary>
	/// Selects the input (as a tap on it does) and types the text into it, as Player does.
	/// </summary>
	public static void Type(string name, string text)
	{
		GameObject input = Wait(name);
		UICamera.selectedObject = input;
		input.GetComponent<UIInput>().value = text;
	}

	/// <summary>
	/// Presses Enter, which submits the selected input, then lets the game answer.
	/// </summary>
	public static void Enter()
	{
		EngineLoop.PressKey(KeyCode.Return);
		Frames(10);
	}

	public static string Screen()
	{
		return Program.Screen();
	}
}

/// <summary>
/// Starts the stand-in servers and the game the way Player does, and taps through the title, the
/// terms, the server window and the new account's nickname into the lobby (once per test class).
/// </summary>
public class LobbyFixture : IDisposable
{
	public readonly StandInServer Server;
	public readonly string Account;
	public readonly string Nickname;

	public LobbyFixture()
	{
		EngineLoop.Reset();
		EngineLoop.DataFolder = Directory.CreateTempSubdirectory("game-tests").FullName;
		Account = "tester" + Guid.NewGuid().ToString("N").Substring(0, 6);
		Nickname = "Hero" + Account.Substring(6, 4);
		GooglePlayManager.StandInAccount = Account;
		Server = StandInServer.Start(0, 0);
		Server.Log = null;
		Server.KeepAliveInterval = TimeSpan.FromSeconds(1);
		lock (Server.State.SyncRoot)
		{
			// The player has been through the first floor's tutorial (it leads into the dungeon);
			// FirstFloorFixture takes it from the start.
			Server.State.GetOrCreateAccount(Account).m_info.m_completeTutorial.Add(1);
			Seed(Server.State.GetOrCreateAccount(Account));
		}

		new GameObject("KApp").AddComponent<KApp>();
		Game.Wait("touch");
		KMonoSingletonGeneratable<KConfig>.Instance.m_frontServerPort = (ushort)Server.FrontPort;
		if (!GoesToLobby)
			return;
		Game.Tap("btn_login");
		Game.Tap("tgl_check");
		Game.Tap("btn_close");
		Game.Tap("1");
		Game.Type("input", Nickname);
		Game.Frames(40);	// the nickname window takes OK only after a second
		Game.Tap("btn_0");
		if (!Game.Until(() => KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow != null && !Game.Screen().Contains("[root loading]"), 20))
			throw new Exception("the lobby did not open\n" + Game.Screen());
	}

	/// <summary>
	/// False stops at the title, ready for the tap to start.
	/// </summary>
	protected virtual bool GoesToLobby
	{
		get { return true; }
	}

	/// <summary>
	/// A fixture's own setup of the account on the server before it signs in (under the lock).
	/// </summary>
	protected virtual void Seed(AccountState account)
	{
	}

	/// <summary>
	/// The hero has reached floor (a test's setup of progress the account would have made in
	/// the field): the server keeps it and tells the signed-in client, as after a floor.
	/// </summary>
	public void Reach(int floor)
	{
		lock (Server.State.SyncRoot)
		{
			AccountState account = Server.State.FindAccount(Account);
			account.m_hero.m_worldInfo.m_topFloor = floor;
			account.m_session.Push(HS_C_Packet.HS_C_Protocol.HS2C_UPDATE_TOP_FLOOR, new HS_C_Packet.PKT_HS2C_UPDATE_TOP_FLOOR(ref floor).Serialize);
		}
		Game.Until(() => KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber == floor);
	}

	public void Dispose()
	{
		Server.Stop();
		// The task queue is one per process (one game per process on a phone): end what is left.
		PelveVio.TransactionTaskManager manager = PelveVio.TransactionTaskManager.Instance;
		manager.Next();
		for (PelveVio.TransactionTask task = manager.GetWaitingTransactionTask(); task != null; task = manager.GetWaitingTransactionTask())
		{
			task.Close();
			manager.Next();
		}
		manager.m_isInitedNetwork = false;
		manager.m_waitorder = false;
		EngineLoop.Reset();
	}
}
