// The host's part of the scenes: builds in code what the Unity scenes and prefabs would hold.
// Art, sound and animation are blank placeholders: objects with the components, clips with names.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Set in Boot and kept for the whole run: the persistent prefabs holder, the atlas every
	/// sprite draws from, and the shared effect object.
	/// </summary>
	static Transform prefabs;
	static UIAtlas atlas;
	static GameObject effect;

	/// <summary>
	/// With a null parent, the local position is also the world position.
	/// </summary>
	static GameObject New(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
	static T New<T>(string name, Transform parent) where T : Component, new() { return New(name, parent).AddComponent<T>(); }

	/// <summary>
	/// The box is a cube with the given side; trigger boxes report overlaps, and the others
	/// collide.
	/// </summary>
	static void Box(GameObject g, float size, bool trigger)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = Vector3.one * size;
		box.isTrigger = trigger;
	}

	// Scene 0: the UI root with the menus, the SDK object, and the prefabs that are kept across loads.
	public static void Boot()
	{
		// The holder is inactive, so every prefab built beneath it stays inactive and its scripts
		// do not start until it is copied out. DontDestroyOnLoad keeps the holder through the load
		// of scene 1, where the GamePrefabs objects are used.
		GameObject holder = New("Prefabs", null);
		holder.SetActive(false);
		Object.DontDestroyOnLoad(holder);
		prefabs = holder.transform;
		atlas = New<UIAtlas>("Atlas", prefabs);
		// These are sprite rectangles in a 1024 by 1024 texture: start1 and start2 are the Start
		// button's normal and pressed looks, and ground is the game scene's floor.
		atlas.spriteMaterial = new Material { mainTexture = new Texture { width = 1024, height = 1024 } };
		atlas.spriteList.Add(new UISpriteData { name = "start1", x = 0, y = 0, width = 200, height = 80 });
		atlas.spriteList.Add(new UISpriteData { name = "start2", x = 0, y = 80, width = 180, height = 72 });
		atlas.spriteList.Add(new UISpriteData { name = "ground", x = 512, y = 256, width = 256, height = 128 });

		// The UI sits at x 10000, away from the game world around the origin.
		GameObject root = New("UI Root", null, 10000);
		Camera uiCamera = root.AddComponent<Camera>();
		uiCamera.orthographic = true;
		// An orthographic size of half the screen height shows one world unit per pixel; the int
		// division rounds odd heights down.
		uiCamera.orthographicSize = Screen.height / 2;
		root.AddComponent<AudioSource>();
		UIManager ui = root.AddComponent<UIManager>();
		ui.uiCamera = uiCamera;
		// Tips and popups are parented here, and Play.Panels skips this child.
		ui.effectParent = New("SpecialEffect", root.transform);
		ui.backSound = new AudioClip[4];
		// Background clips in the order menu, game, fail, win.
		string[] clips = { "menu", "game", "fail", "win" };
		for (int i = 0; i < clips.Length; i++) ui.backSound[i] = new AudioClip { name = clips[i] };
		ui.tipPrefab = Tip("warn");
		// effect must exist before Menus, which hands it to GameWin, and before GamePrefabs, whose
		// shots and boss use it.
		effect = New("Effect", prefabs);
		effect.AddComponent<ExploControl>().ambientEmitters = new ExplosionPart[0];
		Menus(ui);

		GameObject sdk = New("SDK", null);
		sdk.AddComponent<SDK>();
		sdk.AddComponent<MMSDK>();
		// Runs last, since it needs the effect, the atlas and the prefabs holder made above.
		GamePrefabs();
	}

	// Scene 2: the menu scene, a camera only.
	public static void Menu()
	{
		New<Camera>("Main Camera", null).tag = "MainCamera";
	}

	// ---- menus ----

	static GameObject Panel<T>(UIManager ui, UIManager.MenuName menu, params string[] buttons) where T : MonoBehaviour, new()
	{
		GameObject panel = New(menu.ToString(), prefabs);
		panel.AddComponent<T>();
		foreach (string b in buttons) Button(panel, b, "ButtonMessage");
		ui.currentMenu[(int)menu] = new UIMenu { MenuPanel = panel.transform };
		return panel;
	}

	/// <summary>
	/// The button's UIButtonMessage calls function on its panel. Only buttons named Continue,
	/// Return or Close also get an Escape component.
	/// </summary>
	static GameObject Button(GameObject panel, string name, string function)
	{
		GameObject b = New(name, panel.transform);
		b.AddComponent<BoxCollider>();
		UIButtonMessage message = b.AddComponent<UIButtonMessage>();
		message.target = panel;
		message.functionName = function;
		if (name == "Continue" || name == "Return" || name == "Close") b.AddComponent<Escape>();
		return b;
	}

	/// <summary>
	/// Creates children named name0 to name(count-1), in order.
	/// </summary>
	static T[] Widgets<T>(GameObject panel, string name, int count) where T : Component, new()
	{
		T[] widgets = new T[count];
		for (int i = 0; i < count; i++) widgets[i] = New<T>(name + i, panel.transform);
		return widgets;
	}

	/// <summary>
	/// Searches direct children only, with no active check, and returns the first match or null.
	/// </summary>
	static GameObject Find(GameObject panel, string name)
	{
		for (int i = 0; i < panel.transform.childCount; i++)
			if (panel.transform.GetChild(i).name == name) return panel.transform.GetChild(i).gameObject;
		return null;
	}

	static void Menus(UIManager ui)
	{
		GameObject main = Panel<MainMenu>(ui, UIManager.MenuName.MainMenu, "Start", "Setting", "Help", "Quit");
		GameObject start = Find(main, "Start");
		// The Start sprite's ChangeSprite swaps start1 for start2 while the button is pressed.
		UISprite startSprite = start.AddComponent<UISprite>();
		startSprite.atlas = atlas;
		startSprite.spriteName = "start1";
		ChangeSprite press = start.AddComponent<ChangeSprite>();
		press.mSprite = startSprite;
		press.Normal = "start1";
		press.Pressed = "start2";
		start.AddComponent<AnimaPlayIngTime>().anima = start.AddComponent<Animation>();
		ChangeSpriteSize title = New<ChangeSpriteSize>("Title", main.transform);
		title.thisCollider = title.gameObject.AddComponent<BoxCollider>();
		title.sizeCN = Vector3.one;
		title.sizeEN = new Vector3(1.5f, 1, 1);

		GameObject day = Panel<DayLogIn>(ui, UIManager.MenuName.Day, "Receive");
		DayLogIn dayLogIn = day.GetComponent<DayLogIn>();
		// Four reels, all disabled, each set to 2.5 seconds.
		dayLogIn.TP = Widgets<TweenPosition>(day, "Reel", 4);
		foreach (TweenPosition reel in dayLogIn.TP)
		{
			reel.enabled = false;
			reel.duration = 2.5f;
		}
		dayLogIn.obj = new GameObject[4];
		for (int i = 0; i < 4; i++) dayLogIn.obj[i] = New("Lock" + i, day.transform);
		// This BoxCollider is the one Button added to Receive.
		dayLogIn.rewardBox = Find(day, "Receive").GetComponent<BoxCollider>();
		dayLogIn.rewardLabel = Widgets<UISprite>(day, "ReceiveText", 2);

		Panel<DayProps>(ui, UIManager.MenuName.DayProps, "Receive");
		Panel<Setting>(ui, UIManager.MenuName.setting, "Music", "Quality", "Language", "Return");
		Panel<Information>(ui, UIManager.MenuName.Help, "Return");

		// Holds 56 names. Slots 0 to 49 hold "1" to "50", which SelectLevel parses as level
		// numbers. Slots 50 to 55 hold the mode, tank and Return buttons, whose names it matches
		// before parsing.
		string[] levelButtons = new string[56];
		for (int i = 0; i < 50; i++) levelButtons[i] = (i + 1).ToString();
		new[] { "Normal", "Hard", "Tank0", "Tank1", "Tank2", "Return" }.CopyTo(levelButtons, 50);
		GameObject select = Panel<SelectLevel>(ui, UIManager.MenuName.SelectLevel, levelButtons);
		UnlockTip unlock = New<UnlockTip>("UnlockTip", prefabs);
		unlock.tipLabel = Widgets<UILabel>(unlock.gameObject, "Tip", 4);
		foreach (UILabel label in unlock.tipLabel) label.enabled = false;
		select.GetComponent<SelectLevel>().unlockTip = unlock.gameObject;

		Loading loading = Panel<Loading>(ui, UIManager.MenuName.Loading).GetComponent<Loading>();
		loading.loadSprite = New<UISprite>("Bar", loading.transform);
		loading.tip = New<UILabel>("Tip", loading.transform);

		GameObject hud = Panel<GameMenu>(ui, UIManager.MenuName.Game, "Pause", "Skill", "Bomb", "God", "CoinMagnet");
		// Four count labels, in the order GameMenu fills them: Skill, Bomb, God, CoinMagnet.
		hud.GetComponent<GameMenu>().numLabel = Widgets<UILabel>(hud, "Num", 4);
		DeathFlash deathFlash = New<DeathFlash>("DeathFlash", hud.transform);
		deathFlash.deadthSprite = deathFlash.gameObject.AddComponent<UITexture>();

		GameObject pause = Panel<GamePause>(ui, UIManager.MenuName.Pause, "ReturnMenu", "Music", "Continue", "Restart");
		pause.GetComponent<GamePause>().musicSprite = New<UISprite>("MusicIcon", pause.transform);
		GameObject resume = Find(pause, "Continue");
		resume.AddComponent<Animation>().clip = "Button01";
		resume.AddComponent<PlayAnima>().delay = 0.5f;

		GameObject shop = Panel<Shop>(ui, UIManager.MenuName.Shop, "KeyUpgrade", "Pay", "Return");
		shop.GetComponent<Shop>().levelLabel = Widgets<UILabel>(shop, "Level", 5);
		shop.GetComponent<Shop>().tankSprite = New<UISprite>("Tank", shop.transform);

		GameObject win = Panel<GameWin>(ui, UIManager.MenuName.Win, "Return", "Reset", "Continue");
		GameWin gameWin = win.GetComponent<GameWin>();
		gameWin.nextWaveButton = Find(win, "Continue");
		gameWin.panel = new[] { New("Result", win.transform), New("Next", win.transform) };
		gameWin.gameOverLabel = Widgets<UILabel>(win, "Label", 3);
		gameWin.starTip = New<UISprite>("StarTip", win.transform);
		gameWin.starTip.enabled = false;
		gameWin.starSprite = Widgets<UISprite>(win, "Star", 3);
		gameWin.tweenScale = new TweenScale[3];
		for (int i = 0; i < 3; i++)
		{
			gameWin.starSprite[i].enabled = false;
			// Star i grows from zero over 0.5 × (i+1) seconds, then calls start0(i+1) on the win
			// panel; for example, star 2 takes 1.5 seconds and calls start03.
			TweenScale tween = gameWin.tweenScale[i] = gameWin.starSprite[i].gameObject.AddComponent<TweenScale>();
			tween.enabled = false;
			tween.from = Vector3.zero;
			tween.duration = 0.5f * (i + 1);
			tween.eventReceiver = win;
			tween.callWhenFinished = "start0" + (i + 1);
		}
		// The Result panel's position tween starts disabled.
		gameWin.tweenPos = new[] { gameWin.panel[0].AddComponent<TweenPosition>() };
		gameWin.tweenPos[0].enabled = false;
		gameWin.starParticle = effect.transform;

		GameObject fail = Panel<GameFail>(ui, UIManager.MenuName.GameOver, "Return", "Reset", "Intensify", "ChangeTank");
		fail.GetComponent<GameFail>().gameOverLabel = Widgets<UILabel>(fail, "Label", 3);
		GameObject reward = Panel<Reward>(ui, UIManager.MenuName.Reward, "Receive");
		reward.GetComponent<Reward>().numLabel = Widgets<UILabel>(reward, "Num", 1);
		Panel<NoOpen>(ui, UIManager.MenuName.NoOpen, "Buy", "Close");
		Panel<Resurrection>(ui, UIManager.MenuName.Resurrection, "Continue", "Return");
		// KeyTip gets no buttons through Panel. Its one button is added separately so that it
		// calls UpgradeButton rather than ButtonMessage.
		Button(Panel<GuideFire>(ui, UIManager.MenuName.KeyTip), "UpgradeButton1", "UpgradeButton");
		Panel<KeyUpgrade>(ui, UIManager.MenuName.KeyUpgrade, "Return", "UpgradeButton1", "UpgradeButton2", "UpgradeButton3", "UpgradeButton4", "UpgradeButton5");
		Panel<Pay>(ui, UIManager.MenuName.Pay, "Close", "Pay");
	}

	// A SpecialEffect: "boss" and "warn" tips, "gold" popups.
	static GameObject Tip(string type)
	{
		// Built under the prefabs holder, with a UITexture as the warning sprite and a child label
		// named Text as the gold field.
		SpecialEffect tip = New<SpecialEffect>("Tip" + type, prefabs);
		tip.type = type;
		tip.warnSprite = tip.gameObject.AddComponent<UITexture>();
		tip.gold = New<UILabel>("Text", tip.transform);
		return tip.gameObject;
	}
}
