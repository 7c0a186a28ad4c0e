/*
 * Drives finished battles through Play and checks the result screen, the saved PlayerPrefs and the
 * scenes that follow. Each test calls Finish with a mission index, a turn count, the life left and
 * save entries, then reads labels, shown objects and stored keys.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests
{
	// Ends the battle of the mission after the given turns with the player's life left.
	static void Finish(int mission, int turns, int life, params string[] save)
	{
		// Turns and life are set before nextStep, so the end step reads them, and the 10-second
		// wait lets the result sequence reach its screen.
		Play.Battle(mission, save);
		Play.ClearField();
		GlobalParam.trunNum = turns;
		GlobalParam.PlayerNowLife = life;
		GlobalParam.nextStep = GlobalParam.STEP.GAMEEND;
		Play.Do("wait 10");
	}

	[Fact]
	public void WinScoresStarsGoldExperienceAndUnlocksTheNextChapter()
	{
		// Mission 2 won in 10 turns with 20 life scores 4000, pays 5 gold and raises PlayerStamina
		// from 3 to 6.
		Finish(2, 10, 20, "CarrentMisson\tI\t2", "PlayerStamina\tI\t3");
		Assert.Equal("决胜", Play.Text("ResultText"));
		Assert.Equal(new[] { "10", "0", "4000" }, new[] { "TimeText", "LifeText", "ScoreText" }.Select(Play.Text));
		Assert.True("NewRecord".Shown());
		Assert.True("Star2".Shown());
		Assert.Equal(" X 5 GET!", Play.Text("GoldText"));
		Assert.Equal(5, PlayerPrefs.GetInt("Gold"));
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerLevel"));
		Assert.Equal(2000, PlayerPrefs.GetInt("PlayerExp"));
		Assert.Equal(6, PlayerPrefs.GetInt("PlayerStamina"));
		Assert.True("ChapterWindow".Shown());
		Play.Do("press ChapterClose", "press Home");
		Assert.Equal("Home", Application.loadedLevelName);
		Play.Do("press Mission");
		Assert.True("Mission3".Shown());
	}

	[Fact]
	public void StarsAlreadyEarnedGiveNoMoreGold()
	{
		// With two stars and a score of 9999 already stored, 1500 is no new record, and gold goes
		// from 4 to 6.
		Finish(0, 25, 10, "MissonCler0\tI\t2", "MissionScore0\tI\t9999", "Gold\tI\t4");
		Assert.Equal("1500", Play.Text("ScoreText"));
		Assert.False("NewRecord".Shown());
		Assert.True("Star0".Shown());
		Assert.False("Star1".Shown());
		Assert.Equal(6, PlayerPrefs.GetInt("Gold"));
		Assert.False("ChapterWindow".Shown());
	}

	[Fact]
	public void LossScoresTheTurnsAndPaysOneGold()
	{
		// Zero life is a loss, and 25 turns still scores 2300.
		Finish(0, 25, 0);
		Assert.Equal("败北", Play.Text("ResultText"));
		Assert.Equal("2300", Play.Text("ScoreText"));
		Assert.Equal(1, PlayerPrefs.GetInt("Gold"));
		Assert.False("Star0".Shown());
		Assert.False(PlayerPrefs.HasKey("MissonCler1"));
	}

	[Fact]
	public void LastMissionWonGoesToTheEnding()
	{
		// With FinalBattle set, winning mission 5 sends Home to the ending scene, and a second
		// press reaches Home.
		Finish(5, 10, 20, "CarrentMisson\tI\t5", "FinalBattle\tS\ttrue");
		Play.Do("press Home");
		Assert.Equal("ENDING", Application.loadedLevelName);
		Assert.True(PlayerPrefs.HasKey("GameClear"));
		Play.Do("press Home");
		Assert.Equal("Home", Application.loadedLevelName);
	}
}
