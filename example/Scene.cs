// Scene 0 built in code, as the Unity scene holds it: the game manager with its panels, the
// sound, enemy and coin managers, the cameras, prefabs (under an inactive root, so that they never
// run themselves), a few rocks and icebergs. Art is left out: blank placeholders stand where a
// script needs a texture or a mesh.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// The three arrays are read with one index in Build, so each position describes one ship, and
	/// they must keep the same length.
	/// </summary>
	static readonly string[] ShipIds = { "001", "003", "005", "006", "007", "010" };
	static readonly string[] ShipNames = { "Dinghy", "Canoe", "Kayak", "Sloop", "Yacht", "Trawler" };
	static readonly string[] ShipPrices = { "", "300", "500", "", "800", "" };

	/// <summary>
	/// The object is parented before it is deactivated; with no parent it stays a root.
	/// </summary>
	static GameObject Go (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject (name);
		go.tag = tag;
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.SetActive (active);
		return go;
	}

	static T Add<T> (string name, GameObject parent, bool active = true) where T : Component, new()
	{
		// Each component gets an object of its own, named for it; Program's commands find objects
		// by these names.
		return Go (name, parent, active).AddComponent<T> ();
	}

	static UILabel Label (string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel> (name, parent);
		label.text = text;
		return label;
	}

	static UISprite Sprite (string name, GameObject parent, string sprite, bool active = true)
	{
		UISprite s = Add<UISprite> (name, parent, active);
		s.spriteName = sprite;
		return s;
	}

	/// <summary>A ButtonOnClick named after its message, sending it to the panel.</summary>
	static GameObject Button (string message, GameObject panel, GameObject parent = null)
	{
		// The object sits under parent when one is given, yet its target stays the panel, so a
		// button inside a sub-object such as a banner still messages the panel. Its name is also
		// the path word that Program's click uses.
		ButtonOnClick button = Add<ButtonOnClick> (message, parent ?? panel);
		button.target = panel;
		button.message = message;
		return button.gameObject;
	}

	static GameObject Buttons (GameObject panel, params string[] messages)
	{
		foreach (string message in messages) {
			Button (message, panel);
		}
		// Returns the panel so the caller can keep building children under it.
		return panel;
	}

	static T Panel<T> (GameObject ui, bool active = false) where T : Component, new()
	{
		// Named after the panel's type, such as MenuPanel, and inactive unless asked; Build leaves
		// only the menu active.
		return Add<T> (typeof (T).Name, ui, active);
	}

	/// <summary>A banner of the end panel, which calls BannerAnimFinish when it has slid in.</summary>
	static GameObject Banner (string name, EndPanel end)
	{
		TweenPosition slide = Add<TweenPosition> (name, end.gameObject);
		// The end panel's object receives the callback, not the banner itself.
		slide.eventReceiver = end.gameObject;
		slide.callWhenFinished = "BannerAnimFinish";
		return slide.gameObject;
	}

	static Collider Trigger (GameObject go, float radius)
	{
		Collider c = go.AddComponent<Collider> ();
		// Host counts two of these as touching when their centres lie within the sum of their
		// radii.
		c.radius = radius;
		return c;
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	public static void Build ()
	{
		// Nothing under this inactive root is active in the hierarchy, so its scripts get no Awake
		// or Start. A copy takes only each object's own active flag, so a clone placed elsewhere
		// does run.
		GameObject prefabs = Go ("Prefabs", null, false);
		// This splash object is also the death effect of every ship and fish, set in Ship and
		// Fish.
		GameObject splash = Go ("Splash", prefabs);
		WaterUp water = splash.AddComponent<WaterUp> ();
		water.water = Add<ParticleSystem> ("Water", splash, false);
		water.waterPlane = Add<ParticleSystem> ("WaterPlane", splash, false);

		BlackFade fade = Go ("BlackFade", prefabs).AddComponent<BlackFade> ();
		fade.spiteBg = Add<SpriteRenderer> ("Bg", fade.gameObject);

		Rocket rocket = Go ("Rocket", prefabs).AddComponent<Rocket> ();
		Trigger (rocket.gameObject, 1f);

		CoinManager coins = Go ("CoinManager").AddComponent<CoinManager> ();
		// The coin and swimmer prefabs differ only by isSwimmer, and both take a trigger of radius
		// 0.5.
		coins.coinPrefab = Go ("Coin", prefabs).AddComponent<CoinItem> ();
		Trigger (coins.coinPrefab.gameObject, 0.5f);
		coins.swimmerPrefab = Go ("Swimmer", prefabs).AddComponent<CoinItem> ();
		coins.swimmerPrefab.isSwimmer = true;
		Trigger (coins.swimmerPrefab.gameObject, 0.5f);

		List<GameManager.PlayerData> ships = new List<GameManager.PlayerData> ();
		List<Character> characters = new List<Character> ();
		for (int i = 0; i < ShipIds.Length; i++) {
			// Only the first ship, 001, starts unlocked. Each ship id also gets a Character with
			// the same id, name and price, in the same order as ships.
			ships.Add (new GameManager.PlayerData { id = ShipIds [i], unlocked = i == 0, prefab = Ship (ShipIds [i], prefabs, splash) });
			Character character = Go ("Char" + ShipIds [i], prefabs).AddComponent<Character> ();
			character.id = ShipIds [i];
			character.name = ShipNames [i];
			character.priceFormat = ShipPrices [i];
			character.charMesh = new[] { character.gameObject.AddComponent<MeshRenderer> () };
			character.shaderBlack = Shader.Find ("Unlit/Black");
			characters.Add (character);
		}

		EnemyManager enemies = Go ("EnemyManager").AddComponent<EnemyManager> ();
		// Fish ids form their own list, apart from the ship ids; in Fish, 010 gets more life and
		// score.
		enemies.enemyPrefabs = new[] { "001", "002", "003", "010" }.Select (id => Fish (id, prefabs, splash)).ToList ();

		SoundManager sound = Go ("SoundManager").AddComponent<SoundManager> ();
		// The manager's own AudioSource sits beside it, while the music has a separate source on
		// an inactive child.
		sound.gameObject.AddComponent<AudioSource> ();
		sound.uiOpenGiftSound = Clip ("gift");
		sound.playerDieSound = Clip ("die");
		sound.tapStartSound = Clip ("start");
		sound.coinGetSound = Clip ("coin");
		sound.hitShipSound = Clip ("hit");
		sound.gachaResultSound = Clip ("gacha");
		sound.waterSplashSound = Clip ("splash");
		sound.clickButtonWrongSound = Clip ("wrong");
		sound.saveDropperSound = Clip ("rescue");
		sound.bigBoomSound = Clip ("boom");
		sound.boxBoomSound = Clip ("box");
		sound.buttonSound = new[] { Clip ("click1"), Clip ("click2") };
		sound.bannerSound = new[] { Clip ("banner") };
		sound.scrollTapSound = new[] { Clip ("scroll") };
		sound.gameMusic = Go ("GameMusic", sound.gameObject, false);
		sound.gameMusic.AddComponent<AudioSource> ().clip = Clip ("music");

		// Tagged MainCamera, the tag that Unity's Camera.main looks up.
		GameObject mainCamera = Go ("Main Camera", null, true, "MainCamera");
		mainCamera.AddComponent<Camera> ();
		mainCamera.AddComponent<AudioListener> ();
		mainCamera.AddComponent<CameraFollow> ();

		CaptureCam capture = Go ("CaptureCam").AddComponent<CaptureCam> ();
		capture.cameraComponent = capture.gameObject.AddComponent<Camera> ();
		capture.isUseIcon = true;
		capture.iconTexture = new Texture2D (64, 64);

		Camera uiCamera = Go ("UICamera").AddComponent<Camera> ();
		// The UI camera sits 10 units behind the origin on z; the character panel keeps it as
		// mUICamera.
		uiCamera.transform.position = new Vector3 (0, 0, -10);

		foreach (Vector3 p in new[] { new Vector3 (10, 0, 20), new Vector3 (-15, 0, 40), new Vector3 (6, 0, 70) }) {
			// Rocks are tagged Obstacle with a radius-2 trigger, at z 20, 40 and 70.
			GameObject rock = Go ("Rock", null, true, "Obstacle");
			rock.transform.position = p;
			rock.AddComponent<Obstacle> ();
			Trigger (rock, 2f);
		}
		foreach (Vector3 p in new[] { new Vector3 (-8, 0, 15), new Vector3 (12, 0, 45) }) {
			// Icebergs are tagged CanBite and get the splash object as iceBregPrefab.
			GameObject ice = Go ("Iceberg", null, true, "CanBite");
			ice.transform.position = p;
			ice.AddComponent<Icebreg> ().iceBregPrefab = splash;
			Trigger (ice, 1.5f);
		}

		GameObject arabic = Go ("ArabicText");
		// Each text object pairs a TextMesh or GUIText with the script that is given its Arabic
		// string.
		Add<TextMesh> ("Title3d", arabic).gameObject.AddComponent<Fix3dTextCS> ().text = "أنقذ السباحين 3";
		Add<GUIText> ("TitleGUI", arabic).gameObject.AddComponent<FixGUITextCS> ().text = "سمكة القرش";
		Add<GUIText> ("Example", arabic).gameObject.AddComponent<SetArabicTextExample> ().text = "مرحبا بالعالم";

		GameManager gm = Go ("GameManager").AddComponent<GameManager> ();
		// The game manager's object is also the UI root, so every panel is a child of it.
		GameObject ui = gm.gameObject;
		gm.mBlackFade = fade.gameObject;
		gm.rocketPrefab = rocket;
		gm.mPlayerPrefabs = ships;
		gm.coinLabel = Label ("Count", Add<TweenScale> ("Coins", ui).gameObject);

		// The menu is the one panel built active, so it is what shows after the first frame.
		MenuPanel menu = gm.menuPanel = Panel<MenuPanel> (ui, true);
		GameObject m = Buttons (menu.gameObject, "BtnCharacter", "BtnSetting", "BtnRank", "ButtonGift");
		menu.titleIcon = Sprite ("Title", m, "title").gameObject;
		menu.titleIconZH = Sprite ("TitleZH", m, "title_zh", false).gameObject;
		menu.SoundIcon = Button ("BtnMute", m).AddComponent<UISprite> ();
		menu.VibrateIcon = Button ("ButtonVibrate", m).AddComponent<UISprite> ();
		menu.rocketNumLabel = Button ("ButtonAddRocket", m).AddComponent<UILabel> ();
		// The new-character tip starts hidden. Its close and purchase buttons, and the map buttons
		// below, sit under it, so Program's click finds none of them until it is shown, though
		// each still messages the menu.
		menu.newCharTip = Go ("NewCharTip", m, false);
		Button ("CloseNewCharTip", m, menu.newCharTip);
		Button ("BtnPurchaseNewChar", m, menu.newCharTip);
		string[] maps = { "003", "005", "006", "007", "010" };
		// These arrays are sized 5 to match maps. At index i, for ButtonMap plus maps[i],
		// mapButtonPre holds its Videos label and mapButtonEnd its Unlocked sprite.
		menu.mapButtonPre = new GameObject[5];
		menu.mapButtonEnd = new GameObject[5];
		menu.mapButtonLabel = new UILabel[5];
		for (int i = 0; i < maps.Length; i++) {
			GameObject map = Button ("ButtonMap" + maps [i], m, menu.newCharTip);
			menu.mapButtonLabel [i] = Label ("Videos", map);
			menu.mapButtonPre [i] = menu.mapButtonLabel [i].gameObject;
			menu.mapButtonEnd [i] = Sprite ("Unlocked", map, "play").gameObject;
		}

		GamePanel game = gm.gamePanel = Panel<GamePanel> (ui);
		GameObject g = Buttons (game.gameObject, "BtnGamePause");
		game.mScoreLabel = Label ("Score", g);
		game.mSaveDropLabel = Label ("Rescued", g);
		game.mLevelLabel = Label ("Level", g);
		// Three lives, each a heart sprite under its own TweenScale, Life1 to Life3 in array
		// order.
		game.mPlayerLifeTags = new[] { 1, 2, 3 }.Select (i => Sprite ("Heart", Add<TweenScale> ("Life" + i, g).gameObject, "life").gameObject).ToArray ();
		// Index 0 is the add-rocket button and index 1 a plain bar; the label, slider and Ready
		// sprite arrays follow the same index.
		GameObject[] bars = { Button ("ButtonAddRocket", g), Go ("RocketBar", g) };
		game.rocketNumLabel = bars.Select (b => b.AddComponent<UILabel> ()).ToArray ();
		game.rocketSliders = bars.Select (b => b.AddComponent<UISlider> ()).ToArray ();
		game.rocketEnableObj = bars.Select (b => Sprite ("Ready", b, "rocket_ready").gameObject).ToArray ();
		TutorialButton tutorial = Go ("Tutorial", g, false).AddComponent<TutorialButton> ();
		// Both the game panel and the tutorial point at the tutorial's own object.
		game.tutorialObj = tutorial.tutorialObj = tutorial.gameObject;
		tutorial.tutorialStep1 = Label ("Step1", tutorial.gameObject, "Hold left or right to turn").gameObject;
		tutorial.tutorialStep2 = Label ("Step2", tutorial.gameObject, "Pick up coins and swimmers").gameObject;
		tutorial.tutorialStep3 = Label ("Step3", tutorial.gameObject, "Fire rockets at the sharks").gameObject;
		// Only step 1 shows at first.
		tutorial.tutorialStep2.SetActive (false);
		tutorial.tutorialStep3.SetActive (false);
		// Both turn buttons share this one tip label.
		GameObject turnTip = Label ("TurnTip", g, "Hold to turn").gameObject;
		foreach (bool left in new[] { true, false }) {
			TrunBt turn = Add<TrunBt> (left ? "LeftButton" : "RightButton", g);
			turn.isLeft = left;
			turn.tipObj = turnTip;
		}

		EndPanel end = gm.endPanel = Panel<EndPanel> (ui);
		GameObject e = Buttons (end.gameObject, "BtnGameReplay", "ButtonRank", "ButtonShare");
		end.scoreLabel = Label ("Score", e);
		end.highscoreLabel = Label ("HighScore", e);
		end.coinTag = Sprite ("CoinTag", e, "coin").gameObject;
		// Each of the four banners holds a label and a button. The buttons live under their banner
		// yet message the end panel, and the prize banner's gacha button is kept in no field.
		end.bannerRate = Banner ("BannerRate", end);
		end.rateLabel = Label ("Label", end.bannerRate);
		end.rateButton = Button ("BtnRate", e, end.bannerRate);
		end.bannerAds = Banner ("BannerAds", end);
		end.adsLabel = Label ("Label", end.bannerAds);
		end.adsButton = Button ("ButtonAds", e, end.bannerAds);
		end.bannerGift = Banner ("BannerGift", end);
		end.giftLable = Label ("Label", end.bannerGift);
		end.giftButton = Button ("ButtonGift", e, end.bannerGift);
		end.bannerPrize = Banner ("BannerPrize", end);
		end.prizeLable = Label ("Label", end.bannerPrize);
		Button ("ButtonGacha", e, end.bannerPrize);

		PausePanel pause = gm.pausePanel = Panel<PausePanel> (ui);
		// UIButton is added beside the ButtonOnClick, on the same object.
		pause.unPauseButton = Button ("BtnUnPause", pause.gameObject).AddComponent<UIButton> ();
		pause.adsButton = Button ("BtnAds", pause.gameObject).AddComponent<UIButton> ();
		pause.pauseLable = Label ("Paused", pause.gameObject, "Paused");
		pause.unPauseLable = Label ("Countdown", pause.gameObject);

		CharacterPanel chars = gm.characterPanel = Panel<CharacterPanel> (ui);
		GameObject c = Buttons (chars.gameObject, "ButtonClose", "BtnAds");
		chars.playButton = Button ("CharacterSel", c);
		chars.playerPrefabs = characters;
		chars.mUICamera = uiCamera;
		// The character anchor and light are inactive roots outside the UI tree.
		chars.characterAnchor = Go ("CharacterAnchor", null, false).transform;
		chars.characterLight = Add<Light> ("CharacterLight", null, false);
		chars.characterName = Label ("Title", c);
		chars.countLabel = Label ("Count", c);
		chars.unLockAnchor = Go ("Unlocked", c);
		chars.playIcon = Sprite ("Play", chars.unLockAnchor, "play").gameObject;
		chars.lockAnchor = Go ("Locked", c);
		chars.priceLabel = Label ("Price", chars.lockAnchor);
		chars.unLockEffect = Go ("UnlockEffect", c, false);

		PrizePanel prize = gm.prizePanel = Panel<PrizePanel> (ui);
		// The prize and gift panels get the same box layout, with its parts written straight into
		// the panel's fields.
		Box (prize.gameObject, out prize.prizeLight, out prize.prizeBoxAncthor, out prize.effect, out prize.prizeBox, out prize.BtnPre, out prize.BtnBehind, out prize.buttomTip, out prize.splash);
		Button ("PrizeAgainButton", prize.gameObject, prize.BtnBehind);
		Button ("ShareButton", prize.gameObject, prize.BtnBehind);
		prize.characters = characters;

		GiftPanel gift = gm.giftPanel = Panel<GiftPanel> (ui);
		Box (gift.gameObject, out gift.prizeLight, out gift.prizeBoxAncthor, out gift.effect, out gift.prizeBox, out gift.BtnPre, out gift.BtnBehind, out gift.buttomTip, out gift.splash);
		// The gift panel adds a hidden Gift tween with the coin label inside it.
		gift.giftContent = Add<TweenScale> ("Gift", gift.gameObject, false).gameObject;
		gift.giftLabel = Label ("Coins", gift.giftContent);

		SettingPanel setting = gm.settingPanel = Panel<SettingPanel> (ui);
		Buttons (setting.gameObject, "ButtonRestore", "ButtonRemoveAds", "BtnTermsOfService", "BtnPrivacyPolicy", "ButtonMail", "ButtonClose");
		setting.VibrateIcon = Button ("ButtonVibrate", setting.gameObject).AddComponent<UISprite> ();

		EveryDayPanel daily = gm.everyDayPanel = Panel<EveryDayPanel> (ui);
		Buttons (daily.gameObject, "ButtonGetDailyGift", "ButtonClose");
		// Seven day objects, Day1 to Day7, each with a Got and a Gift sprite; the two arrays are
		// indexed alike.
		GameObject[] days = Enumerable.Range (1, 7).Select (i => Go ("Day" + i, daily.gameObject)).ToArray ();
		daily.everyDayGetIcons = days.Select (d => Sprite ("Got", d, "got").gameObject).ToArray ();
		daily.everyDayUnGetIcons = days.Select (d => Sprite ("Gift", d, "gift").gameObject).ToArray ();
		daily.getGiftLabelInfo = Label ("Info", daily.gameObject);

		// Build stores the EveryPlay panel in no GameManager field. The menu reaches it through
		// BtnEveryPlay, built with Add rather than Button because its message, Show, differs from
		// its name.
		EveryPlayPanel everyPlay = Panel<EveryPlayPanel> (ui);
		Buttons (everyPlay.gameObject, "ButtonClose", "ButtonEPEverplayFeed");
		everyPlay.record = Button ("ButtonEPRecordStartStop", everyPlay.gameObject).AddComponent<UISprite> ();
		everyPlay.buttonFaceCam = Button ("ButtonEPFace", everyPlay.gameObject);
		everyPlay.buttonRecordShare = Button ("ButtonEPShare", everyPlay.gameObject);
		ButtonOnClick toEveryPlay = Add<ButtonOnClick> ("BtnEveryPlay", m);
		toEveryPlay.target = everyPlay.gameObject;
		toEveryPlay.message = "Show";

		RevivePanel revive = gm.revivePanel = Panel<RevivePanel> (ui);
		Buttons (revive.gameObject, "BtnRevive", "BtnCancel");
		revive.reviveSlider = Add<UISlider> ("Timer", revive.gameObject);
	}

	/// <summary>The prize box of the prize and gift panels, with its light, effects and buttons.</summary>
	static void Box (GameObject panel, out GameObject light, out GameObject anchor, out GameObject effect, out PrizeBox box,
		out GameObject before, out GameObject after, out UILabel tip, out TweenAlpha splash)
	{
		// The light and anchor are inactive roots named after the panel, as in PrizePanelLight, so
		// the two boxes keep distinct root names.
		light = Add<Light> (panel.name + "Light", null, false).gameObject;
		anchor = Go (panel.name + "BoxAnchor", null, false);
		box = Go ("Box", anchor).AddComponent<PrizeBox> ();
		box.meshScale = Add<TweenScale> ("Lid", box.gameObject);
		// The lid tween runs 0.6 seconds and then calls DestoryBox on the box's object.
		box.meshScale.duration = 0.6f;
		box.meshScale.eventReceiver = box.gameObject;
		box.meshScale.callWhenFinished = "DestoryBox";
		box.prizeEffect = Add<ParticleSystem> ("Burst", box.gameObject, false);
		// giftMeshs starts empty, while giftObjMeshs holds the two gift objects.
		box.giftMeshs = new List<Mesh> ();
		box.giftObjMeshs = new List<GameObject> { Go ("GiftA", box.gameObject), Go ("GiftB", box.gameObject) };
		effect = Go ("Effect", panel, false);
		// Before shows with the PrizeButton; After, with the PlayButton, starts hidden;
		// CloseButton sits directly on the panel.
		before = Go ("Before", panel);
		Button ("PrizeButton", panel, before);
		after = Go ("After", panel, false);
		Button ("PlayButton", panel, after);
		Button ("CloseButton", panel);
		tip = Label ("Tip", panel);
		splash = Add<TweenAlpha> ("Splash", panel, false);
	}

	static ShipController Ship (string id, GameObject prefabs, GameObject splash)
	{
		// Each ship is tagged Player and gets an AudioSource, a radius-1 trigger and speed 8.
		ShipController ship = Go ("Ship" + id, prefabs, true, "Player").AddComponent<ShipController> ();
		ship.gameObject.AddComponent<AudioSource> ();
		Trigger (ship.gameObject, 1f);
		ship.mSpeed = 8f;
		ship.meshBody = Go ("Body", ship.gameObject);
		// ShipTilt on Body/Model is where Program's show reads the tilt.
		Add<MeshRenderer> ("Model", ship.meshBody).gameObject.AddComponent<ShipTilt> ().control = ship;
		ship.DeathFX = splash;
		// The smoke, fire and wake effects start hidden.
		ship.LifeSecondFX = Go ("Smoke", ship.gameObject, false);
		ship.lifeOneFX = Go ("Fire", ship.gameObject, false);
		ship.effectObj = Go ("Wake", ship.gameObject, false);
		ShipDefense defense = Go ("Defense", ship.gameObject).AddComponent<ShipDefense> ();
		// The radius-4 defense trigger is a child of the ship, so Host never counts it as touching
		// the ship's own trigger.
		Trigger (defense.gameObject, 4f);
		defense.shipController = ship;
		defense.spriteRender = Add<SpriteRenderer> ("Marker", defense.gameObject);
		defense.quanImg = Add<Image> ("Meter", defense.gameObject);
		return ship;
	}

	static EnemyFish Fish (string id, GameObject prefabs, GameObject splash)
	{
		EnemyFish fish = Go ("Enemy" + id, prefabs, true, "Enemy").AddComponent<EnemyFish> ();
		Trigger (fish.gameObject, 1f);
		fish.anim = fish.gameObject.AddComponent<Animator> ();
		fish.meshBody = Add<MeshRenderer> ("Body", fish.gameObject).gameObject;
		fish.deathFX = splash;
		fish.hitOtherFX = Add<ParticleSystem> ("HitFX", fish.gameObject).gameObject;
		fish.enemyTrail = Go ("Trail", fish.gameObject, false);
		// Only fish 010 is given life 6 and score 10; the others keep what EnemyFish starts with.
		if (id == "010") {
			fish.life = 6;
			fish.score = 10;
		}
		EnemyAttack mouth = Go ("Mouth", fish.gameObject).AddComponent<EnemyAttack> ();
		// The mouth sits 1.2 ahead on z with radius 0.8, so a ship trigger of radius 1 touches it
		// when their centres are within 1.8.
		mouth.transform.localPosition = new Vector3 (0, 0, 1.2f);
		mouth.parent = fish;
		Trigger (mouth.gameObject, 0.8f);
		GameObject sensor = Go ("Sensor", fish.gameObject);
		// The sensor sits 3 ahead with radius 1.5, so a radius-2 rock straight ahead is touched
		// within 3.5 of the sensor, which is 6.5 from the fish's centre.
		sensor.transform.localPosition = new Vector3 (0, 0, 3f);
		sensor.AddComponent<EnemyAIObstacle> ();
		Trigger (sensor, 1.5f);
		return fish;
	}
}
