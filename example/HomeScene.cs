// The "Home" scene: title, opening, status plate, home panel, collection, deck and mission windows.
using UnityEngine;
using static Build;

/// <summary>
/// Make builds the home scene, connecting the title, status plate, collection, card detail, deck,
/// mission and opening objects through their fields and button callbacks.
/// </summary>
public static class HomeScene
{
	public static void Make()
	{
		GameObject camera = Build.Camera();
		EndingSoundController sound = Sound(camera);
		GameObject nend;
		GameObject adMob = Ads(out nend);

		UIRoot root = Add<UIRoot>("UIRoot");
		// UIRoot_Custom is given a manual height of 480.
		root.gameObject.AddComponent<UIRoot_Custom>().manualHeight = 480;
		UIViewport viewport = Add<UIViewport>("ViewportCamera");
		viewport.gameObject.AddComponent<Camera>();
		// The viewport's corners are placed at (-2, 3) and (2, -3).
		viewport.topLeft = Obj("TopLeft", null, true, -2, 3).transform;
		viewport.bottomRight = Obj("BottomRight", null, true, 2, -3).transform;
		// The label shows Japanese text, and locaraizText holds its English version.
		Label("Copyright", null, "コピーライト").gameObject.AddComponent<locaraizText>().enText = "Copyright";

		TitleStateController title = Add<TitleStateController>("Title");
		// One GetCardData, added to the title's object, is also given to the collection at a later
		// step.
		title.getCardData = title.gameObject.AddComponent<GetCardData>();
		title.soundController = sound;
		title.admobObj = adMob;
		title.nendObj = nend;
		title.backTexture = Obj("BackTexture");
		// The same sound button object is later handed to the opening controller.
		title.soundButton = Button("Sound", null, () => sound.SoundSwich());

		// The status plate with six hearts.
		StateBarController plate = Add<StateBarController>("StatePlate");
		plate.staminaLabel = Label("StaminaTime", plate.gameObject);
		plate.lv = Label("Level", plate.gameObject);
		plate.exp = Label("Exp", plate.gameObject);
		plate.life = Label("Life", plate.gameObject);
		plate.maxFloor = Label("Floor", plate.gameObject);
		plate.hartObj = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// Six heart sprites, each with a TweenAlpha added disabled.
			plate.hartObj[i] = Add<UISprite>("Hart" + i, plate.gameObject).gameObject;
			plate.hartObj[i].AddComponent<TweenAlpha>().enabled = false;
		}
		plate.activecolor = Color.white;
		plate.nonActiveColor = Color.gray;
		plate.healTime = 600;

		// The home panel, whose ADController the collection's close sends ShowAd to.
		GameObject home = Obj("HomePanel");
		// The ADController lives on the home panel; the Cards button below calls its HideAd.
		ADController ad = AdController(home, adMob, nend);
		title.homePanel = home;

		// The collection window and its card detail window.
		OrganaizationController list = Add<OrganaizationController>("Organaization", null, false);
		list.getCardData = title.getCardData;
		list.soundController = sound;
		list.cam = camera.GetComponent<Camera>();
		// Collection cards are tagged "ListCard" and get a taller collider than the battle cards
		// (1.8 against 1.3).
		list.listCardObj = Prefab(Card("ListCard", "ListCard")).gameObject;
		Collider(list.listCardObj, 1.2f, 1.8f);
		list.Grid = Add<UIGrid>("Grid", list.gameObject).gameObject;
		list.StartChooseCard = Obj("StartChooseCard", list.gameObject, true, -2.4f, 3);
		list.margin = 1.5f;
		list.lineMargin = 2;
		// The sort label starts as "ID".
		list.SortText = Label("SortText", list.gameObject, "ID");
		list.haveNumber = Label("HaveNumber", list.gameObject);
		list.scroolViwe = Obj("ScrollView", list.gameObject);
		list.playerStatePlate = plate.gameObject;
		list.homeObj = home;
		Button("All", list.gameObject, list.AllTabButton);
		Button("Front", list.gameObject, list.FrontTabButton);
		Button("Back", list.gameObject, list.BackTabButton);
		Button("Sort", list.gameObject, list.SrotChange);
		Button("Close", list.gameObject, list.CloseWindow);

		// The detail window is a hidden child of the collection, so it can only be seen while the
		// collection is open; its close button calls the collection's WindowClose.
		CardInfomation info = Add<CardInfomation>("CardWindow", list.gameObject, false);
		info.nameText = Label("Name", info.gameObject);
		info.atText = Label("AT", info.gameObject);
		info.lifeText = Label("Life", info.gameObject);
		info.timeText = Label("Time", info.gameObject);
		info.costText = Label("Cost", info.gameObject);
		// CardInfomation.NotUseButton shows this button only while deck-change mode is on.
		info.useButton = Button("Use", info.gameObject, info.UseButton);
		info.organaization = list;
		Button("DetailClose", info.gameObject, list.WindowClose);
		list.CardWindow = info.gameObject;

