/*
 * These tests cover the title and home screens run from a chosen save: first-launch seeding, the
 * opening story, the status plate, stamina, the collection, deck editing, missions, sound and ads.
 * Each test calls Play.Start again to begin from a fresh temporary save. Static settings such as
 * Application.systemLanguage and Screen.height are changed inside try blocks and restored in
 * finally, because later tests share them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests
{
	[Fact]
	public void FirstLaunchSeedsTheStarterDeckOnceAndPlaysTheOpening()
	{
		Play.Start();
		// With an empty save, each starter deck ID is seeded with one owned copy.
		Assert.All(GlobalParam.PlayerDecks, id => Assert.Equal(1, PlayerPrefs.GetInt("CardID" + id)));
		Assert.True("OpningPanel".Shown());
		Assert.False("HomePanel".Shown());
		Assert.False(Play.Find("MainCamera").GetComponent<AudioSource>().isPlaying);

		// Once FarstDack is present the saved counts stay as they are: card 0 keeps 3 and card 1
		// stays unset.
		Play.Start("FarstDack\tS\ttrue", "CardID0\tI\t3", "trutrealOpning\tS\ttrue");
		Assert.Equal(3, PlayerPrefs.GetInt("CardID0"));
		Assert.Equal(0, PlayerPrefs.GetInt("CardID1"));
		Assert.True("HomePanel".Shown());
		// This save has no trutreal key, and the tutorial flag is expected to be on.
		Assert.True(GlobalParam.TyutorealFlg);
	}

	[Fact]
	public void BackKeyAtTheTitleQuits()
	{
		Play.Start(Play.Seen);
		Play.Do("wait 0.1", "key Escape");
		Assert.True(Application.quitting);
		// Quitting from the title also removes the AdMob object.
		Assert.Null(Play.Find("AdMob"));
	}

	[Fact]
	public void OpeningStepsThroughItsScenesAndSavesWhenItEnds()
	{
		Play.Start();
		// The first scene stays without a subtitle for about 4 s. After that, each click made 1.1
		// s after the last one moves to the next of the 8 scenes.
		Play.Do("click", "wait 2");
		Assert.Equal("", Play.Text("Subtitle"));
		Play.Do("wait 2", "click");
		Assert.Equal("Story 1", Play.Text("Subtitle"));
		for (int i = 2; i <= 8; i++) Play.Do("wait 1.1", "click");
		Assert.Equal("Story 8", Play.Text("Subtitle"));
		Assert.False(PlayerPrefs.HasKey("trutrealOpning"));
		Play.Do("wait 1.1", "click");
		// Only the click after scene 8 ends the opening and saves the trutrealOpning key.
		Assert.True(PlayerPrefs.HasKey("trutrealOpning"));
		Assert.True("HomePanel".Shown());
		Assert.False("OpningPanel".Shown());
		Assert.True(Play.Find("MainCamera").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void OpeningSkipsInJapanese()
	{
		Application.systemLanguage = SystemLanguage.Japanese;
		try
		{
			Play.Start();
			Play.Do("wait 1.1", "press Skip");
			Assert.Equal("物語 1", Play.Text("Subtitle"));
			Assert.Equal("昔々、ある王国で…", Play.Text("ScrollText"));
			Assert.Equal("コピーライト", Play.Text("Copyright"));
		}
		finally { Application.systemLanguage = SystemLanguage.English; }
	}

	/// <summary>
	/// DateTime ticks are 100 ns long, so 1300 s ago is Now.Ticks minus 13,000,000,000, stored as a
	/// string the way the game saves it.
	/// </summary>
	static string Ticks(double secondsAgo) { return (DateTime.Now.Ticks - (long)(secondsAgo * 10000000)).ToString(); }

	[Fact]
	public void StatusPlateShowsThePlayerAndRestoresStaminaForTimeAway()
	{
		// Stamina 3 after 1300 s away becomes 5 with 08:20 (500 s) to the next point. That fits
		// one point per 600 s: two points use 1200 s, and the remaining 100 s leave 500 s.
		Play.Start(Play.Seen.Concat(new[] { "PlayerLevel\tI\t2", "PlayerExp\tI\t70", "CarrentMisson\tI\t4", "PlayerStamina\tI\t3", "staminaTime\tS\t" + Ticks(1300) }).ToArray());
		Play.Do("wait 0.1");
		Assert.Equal(new[] { "Level 2", "EXP 70 / 3000", "LIFE 22", "F2" }, new[] { "Level", "Exp", "Life", "Floor" }.Select(Play.Text));
		Assert.Equal(5, PlayerPrefs.GetInt("PlayerStamina"));
		Assert.Equal("08:20", Play.Text("StaminaTime"));
		Assert.Equal(5, Enumerable.Range(0, 6).Count(i => Play.Find("Hart" + i).GetComponent<UISprite>().color.Equals(Color.white)));

		// 36000 s away would give far more than a full refill, but stamina stops at 6.
		Play.Start(Play.Seen.Concat(new[] { "PlayerStamina\tI\t5", "staminaTime\tS\t" + Ticks(36000) }).ToArray());
		Play.Do("wait 0.1");
		Assert.Equal(6, GlobalParam.PlayerStamina);
	}

	[Fact]
	public void CollectionFiltersSortsAndShowsACardsDetail()
	{
		Play.Start(Play.Seen);
		Play.Do("press Cards", "wait 1");
		Assert.Equal("10 / 11", Play.Text("HaveNumber"));
		Assert.Equal(10, Host.Objects().Count(o => o.name == "ListCard"));
		Play.Do("press Back", "wait 0.1");
		Assert.Equal(5, Host.Objects().Count(o => o.name == "ListCard"));
		// Each press moves to the next of six orders, and the seventh press wraps back to the
		// first.
		string[] sorts = { "攻击力", "生命值", "费用", "行动力", "稀有性", "卡牌ID", "攻击力" };
		foreach (string sort in sorts)
		{
			Play.Do("press Sort");
			Assert.Equal(sort, Play.Text("SortText"));
		}
		Play.Do("wait 0.1", "tap ListCard#1");
		Assert.Equal("Mage", Play.Text("Name"));
		Assert.False("Use".Shown());
		// A tap made right after the detail closes opens nothing; the same tap works after 0.5 s.
		Play.Do("press DetailClose", "tap ListCard#5");
		Assert.False("CardWindow".Shown());
		Play.Do("wait 0.5", "tap ListCard#5");
		Assert.Equal("Priest", Play.Text("Name"));
		Play.Do("press Close");
		Assert.True("HomePanel".Shown());
		Assert.Equal("ShowBanner", AdMobBanner.log.Last());
		// A tab pressed before the opening build runs replaces it.
		Play.Do("press Cards", "press Front", "wait 1");
		Assert.Equal(5, Host.Objects().Count(o => o.name == "ListCard"));
	}

	[Fact]
	public void DeckChangePutsAFreeCardIntoTheSlot()
	{
		Play.Start(Play.Seen.Concat(new[] { "CardID10\tI\t1" }).ToArray());
		Play.Do("press Deck", "press Change3", "wait 1", "tap ListCard#1");
		Assert.Equal("Soldier", Play.Text("Name"));
		Assert.False("Use".Shown());
		Play.Do("press DetailClose", "wait 0.5", "tap ListCard#11", "press Use", "wait 0.1");
		Assert.True("DeckWindow".Shown());
		Assert.Equal(10, PlayerPrefs.GetInt("DeckCard3"));
		Assert.Equal("4", Play.Find("Deck3").GetComponentsInChildren<UILabel>()[1].text);
		Play.Do("press DeckClose");
		Assert.False(GlobalParam.cardChamgeFlg);
		Assert.True("HomePanel".Shown());
	}

	[Fact]
	public void MissionSpendsStaminaAndLoadsTheBattle()
	{
		Play.Start(Play.Seen.Concat(new[] { "PlayerStamina\tI\t0" }).ToArray());
		// With no stamina the mission does not start and the scene stays on Home.
		Play.Do("press Mission", "press Mission0", "wait 2");
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.False("Mission1".Shown());

		Play.Start(Play.Seen.Concat(new[] { "CarrentMisson\tI\t1" }).ToArray());
		Play.Do("press Mission", "press Mission1", "wait 0.5");
		// Spending a point fades the sixth heart out, and the music volume has eased to about half
		// by 0.5 s.
		Assert.True(Play.Find("Hart5").GetComponent<TweenAlpha>().enabled);
		Assert.InRange(Play.Find("MainCamera").GetComponent<AudioSource>().volume, 0.4f, 0.6f);
		Play.Do("wait 1.1");
		Assert.Equal("Battle", Application.loadedLevelName);
		// Starting from a full 6, the mission spends one point.
		Assert.Equal(5, PlayerPrefs.GetInt("PlayerStamina"));
		Assert.Equal(1, GlobalParam.MissionID);
	}

	[Fact]
	public void LastMissionPlaysTheFinalTalkFirst()
	{
		Play.Start(Play.Seen.Concat(new[] { "CarrentMisson\tI\t5" }).ToArray());
		Play.Do("press Mission", "press Mission5", "wait 1.1");
		Assert.Equal("Final talk 1", Play.Text("TalkText"));
		// The final talk takes nine clicks, 1.1 s apart, before FinalBattle is saved and the
		// battle loads.
		for (int i = 0; i < 9; i++) Play.Do("click", "wait 1.1");
		Assert.True(PlayerPrefs.HasKey("FinalBattle"));
		Play.Do("wait 1");
		Assert.Equal("Battle", Application.loadedLevelName);
		Assert.Equal(5, GlobalParam.MissionID);
	}

	[Fact]
	public void SoundSettingIsSavedAndSilencesEffects()
	{
		Play.Start(Play.Seen);
		Play.Do("press Sound");
		Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
		Play.Start(Play.Seen.Concat(new[] { "Sound\tS\tOff" }).ToArray());
		Play.Do("press Cards");
		Assert.True(Play.Find("MainCamera").GetComponent<AudioSource>().mute);
		Assert.Empty(Play.Find("SoundController").GetComponent<AudioSource>().oneShots);
		Play.Do("press Sound", "press Close");
		// With sound back on, pressing Close plays exactly one effect.
		Assert.Single(Play.Find("SoundController").GetComponent<AudioSource>().oneShots);
	}

	[Fact]
	public void InterstitialEveryFifthTitleVisitAndAtZeroStamina()
	{
		Play.Start(Play.Seen.Concat(new[] { "ADCount\tI\t4" }).ToArray());
		Assert.Equal(new[] { "ShowBanner" }, AdMobBanner.log);
		// A count of 4 goes up to 5 and shows only the banner.
		Assert.Equal(5, PlayerPrefs.GetInt("ADCount"));
		Play.Start(Play.Seen.Concat(new[] { "ADCount\tI\t5" }).ToArray());
		Assert.Equal(new[] { "ShowBanner", "ShowInterStatiolBanner" }, AdMobBanner.log);
		// At 5 the interstitial shows and the count restarts at 1.
		Assert.Equal(1, PlayerPrefs.GetInt("ADCount"));
		Play.Start(Play.Seen.Concat(new[] { "PlayerStamina\tI\t0" }).ToArray());
		// With no ADCount saved, the count cannot reach 5, so here the interstitial comes from
		// having zero stamina.
		Assert.Equal(new[] { "ShowBanner", "ShowInterStatiolBanner" }, AdMobBanner.log);
	}

	[Fact]
	public void EndingPlaysItsMusicAndGoesBackHome()
	{
		Play.Start(Play.Seen);
		Application.LoadLevel("ENDING");
		Play.Do("wait 0.1");
		Assert.True(Play.Find("MainCamera").GetComponent<AudioSource>().isPlaying);
		Play.Do("press Home");
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void ScreenFittingKeepsTheWidthOnATallScreen()
	{
		Screen.height = 1136;
		try
		{
			Play.Start(Play.Seen);
			Play.Do("wait 0.1");
			// On a 640 by 1136 screen the root height becomes half the pixel height, 568.
			Assert.Equal(568, Play.Find("UIRoot").GetComponent<UIRoot>().manualHeight);
			Camera viewport = Play.Find("ViewportCamera").GetComponent<Camera>();
			// 2 × 5 × 640 / 1136 ≈ 5.63, so the viewport starts near x = 0.5 − 0.355 = 0.145.
			Assert.Equal(0.5f - 2f / (2 * 5f * 640 / 1136), viewport.rect.x, 3);
			Assert.Equal(0.6f, viewport.orthographicSize, 3);
		}
		finally { Screen.height = 960; }
	}
}
