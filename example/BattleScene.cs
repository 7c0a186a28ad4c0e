// The "Battle" scene: state and battle controllers, the field's slots, the hand, masters, tutorial,
// options, ads and the result board, with the prefabs that the battle clones.
using UnityEngine;
using static Build;

/// <summary>
/// Make creates every object of the battle scene in one pass; Runner registers it under "Battle",
/// and CardChoose, BattleController and the UI controllers find their parts only through the fields
/// wired here.
/// </summary>
public static class BattleScene
{
	/// <summary>
	/// Horizontal positions of the three columns: slot i takes column[i % 3], so slots 0 and 3 sit
	/// at x -1.5, slots 1 and 4 at 0, and slots 2 and 5 at 1.5.
	/// </summary>
	static readonly float[] column = { -1.5f, 0, 1.5f };

	// Slot anchors 0-2 front, 3-5 back, 6 the master.
	static GameObject[] Targets(string side, float front, float back, float master, GameObject parent)
	{
		// Holds seven entries, and index 6 is read as the master anchor, so the loop below must
		// stop at 6.
		GameObject[] targets = new GameObject[7];
		for (int i = 0; i < 6; i++)
		{
			// The y value switches on i < 3; for the enemy side, slot 4 lands at (0, 2.9) and slot
			// 2 at (1.5, 1.4).
			targets[i] = Obj(side + "Slot" + i, parent, true, column[i % 3], i < 3 ? front : back);
			// The collider lets CardChoose's raycast hit a slot, and CardChoose then looks the hit
			// object up in PlayerTarget with IndexOf to get the slot number.
			Collider(targets[i], 1.2f, 1.3f);
		}
		// The master anchor gets no collider, so a tap never selects it, and CardChoose also
		// rejects index 6 with its pos < 6 check.
		targets[6] = Obj(side + "MasterPos", parent, true, 0, master);
		return targets;
	}

	static GameObject Floating(string name)
	{
		// The Animation and TextDell components are added before Host.Prefab registers the object,
		// so they are part of the prefab; the skill, life and master-life labels are built this
		// way.
		UILabel label = Add<UILabel>(name);
		label.gameObject.AddComponent<Animation>();
		label.gameObject.AddComponent<TextDell>();
		return Host.Prefab(label.gameObject);
	}