		// The deck window: ten cards, each with its change button.
		DeckWindow deck = Add<DeckWindow>("DeckWindow", null, false);
		deck.deckCards = new CardView[10];
		for (int i = 0; i < 10; i++)
		{
			// Deck cards are untagged and get no collider, so the hand and collection raycasts
			// never select them.
			deck.deckCards[i] = Card("Deck" + i, "Untagged", deck.gameObject);
			// The copy is needed because a for loop has one shared i; a lambda that captured i
			// would see 10 after the loop, so every Change button would pass 10.
			int slot = i;
			Button("Change" + i, deck.gameObject, () => deck.ChangeButton(slot));
		}
		// The deck window opens the collection, and both the collection and the detail window hold
		// the deck window, so UseButton can read its changeNum.
		deck.organaization = list.gameObject;
		deck.homeObj = home;
		deck.soundController = sound;
		Button("DeckClose", deck.gameObject, deck.CloseButton);
		list.deckWindow = deck.gameObject;
		info.deckWindow = deck;

		// The mission window with the final talk.
		MissionWindow missions = Add<MissionWindow>("MissionWindow", null, false);
		// One button per row of EnemyData.MissionData, and id is copied for the same capture
		// reason as slot above.
		missions.missionButtons = new GameObject[EnemyData.MissionData.GetLength(0)];
		for (int i = 0; i < missions.missionButtons.Length; i++)
		{
			int id = i;
			missions.missionButtons[i] = Button("Mission" + i, missions.gameObject, () => missions.ChooseMission(id));
		}
		missions.statePlate = plate.gameObject;
		missions.soundController = sound;
		// Closing only hides the window.
		Button("MissionClose", missions.gameObject, () => missions.gameObject.SetActive(false));
		FinalBattleTalk talk = Add<FinalBattleTalk>("FinalTalk", missions.gameObject, false);
		talk.text = Label("TalkText", talk.gameObject);
		talk.pointer = Obj("TalkPointer", talk.gameObject, false);
		talk.demonSprite = Obj("Demon", talk.gameObject, false);
		talk.thanderSprite = Obj("Thunder", talk.gameObject, false);
		talk.missionWindow = missions.gameObject;
		// Nine scene times and nine lines of text in each language.
		talk.seanTime = new float[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		talk.textJp = Lines("最後の会話", 9);
		talk.textEn = Lines("Final talk", 9);
		missions.finalTalk = talk.gameObject;

		Button("Cards", home, () =>
		{
			// The collection is activated before OpenWindow runs, then the home panel, the status
			// plate and the ad are hidden.
			list.gameObject.SetActive(true);
			list.OpenWindow();
			home.SetActive(false);
			plate.gameObject.SetActive(false);
			ad.HideAd();
		});
		Button("Deck", home, () =>
		{
			// RelodDeck fills the ten deck cards from GlobalParam.PlayerDecks after reading the
			// saved deck.
			deck.gameObject.SetActive(true);
			deck.RelodDeck();
			home.SetActive(false);
		});
		Button("Mission", home, () => missions.gameObject.SetActive(true));

		// The opening panel; its fade-in calls TitleFlgOn when it ends.
		OpningController opening = Add<OpningController>("OpningPanel", null, false);
		// The TweenAlpha's onFinished calls TitleFlgOn.
		opening.gameObject.AddComponent<TweenAlpha>().onFinished = opening.TitleFlgOn;
		opening.OpningScroolText = Label("ScrollText", opening.gameObject).gameObject;
		opening.text = Label("Subtitle", opening.gameObject);
		opening.pointer = Obj("Pointer", opening.gameObject, false);
		// The scroll object and the scrolling text are the same object.
		opening.TextScroolObj = opening.OpningScroolText;
		opening.CassleObj = Obj("Castle", opening.gameObject, false);
		opening.opningPanel = opening.gameObject;
		opening.homePanel = home;
		// The opening shares the title's sound button and background object.
		opening.soundButton = title.soundButton;
		opening.backTexture = title.backTexture;
		opening.skipButton = Button("Skip", opening.gameObject, opening.SkipButton);
		opening.soundController = sound;
		opening.seanTime = new float[] { 3, 1, 1, 1, 1, 1, 1, 1, 1 };
		opening.textJp = Lines("物語", 8);
		opening.textEn = Lines("Story", 8);
		opening.opningTextJP = "昔々、ある王国で…";
		opening.opningTextEN = "Long ago, in a kingdom...";
		// The title holds the opening panel, which starts hidden.
		title.opningPanel = opening.gameObject;
	}
}
