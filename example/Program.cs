// The host: registers the scenes, loads Home, runs frames at 60 a second and takes commands from
// standard input: wait SECONDS, tap OBJECTNAME[#N], click, press BUTTON, key Escape, show, quit.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runner drives Host from text commands, with each command turned into frames and input.
/// </summary>
public static class Runner
{
	public static void Start()
	{
		// Host is reset and the three scenes are registered before Home is loaded, and one frame
		// runs at once.
		Host.Reset();
		Host.scenes["Home"] = HomeScene.Make;
		Host.scenes["Battle"] = BattleScene.Make;
		Host.scenes["ENDING"] = EndingScene.Make;
		Host.LoadLevel("Home");
		Host.Frame();
	}

	static void Frames(int n)
	{
		// Stops early once Application.quitting is set.
		for (int i = 0; i < n && !Application.quitting; i++) Host.Frame();
	}

	// An active scene object by name; NAME#N is the N-th of that name, from 1.
	static GameObject Find(string name)
	{
		string[] parts = name.Split('#');
		// For example, "Card#3" skips two matching active objects and gives the third; without "#"
		// it gives the first, and null if there are fewer.
		int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
		return Host.Objects().Where(o => o.name == parts[0] && o.activeInHierarchy).Skip(n - 1).FirstOrDefault();
	}

	static void Touch(Vector3 at)
	{
		// The button is held for one frame and released on the next; CardChoose raycasts on the
		// down frame and taps on the release, and since tapAddTime is still 0, which is below
		// 0.15, a tap always counts.
		Input.mouseButton = true;
		Input.mousePosition = at;
		Input.touches.Add(new Touch { position = new Vector2(at.x, at.y) });
		Frames(1);
		Input.mouseButton = false;
		Input.touches.Clear();
		Frames(1);
	}

	static string Path(GameObject o)
	{
		Transform parent = o.transform.parent;
		// Builds the path from the root down, e.g. "UIPanel/PlayerPanel/PlayerLife".
		return (parent != null ? Path(parent.gameObject) + "/" : "") + o.name;
	}

	public static void Do(string line)
	{
		// The line is split into at most two parts, so the argument may contain spaces; lines that
		// are empty or start with "#" are ignored.
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			// Seconds become frames at 60 per second: "wait 0.5" gives 30 frames, and the
			// invariant culture makes "." the decimal mark.
			case "wait": Frames((int)Math.Round(double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) * 60)); break;
			case "click": Touch(Vector3.zero); break;
			case "tap":
				GameObject target = Find(arg);
				if (target == null) Host.Say("nothing named " + arg + " is shown");
				else Touch(Camera.main.WorldToScreenPoint(target.transform.position));
				break;
			case "press": Host.Press(arg); Frames(1); break;
			case "key":
				// The key is parsed by its KeyCode name and held for one frame.
				Input.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				Frames(1);
				Input.keys.Clear();
				break;
			case "show":
				foreach (GameObject o in Host.Objects().Where(o => o.activeInHierarchy))
				{
					UILabel label = o.GetComponent<UILabel>();
					UISprite sprite = o.GetComponent<UISprite>();
					// Each active object prints at most one line: its label text with newlines
					// shown as " / ", otherwise its sprite name, otherwise "(tap)" if it has a
					// collider.
					if (label != null && label.text != "") Console.WriteLine("  " + Path(o) + ": " + label.text.Replace("\n", " / "));
					else if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) Console.WriteLine("  " + Path(o) + " [" + sprite.spriteName + "]");
					else if (o.GetComponent<BoxCollider>() != null) Console.WriteLine("  " + Path(o) + " (tap)");
				}
				// Lists only buttons whose objects are active in the hierarchy.
				Console.WriteLine("  buttons: " + string.Join(" ", Host.buttons.Where(b => b.Value.Key.activeInHierarchy).Select(b => b.Key)));
				break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	public static void Main()
	{
		Host.echo = true;
		Start();
		string line;
		while (!Application.quitting && (line = Console.In.ReadLine()) != null) Do(line);
		PlayerPrefs.Save();
	}
}
