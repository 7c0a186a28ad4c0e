// Helpers that make a scene's objects with their components, as the scene files would hold them.
using System;
using UnityEngine;

/// <summary>
/// Scene files import these helpers with using static; every helper builds a GameObject and gives
/// back the object or the component it added.
/// </summary>
public static class Build
{
	/// <summary>
	/// The parent is set before the position, so x and y are world coordinates with z fixed at 0;
	/// an object made active stays unseen while its parent is inactive.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		// The component is added to a fresh object built by Obj, so name, parent and active state
		// follow the same rules.
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>A button's object; press NAME does what its onClick holds while it is shown.</summary>
	public static GameObject Button(string name, GameObject parent, Action onClick, bool active = true)
	{
		// Host.buttons is keyed by name and its indexer replaces an existing entry, so button
		// names must be unique within a scene or the earlier button becomes unreachable.
		GameObject go = Obj(name, parent, active);
		Host.buttons[name] = new System.Collections.Generic.KeyValuePair<GameObject, Action>(go, onClick);
		return go;
	}

	public static BoxCollider Collider(GameObject go, float width, float height)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		// The depth of 1 gives the box some thickness along the camera's view axis.
		box.size = new Vector3(width, height, 1);
		return box;
	}

	public static GameObject Camera()
	{
		GameObject go = Obj("MainCamera");
		// The MainCamera tag is what Camera.main finds, and Runner's tap command depends on it.
		go.tag = "MainCamera";
		// Placed at z -10 looking toward z 0, where Obj puts every object, with an orthographic
		// half-height of 5.
		go.transform.position = new Vector3(0, 0, -10);
		go.AddComponent<Camera>().orthographicSize = 5;
		go.AddComponent<AudioListener>();
		go.AddComponent<AudioSource>().Play();
		return go;
	}

	public static EndingSoundController Sound(GameObject camera)
	{
		EndingSoundController sound = Add<EndingSoundController>("SoundController");
		// The controller is tagged "SoundController" and given its own AudioSource, separate from
		// the camera's.
		sound.tag = "SoundController";
		sound.gameObject.AddComponent<AudioSource>();
		sound.mainCamera = camera;
		sound.audioSoce = new AudioClip[32];
		// Fills 32 clips named se0 to se31; the audio indices that scene code assigns select from
		// this array.
		for (int i = 0; i < sound.audioSoce.Length; i++) sound.audioSoce[i] = new AudioClip { name = "se" + i };
		return sound;
	}

	public static GameObject Ads(out GameObject nend)
	{
		nend = Obj("Nend");
		nend.AddComponent<NendAdBanner>();
		nend.AddComponent<NendAdInterstitial>();
		// Nend comes back through the out parameter and the AdMob object is the return value;
		// callers pass both to AdController.
		return Add<AdMobBanner>("AdMob").gameObject;
	}

	public static ADController AdController(GameObject go, GameObject adMob, GameObject nend)
	{
		ADController ad = go.AddComponent<ADController>();
		ad.adMob = adMob;
		ad.nend = nend;
		ad.nendInterStacialKey = "key";
		ad.nendInterStacialSpot = "spot";
		return ad;
	}

	/// <summary>A card with its labels and sprites; a tag and collider give its role.</summary>
	public static CardView Card(string name, string tag, GameObject parent = null)
	{
		CardView card = Add<CardView>(name, parent);
		card.tag = tag;
		card.ATlabel = Label("AT", card.gameObject);
		card.LIFElabel = Label("LIFE", card.gameObject);
		card.TIMElabel = Label("TIME", card.gameObject);
		card.haveText = Label("Have", card.gameObject);
		card.CardChara = Add<UISprite>("Chara", card.gameObject);
		card.CardBease = Add<UISprite>("Base", card.gameObject);
		card.CardFleam = Add<UISprite>("Fleam", card.gameObject);
		// CardCaracter and CardChara hold the same sprite component.
		card.CardCaracter = card.CardChara;
		card.StateFlaem = Add<UISprite>("StateFleam", card.gameObject);
		card.atlas = new UIAtlas[] { Add<UIAtlas>("Atlas0", card.gameObject), Add<UIAtlas>("Atlas1", card.gameObject) };
		card.costShortColor = Color.gray;
		card.CountZeroColor = new Color(1, 0, 0);
		card.cardOpenAudio = 6;
		return card;
	}

	/// <summary>Numbered lines of placeholder text: "text 1" to "text n".</summary>
	public static string[] Lines(string text, int n)
	{
		string[] lines = new string[n];
		// For example, Lines("Story", 3) gives "Story 1", "Story 2" and "Story 3".
		for (int i = 0; i < n; i++) lines[i] = text + " " + (i + 1);
		return lines;
	}

	public static T Prefab<T>(T component) where T : Component
	{
		// Only the object is registered; the component is returned so a call can chain, as in
		// Prefab(Card(...)).gameObject.
		Host.Prefab(component.gameObject);
		return component;
	}
}
