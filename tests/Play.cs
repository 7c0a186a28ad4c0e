using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as a player would, on a new save holding the given lines.</summary>
static class Play
{
	public static void Start(params string[] saveLines)
	{
		string path = Path.GetTempFileName();
		File.WriteAllLines(path, saveLines);
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", path);
		typeof(GlobalParam).TypeInitializer.Invoke(null, null);
		AdMobBanner.log.Clear();
		NendAdBanner.log.Clear();
		Random.seed = 1;
		Runner.Start();
	}

	public static void Do(params string[] lines)
	{
		foreach (string line in lines) Runner.Do(line);
		Assert.Empty(Host.errors);
	}

	public static GameObject Find(string name) { return Host.Objects().Find(o => o.name == name); }
	public static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

	/// <summary>A save past the opening and the tutorial.</summary>
	public static readonly string[] Seen = { "trutrealOpning\tS\ttrue", "trutreal\tS\ttrue" };
}
