/*
 * Steps the battle tutorial and the option window through Play, reading which tutorial sprite is
 * shown and whether play is allowed. The tutorial test seeds trutrealOpning, pages from Turtoreal0
 * to Turtoreal12 with TutorealNext, and checks that the trutreal key is saved after the last page.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// Gives "none" when the page is hidden, so a closed tutorial can be asserted like a page name.
	/// </summary>
	static string Page() { return "TutorealPage".Shown() ? Play.Find("TutorealPage").GetComponent<UISprite>().spriteName : "none"; }

	static void Next(int times) { for (int i = 0; i < times; i++) Play.Do("press TutorealNext"); }

	[Fact]
	public void TutorialShowsItsPagesHoldsPlayAndEndsSaved()
	{
		Play.Start("trutrealOpning\tS\ttrue");
		Application.LoadLevel("Battle");
		Play.Do("wait 5");
		Assert.False("OptionButton".Shown());
		Assert.Equal("Turtoreal0", Page());
		Assert.False(GlobalParam.PlayableFlg);
		Assert.False("Next".Shown());
		// Six presses step from page 0 to page 6, and the seventh closes the tutorial and allows
		// play.
		Next(6);
		Assert.Equal("Turtoreal6", Page());
		Next(1);
		Assert.Equal("none", Page());
		Assert.True(GlobalParam.PlayableFlg);
		Play.Do("tap ChooseCard#1", "tap PlayerSlot0", "press Next", "wait 3");
		Assert.Equal("Turtoreal7", Page());
		int turn = GlobalParam.trunNum;
		Play.Do("wait 3");
		// The turn counter does not move while page 7 is open.
		Assert.Equal(turn, GlobalParam.trunNum);
		Next(2);
		Play.Do("wait 3", "press Next", "wait 6");
		Assert.Equal("Turtoreal9", Page());
		Next(2);
		Play.Do("wait 3", "press Next", "wait 1");
		Assert.Equal("none", Page());
		GlobalParam.EnemyCardPos.First(c => c != null).GetComponent<ActiveCardController>().HitDamage(99);
		Play.Do("wait 2.5");
		Assert.Equal("Turtoreal11", Page());
		Next(1);
		// A card placed while the turn still acts leaves Next hidden until the next banner.
		int placed = GlobalParam.PlayerCardPos.Count(c => c != null);
		// Each of cards 1 to 4 is tapped and then offered all six player slots, so a card lands
		// wherever space remains.
		for (int i = 1; i <= 4; i++) Play.Do(new[] { "tap ChooseCard#" + i }.Concat(Enumerable.Range(0, 6).Select(s => "tap PlayerSlot" + s)).ToArray());
		Assert.True(GlobalParam.PlayerCardPos.Count(c => c != null) > placed);
		Assert.False("Next".Shown());
		turn = GlobalParam.trunNum;
		while (GlobalParam.trunNum == turn) Play.Do("wait 0.1");
		Assert.False("Next".Shown());
		Play.Do("wait 2");
		Assert.True("Next".Shown());
		// Setting enemy life to 0 and the step to GAMEOVER ends the battle, which shows page 12
		// without an ad banner Show.
		GlobalParam.EnemyNowLife = 0;
		GlobalParam.nextStep = GlobalParam.STEP.GAMEOVER;
		Play.Do("wait 12");
		Assert.Equal("Turtoreal12", Page());
		Assert.DoesNotContain("Show", NendAdBanner.log);
		Play.Do("press Home");
		// Home stays in Battle while page 12 is open, and one more Next saves the tutorial key.
		Assert.Equal("Battle", Application.loadedLevelName);
		Next(1);
		Assert.True(PlayerPrefs.HasKey("trutreal"));
		Assert.True("OptionButton".Shown());
		Play.Do("press Home");
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.False(GlobalParam.TyutorealFlg);
	}

	[Fact]
	public void OptionsOpenOnlyDuringPlayAndLeadHome()
	{
		Play.Start(Play.Seen);
		Application.LoadLevel("Battle");
		// Option pressed at 0.5 seconds does not open the window, and at 5 seconds it opens the
		// window and holds play.
		Play.Do("wait 0.5", "press Option");
		Assert.False("OptionWindow".Shown());
		Play.Do("wait 5", "press Option");
		Assert.True("OptionWindow".Shown());
		Assert.False(GlobalParam.PlayableFlg);
		Assert.Equal("声音：开", Play.Text("SoundLabel"));
		Play.Do("press Help");
		Assert.Equal("Turtoreal0", Page());
		Next(7);
		Play.Do("press Option", "wait 0.6");
		Assert.False("OptionWindow".Shown());
		Assert.True(GlobalParam.PlayableFlg);
		Play.Do("press Option", "press OptionSound", "press Option", "wait 0.6", "press Option");
		Assert.Equal("声音：关", Play.Text("SoundLabel"));
		Play.Do("press End");
		Assert.Equal("Home", Application.loadedLevelName);
	}
}
