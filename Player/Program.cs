// The start: does what the Unity engine does with the game's first scene (one object carrying KApp,
// then frames until Application.Quit), takes the player's taps from standard input and prints the
// screen as text. A line names an object to tap; "name=text" types into an input (and selects it);
// "!Escape" presses a key ("!Return" submits the selected input); an empty line prints the screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
	// Frames a tap waits for its object to appear, and frames run after a tap before the screen is printed.
	const int WAIT_FRAMES = 30 * 60;
	const int SETTLE_FRAMES = 30 * 3;

	public static int Main(string[] args)
	{
		BlockingCollection<string> taps = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
				taps.Add(line.Trim());
			taps.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();

		GameObject app = new GameObject("KApp");
		app.AddComponent<KApp>();

		while (!EngineLoop.QuitRequested)
		{
			string tap;
			if (taps.TryTake(out tap))
			{
				if (tap.StartsWith("!"))
					EngineLoop.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), tap.Substring(1)));
				else if (tap.Length > 0)
					Tap(tap);
				Frames(SETTLE_FRAMES);
				Console.WriteLine(Screen());
			}
			else if (taps.IsCompleted)
			{
				Frames(SETTLE_FRAMES);
				Console.WriteLine(Screen());
				break;
			}
			else
			{
				Frames(1);
			}
		}
		return 0;
	}

	/// <summary>
	/// Runs frames at about the engine's pace, so the sockets and timers see real time pass too.
	/// </summary>
	static void Frames(int count)
	{
		for (int i = 0; i < count && !EngineLoop.QuitRequested; ++i)
		{
			EngineLoop.RunFrame();
			Thread.Sleep((int)(EngineLoop.FrameStep * 1000f));
		}
	}

	/// <summary>
	/// Clicks the newest active object with that name (or whose path ends with it) that takes the click,
	/// waiting for one; "name=text" selects the newest such object's input and types the text into it instead.
	/// </summary>
	static void Tap(string line)
	{
		int split = line.IndexOf('=');
		string name = split < 0 ? line : line.Substring(0, split);
		for (int i = 0; i < WAIT_FRAMES && !EngineLoop.QuitRequested; ++i)
		{
			List<GameObject> all = FindAll(name);
			GameObject target = all.Count > 0 ? all[all.Count - 1] : null;
			if (target != null && split >= 0)
			{
				UICamera.selectedObject = target;	// typing goes to the selected input, as after a tap on it
				target.GetComponent<UIInput>().value = line.Substring(split + 1);
			}
			if (target != null && (split >= 0 || all.FindLast(UICamera.SendClick) != null))
			{
				Console.WriteLine("> " + line);
				return;
			}
			Frames(1);
		}
		Console.WriteLine("> no active object named " + name + " takes it");
	}

	public static GameObject Find(string name)
	{
		List<GameObject> all = FindAll(name);
		return all.Count > 0 ? all[all.Count - 1] : null;
	}

	static List<GameObject> FindAll(string name)
	{
		List<GameObject> found = new List<GameObject>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			string path = t.name;
			for (Transform p = t.parent; p != null; p = p.parent)
				path = p.name + "/" + path;
			if (t.name == name || path.EndsWith("/" + name))
				found.Add(t.gameObject);
		}
		return found;
	}

	/// <summary>
	/// The active windows (or other UI roots) in creation order, each with the text of its visible
	/// labels.
	/// </summary>
	public static string Screen()
	{
		Dictionary<GameObject, List<string>> groups = new Dictionary<GameObject, List<string>>();
		List<GameObject> order = new List<GameObject>();
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			string text = NGUIText.StripSymbols(label.text ?? "").Trim();
			if (!label.enabled || text.Length == 0)
				continue;
			// The nearest window, else the top object under the UI root.
			Transform owner = label.transform;
			while (owner.parent != null && owner.parent.parent != null && owner.GetComponent<KWindow>() == null)
				owner = owner.parent;
			if (!groups.ContainsKey(owner.gameObject))
			{
				groups[owner.gameObject] = new List<string>();
				order.Add(owner.gameObject);
			}
			groups[owner.gameObject].Add(text.Replace("\n", " "));
		}
		StringBuilder sb = new StringBuilder("== screen ==");
		foreach (GameObject go in order)
			sb.Append("\n[" + go.name + "] " + string.Join(" | ", groups[go]));
		return sb.ToString();
	}
}