	public static void Make()
	{
		// The camera and the sound controller come first because most of the controllers below
		// take the sound controller.
		GameObject camera = Build.Camera();
		EndingSoundController sound = Sound(camera);
		GameObject nend;
		// Ads hands back both ad objects, the second through its out parameter; both are passed to
		// AdController further down.
		GameObject adMob = Ads(out nend);
		// Most of the UI is parented to this panel, and both StateController and BattleController
		// keep a reference to it.
		GameObject panel = Obj("UIPanel");

		// Prefabs: the field card, the hand card, the banners, floating labels and effects.
		ActiveCardController activeCard = Prefab(Card("ActiveCard", "ActiveCard")).gameObject.AddComponent<ActiveCardController>();
		// The TweenRotation is added disabled, so the field card does not rotate until something
		// enables it.
		activeCard.gameObject.AddComponent<Animation>();
		activeCard.gameObject.AddComponent<TweenRotation>().enabled = false;
		// Audio values here and below are indices into the 32-clip array that Build.Sound fills,
		// so they must stay below 32.
		activeCard.playerDamageAudio = 4;
		activeCard.cardDeadAudio = 5;
		// Card tags this prefab "ChooseCard", which is the tag CardChoose.Tap checks; the collider
		// lets the raycast reach it.
		CardView chooseCard = Prefab(Card("ChooseCard", "ChooseCard"));
		Collider(chooseCard.gameObject, 1.2f, 1.3f);
		UILabel trunText = Add<UILabel>("TrunText");
		trunText.gameObject.AddComponent<TrunText>();
		// The turn text becomes a prefab and goes to BattleController.gameTextObj, while the end
		// text below goes to StateController.
		Host.Prefab(trunText.gameObject);
		UILabel endText = Add<UILabel>("EndText");
		endText.gameObject.AddComponent<GameStartText>();
		endText.gameObject.AddComponent<TweenScale>().enabled = false;
		Host.Prefab(endText.gameObject);

		StateController state = Add<StateController>("StateController");
		state.gameTextObj = endText.gameObject;
		state.UIPanel = panel;
		state.soundController = sound;
		state.finishAudio = 7;
		// Unlike the end text, the start text is a hidden child of the panel, not a prefab.
		UILabel startText = Add<UILabel>("StartText", panel, false);
		startText.gameObject.AddComponent<GameStartText>();
		startText.gameObject.AddComponent<TweenScale>().enabled = false;
		state.StartTextObj = startText.gameObject;

		// BattleController, BattleUIController and CardChoose must share this one object, because
		// CardChoose gets the other two with GetComponent; split across objects, those lookups
		// would return null.
		GameObject battleObj = Obj("BattleController");
		battleObj.tag = "BattleController";
		BattleController battle = battleObj.AddComponent<BattleController>();
		BattleUIController ui = battleObj.AddComponent<BattleUIController>();
		CardChoose choose = battleObj.AddComponent<CardChoose>();
		EnemyController enemy = Add<EnemyController>("EnemyController");
		// EnemyController shares the player's CardChoose; its PutCard writes EnemyCardPos for any
		// side other than "Player".
		enemy.cardChoose = choose;

		ui.EnemyLife = Add<UISlider>("EnemyLifeBar", panel);
		ui.PlayerLife = Add<UISlider>("PlayerLifeBar", panel);
		// Each back row sits farther from the centre than its front row, and the master anchor is
		// farther still: enemy 1.4, 2.9, 4.2 against player -0.6, -2.1, -3.3.
		ui.EnemyTarget = Targets("Enemy", 1.4f, 2.9f, 4.2f, panel);
		ui.PlayerTarget = Targets("Player", -0.6f, -2.1f, -3.3f, panel);
		ui.attackEffect = new GameObject[4];
		// Four attack-effect prefabs, registered as Effect0 to Effect3.
		for (int i = 0; i < 4; i++) ui.attackEffect[i] = Host.Prefab(Add<TextDell>("Effect" + i).gameObject);
		ui.DeadEffectObj = Host.Prefab(Add<TextDell>("DeadEffect").gameObject);
		ui.SkillTextLabel = Floating("SkillLabel");
		ui.LifeTextLabel = Floating("LifeLabel");
		ui.PlayerLifeTextLabel = Floating("MasterLifeLabel");
		// The two master panels sit at the same y as the master anchors made by Targets.
		ui.PlayerPanel = Obj("PlayerPanel", panel, true, 0, -3.3f);
		ui.EnemyPanel = Obj("EnemyPanel", panel, true, 0, 4.2f);
		ui.playerMasterInfo = ui.PlayerPanel.AddComponent<MasterInfo>();
		ui.enemyMasterInfo = ui.EnemyPanel.AddComponent<MasterInfo>();
		ui.playerLifeText = Label("PlayerLife", ui.PlayerPanel);
		ui.EnemyLifeText = Label("EnemyLife", ui.EnemyPanel);
		ui.PlayerCostText = Label("PlayerCost", ui.PlayerPanel);
		ui.EnemyCostText = Label("EnemyCost", ui.EnemyPanel);
		ui.PlayerCostText.gameObject.AddComponent<Animation>();
		ui.EnemyCostText.gameObject.AddComponent<Animation>();
		ui.HealColor = new Color[] { new Color(0, 1, 0), new Color(0, 1, 0) };
		ui.UpColor = new Color[] { new Color(1, 0, 0), new Color(1, 0, 0) };
		ui.DownColor = new Color[] { new Color(0, 0, 1), new Color(0, 0, 1) };
		// skillColor has four entries, while the heal, up and down arrays have two each.
		ui.skillColor = new Color[] { Color.white, Color.gray, new Color(1, 0, 0), new Color(1, 1, 0) };
		ShowSkillText skillText = Add<ShowSkillText>("SkillText", panel, false);
		// The label is added to the hidden SkillText object itself, so it is shown and hidden with
		// that object.
		skillText.text = skillText.gameObject.AddComponent<UILabel>();
		ui.SkillText = skillText.gameObject;

		// BattleController and the UI controller get the same two cost labels.
		battle.PlayerCostText = ui.PlayerCostText;
		battle.EnemyCostText = ui.EnemyCostText;
		// Next starts hidden; CardChoose calls ShowNextButton after a placement, but only while
		// the tutorial hand object is still active.
		battle.NextButton = Button("Next", panel, battle.NextTrun, false);
		battle.enemyController = enemy;
		battle.gameTextObj = trunText.gameObject;
		battle.uiPlanel = panel;
		// One hidden choice window is shared with CardChoose, which shows it while a hand card is
		// selected and hides it after placement.
		battle.window = Obj("ChoiceWindow", panel, false);
		battle.soundController = sound;
		// This object is active at the start, and CardChoose reads its activeSelf to decide
		// whether to show Next.
		battle.tutorealNextButtonHand = Obj("NextHand", panel);

		choose.activeCardObj = activeCard.gameObject;
		choose.chooseCardObj = chooseCard.gameObject;
		choose.handPos = new GameObject[4];
		// The x values step by 1.6 from -2.4, giving four hand spots at -2.4, -0.8, 0.8 and 2.4 on
		// y -4.4; CardChoose sizes its hand from this array.
		for (int i = 0; i < 4; i++) choose.handPos[i] = Obj("Hand" + i, panel, true, -2.4f + i * 1.6f, -4.4f);
		choose.window = battle.window;
		// CardChoose casts its tap rays from this camera.
		choose.cam = camera.GetComponent<Camera>();
		choose.soundController = sound;

		// The options menu (hidden until the tutorial is done) and the tutorial pages.
		OptionButton option = Add<OptionButton>("OptionButton", panel);
		// The TweenPosition is added disabled, so the button stays in place until something
		// enables it.
		option.gameObject.AddComponent<TweenPosition>().enabled = false;
		option.mainWindow = Obj("OptionWindow", option.gameObject, false);
		option.icon = Add<UISprite>("OptionIcon", option.gameObject).gameObject;
		// Help, sound and end are children of the hidden option window, so they can only be
		// reached once that window is open.
		option.helpButton = Button("Help", option.mainWindow, option.HelpButton);
		option.soundButton = Button("OptionSound", option.mainWindow, () => sound.SoundSwich());
		Label("SoundLabel", option.soundButton);
		option.endButton = Button("End", option.mainWindow, option.GameEnd);
		// The Option button toggles the window.
		Button("Option", option.gameObject, option.OpenCloseWindow);

		// The tutorial panel starts hidden and is linked both ways: it holds the battle controller
		// and the option button, and both of those hold it back.
		TurtorealController tutorial = Add<TurtorealController>("TutorealPanel", panel, false);
		tutorial.texture = Add<UISprite>("TutorealPage", tutorial.gameObject);
		tutorial.battleController = battle;
		tutorial.optionButton = option.gameObject;
		tutorial.soundController = sound;
		Button("TutorealNext", tutorial.gameObject, tutorial.NextButton);
		option.tyutorealPanel = tutorial.gameObject;
		battle.tyutorealPanel = tutorial.gameObject;
		battle.tyutorealController = tutorial;

		// The ad controller gets an object of its own and the two ad objects from Ads.
		AdController(Obj("ADController"), adMob, nend);

		// The result board.
		Result result = Add<Result>("ResultBoard", panel, false);
		// The result board starts hidden; StateController holds it.
		state.resultBoard = result.gameObject;
		result.soundController = sound;
		result.resultText = Label("ResultText", result.gameObject);
		result.resultText.gameObject.AddComponent<TweenScale>().enabled = false;
		result.timeText = Label("TimeText", result.gameObject);
		result.lifeText = Label("LifeText", result.gameObject);
		result.scoreText = Label("ScoreText", result.gameObject);
		result.stars = new GameObject[3];
		// Three star objects start hidden.
		for (int i = 0; i < 3; i++) result.stars[i] = Obj("Star" + i, result.gameObject, false);
		// Three ascending score values, the same count as the stars.
		result.rankScore = new int[] { 1000, 2500, 3500 };
		result.loseColor = new Color(0.3f, 0.3f, 1);
		GoldGetPlate gold = Add<GoldGetPlate>("GoldGetPlate", result.gameObject, false);
		gold.gameObject.AddComponent<Animation>();
		Label("GoldText", gold.gameObject);
		result.goldGetPlate = gold.gameObject;
		result.newLabel = Obj("NewRecord", result.gameObject, false);
		result.expBar = Add<UISlider>("ExpBar", result.gameObject);
		result.expText = Label("ExpText", result.gameObject);
		result.levelUpObj = Obj("LevelUp", result.gameObject, false);
		result.subButton = Obj("SubButtons", result.gameObject, false);
		// Home and More sit inside the hidden SubButtons object and can only be reached once it is
		// shown.
		Button("Home", result.subButton, result.HomeButton);
		Button("More", result.subButton, result.MoreGame);
		// The chapter window and its close button also start hidden.
		result.DetelWindow = Obj("ChapterWindow", result.gameObject, false);
		Button("ChapterClose", result.DetelWindow, result.CloseDetelWindow);
		// Audio indices 8 to 14, all within the 32 clips.
		result.levelUpAudio = 8;
		result.addEXPAudio = 9;
		result.winAudio = 10;
		result.loseAudio = 11;
		result.showResultIncedentAudio = 12;
		result.goldGetAudio = 13;
		result.showStarAudio = 14;
	}
}
