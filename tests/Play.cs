using System.IO;
using System.Linq;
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
		GlobalParam.nowStep = GlobalParam.nextStep = GlobalParam.STEP.NONE;
		GlobalParam.PlayerLevel = 1;
		GlobalParam.PlayerExp = GlobalParam.Gold = GlobalParam.MissionID = 0;
		GlobalParam.PlayerStamina = 6;
		GlobalParam.PlayerDecks = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
		GlobalParam.ShowTyutorealFlg = GlobalParam.ListWindowShowFlg = GlobalParam.cardChamgeFlg = false;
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

	/// <summary>Starts a battle of the mission and waits until the player may play.</summary>
	public static BattleController Battle(int mission, params string[] saveLines)
	{
		Start(Seen.Concat(saveLines).ToArray());
		GlobalParam.MissionID = mission;
		Application.LoadLevel("Battle");
		Do("wait 5");
		return Find("BattleController").GetComponent<BattleController>();
	}

	/// <summary>Empties both fields and the enemy's deck, for a fight set up by hand.</summary>
	public static CardChoose ClearField()
	{
		foreach (GameObject card in GlobalParam.PlayerCardPos.Concat(GlobalParam.EnemyCardPos)) if (card != null) Object.Destroy(card);
		GlobalParam.PlayerCardPos = new GameObject[6];
		GlobalParam.EnemyCardPos = new GameObject[6];
		GlobalParam.EnemyUseDeckCards = new[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
		return Find("BattleController").GetComponent<CardChoose>();
	}

	/// <summary>Places a card, lets it start, and returns it.</summary>
	public static ActiveCardController Put(string side, int pos, int cardID)
	{
		GameObject card = Find("BattleController").GetComponent<CardChoose>().PutCard(side, pos, cardID);
		Do("wait 0.02");
		return card.GetComponent<ActiveCardController>();
	}

	/// <summary>A card attacks now.</summary>
	public static void Attack(ActiveCardController card)
	{
		card.nowAttackTime = 0;
		card.SamonSkillFlg = false;
		card.SendMessage("AttackCheck");
	}

	/// <summary>A save past the opening and the tutorial.</summary>
	public static readonly string[] Seen = { "trutrealOpning\tS\ttrue", "trutreal\tS\ttrue" };
}

static class PlayExtensions
{
	public static bool Shown(this string name) { GameObject o = Play.Find(name); return o != null && o.activeInHierarchy; }
}
