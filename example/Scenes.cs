// The host's part of the game (what Unity and its scene files would hold): each scene the scripts load is
// built here in code, with the objects and inspector values a scene file would give them. Art and sound
// are blank placeholders: named textures, sprites, meshes and clips with nothing in them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register pairs each scene name with the method that builds it, and Start runs once to register
/// those names, build the lasting objects and request the menu; each other method here is a builder
/// or a small helper for making objects.
/// </summary>
public static class Scenes
{
	// The pages and pop-ups of the scene on show, for `show`.
	public static readonly List<GameObject> Pages = new List<GameObject>();

	/// <summary>
	/// The names are the ones the scripts load by. All four theme names share the Fight builder,
	/// which takes no argument, so every theme builds the same objects.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Menu", Menu);
		Engine.RegisterScene("Loading", Loading);
		// i runs from 1 to 4 inclusive, giving Theme1 through Theme4.
		for (int i = 1; i <= 4; i++) Engine.RegisterScene("Theme" + i, Fight);
		Engine.RegisterScene("MultiPlayer", MultiPlayer);
	}

	// What the first scene of the game holds once: the objects that last across scenes; then the menu.
	public static void Start()
	{
		// Register runs before LoadLevel, so the name Menu is already paired with its builder when
		// it is requested.
		Register();
		// Lasting is passed to the engine only here, so its objects are built once, before the
		// menu.
		Engine.Build(Lasting);
		Application.LoadLevel("Menu");
		Engine.Frame();
	}

	/// <summary>
	/// Builds the audio manager, the timer and the service scripts. All six service components
	/// share one Services object.
	/// </summary>
	static void Lasting()
	{
		GameObject audio = Go("AudioManager");
		// A plain AudioSource sits on the manager itself, while the camera audio source is a
		// separate child object.
		audio.AddComponent<AudioSource>();
		AudioManager sound = audio.AddComponent<AudioManager>();
		sound._camAudio = Go("CameraAudio", audio).AddComponent<AudioSource>();
		// Reflection finds each AudioClip field of AudioManager, and each one gets an empty clip
		// named after the field, so a new clip field needs no line here. GetFields with no binding
		// flags returns only public fields.
		foreach (System.Reflection.FieldInfo f in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			f.SetValue(sound, new AudioClip { name = f.Name });
		Go("Timer").AddComponent<TimerScript>();
		GameObject services = Go("Services");
		services.AddComponent<AdsManager>();
		services.AddComponent<ForAds>();
		services.AddComponent<NativePopUp>();
		services.AddComponent<PlusButtonsAPIExample>();
		services.AddComponent<FBMainMenu>();
		services.AddComponent<GoogleMobileAdsDemoScript>();
	}

	/// <summary>
	/// Creates a named object, optionally under parent, with the given active state. SetParent with
	/// worldPositionStays false keeps the fresh local transform, so a child starts at its parent's
	/// origin. Passing active false is how pop-ups start hidden.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Places a new object by local position. With no parent, local equals world, so At("Main
	/// Camera", 0, 2, -6) sits at world (0, 2, -6).
	/// </summary>
	static GameObject At(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject go = Go(name, parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Each call makes its own object, so two Ui calls never share a GameObject.
	/// </summary>
	static T Ui<T>(string name, GameObject parent, bool active = true) where T : Component, new() => Go(name, parent, active).AddComponent<T>();

	/// <summary>
	/// Pass active false for labels that must stay hidden until shown, such as loading hints and
	/// start texts.
	/// </summary>
	static Text Label(string name, GameObject parent, string text, bool active = true)
	{
		Text t = Ui<Text>(name, parent, active);
		t.text = text;
		return t;
	}

	/// <summary>
	/// Numbering starts at 1: Many&lt;Image&gt;("Star", 3, p) makes Star1, Star2 and Star3 under p,
	/// returned in that order.
	/// </summary>
	static T[] Many<T>(string name, int count, GameObject parent) where T : Component, new() =>
		Enumerable.Range(1, count).Select(i => Ui<T>(name + i, parent)).ToArray();

	/// <summary>
	/// These are assets made with new, not components on an object, and they hold nothing but their
	/// name. For example, Art&lt;Texture&gt;("Tattoo", 6) yields Tattoo1 to Tattoo6.
	/// </summary>
	static T[] Art<T>(string name, int count) where T : Object, new() =>
		Enumerable.Range(1, count).Select(i => new T { name = name + i }).ToArray();

	/// <summary>
	/// The pop-up starts inactive and is recorded in Pages. A caller that needs it visible at once,
	/// like the loading page or the play area, must call SetActive(true) afterwards.
	/// </summary>
	static GameObject PopUp(string name, GameObject parent)
	{
		GameObject p = Go(name, parent, false);
		Pages.Add(p);
		return p;
	}

	/// <summary>
	/// Builds on PopUp, so every page also starts hidden and is listed in Pages. It fills the
	/// fields the page script reads: a title, a title background, an animated board, a down bar 300
	/// units below centre, the given number of numbered buttons and an empty texts array.
	/// </summary>
	static ForMenuAnimations Page(string name, Pages kind, GameObject parent, int buttons = 2)
	{
		ForMenuAnimations page = PopUp(name, parent).AddComponent<ForMenuAnimations>();
		page._page = kind;
		page.title = Ui<Image>("Title", page.gameObject);
		page.titleBG = Ui<Image>("TitleBackground", page.gameObject);
		page.bgBoard = Ui<Image>("Board", page.gameObject);
		page.bgBoard.gameObject.AddComponent<Animator>();
		page.downBar = At("DownBar", 0, -300, 0, page.gameObject);
		// buttons defaults to 2, and only the main menu asks for 4.
		page.buttons = Enumerable.Range(1, buttons).Select(i => Go("Button" + i, page.gameObject)).ToArray();
		// Set to an empty array, so the field is never left null.
		page.texts = new GameObject[0];
		// global:: selects the Pages enum, because inside this class the bare name Pages means the
		// list field. Only an Upgrades page gets the nested offer pop-up, which is also added to
		// Pages.
		if (kind == global::Pages.Upgrades) page.UpgaradePopUp = PopUp("UpgradeOfferPopUp", page.gameObject);
		return page;
	}

	/// <summary>
	/// Builds the menu scene. The camera carries the menu scripts, and a posed fighter and enemy
	/// stand in front of it. Empty objects mark the camera targets, and the canvas pages and
	/// pop-ups are wired into MenuManager, MenuUnlockElementCheck, the daily bonus and the welcome
	/// bonus.
	/// </summary>
	static void Menu()
	{
		// Cleared first so that pages from the previous scene do not linger in the list; every
		// scene builder does the same.
		Pages.Clear();
		GameObject canvas = Go("Canvas");
		GameObject cam = At("Main Camera", -2.29f, 32, 8);
		cam.AddComponent<Animator>().AddEvent(null, "OnCompleteAnimation", 2);
		cam.AddComponent<UnlockSetter>();
		cam.AddComponent<DailyBonusScript>();
		MenuUnlockElementCheck unlock = cam.AddComponent<MenuUnlockElementCheck>();
		MenuManager menu = cam.AddComponent<MenuManager>();
		cam.AddComponent<Buttons>();
		DailyBonusUIHandler daily = cam.AddComponent<DailyBonusUIHandler>();
		WelcomeBonus welcome = cam.AddComponent<WelcomeBonus>();

		// The fighter on show, wearing the upgrades through the shared materials.
		GameObject playerSpot = At("PlayerSpot", -4, 30, 14);
		GameObject player = Go("Player", playerSpot);
		menu.player = player.AddComponent<Animator>();
		menu.player.AddEvent("Jump", "Onjump", 0.3f);
		menu.player.AddEvent("Hit", "HitParticleOnFlipHit", 0.2f);
		player.AddComponent<MenuCharacter>();
		// The three materials are shared instances. The meshes below take them as sharedMaterial,
		// so whatever is later set on glouseTarget, jacketTarget or tatooTarget appears on the
		// fighter.
		unlock.glouseTarget = new Material { name = "Gloves" };
		unlock.jacketTarget = new Material { name = "Jacket" };
		unlock.tatooTarget = new Material { name = "Tattoo" };
		Ui<SkinnedMeshRenderer>("GlovesMesh", player).sharedMaterial = unlock.glouseTarget;
		Ui<SkinnedMeshRenderer>("TattooMesh", player).sharedMaterial = unlock.tatooTarget;
		unlock.jacket = Go("Jacket", player);
		unlock.jacket.AddComponent<SkinnedMeshRenderer>().sharedMaterial = unlock.jacketTarget;
		unlock.spikes = new[] { Go("Spikes1", player), Go("Spikes2", player) };
		menu._partiPos = At("HitPoint", 0, 1, 1, player).transform;
		// The hit particles are handed over as prefabs rather than as objects in the scene.
		menu._hitParticle1 = Engine.MakePrefab(Go("HitParticle1"));
		menu._hitParticle2 = Engine.MakePrefab(Go("HitParticle2"));
		menu.enemy = Go("Enemy", At("EnemySpot", -9, 29.879f, 18.077f)).AddComponent<Animator>();
		// Each menu state has its own camera target, and target starts as defaultTarget.
		menu.defaultTarget = At("DefaultTarget", -2.29f, 31, 16.5f).transform;
		menu.playBtnTarget = At("PlayTarget", -1, 31, 16).transform;
		menu.storeBtTargt = At("StoreTarget", -3, 31, 16).transform;
		menu.settingBtnTarget = At("SettingsTarget", -2, 32, 17).transform;
		menu.upgradeTarget = At("UpgradeTarget", -2.29f, 30.5f, 15).transform;
		menu.target = menu.defaultTarget;

		menu.totalScore = Label("Coins", canvas, "0");
		// The main menu is the only page given four buttons.
		menu.menuPage = Page("MainMenuPage", global::Pages.Menu, canvas, 4);
		menu.Text_GPlus = Label("GooglePlus", menu.menuPage.gameObject, "Sign In");

		ForMenuAnimations themes = menu.themeSelctionPage = Page("ThemeSelectionPage", global::Pages.ThemeSelection, canvas);
		// The lock images and texts are children of the Themes object, so they move with it.
		menu.scrollVal = Go("Themes", themes.gameObject);
		menu.themeName = Label("ThemeName", themes.gameObject, "Themes");
		menu.theme2LockTex = Ui<Image>("Theme2Lock", menu.scrollVal);
		menu.theme3Tex = Ui<Image>("Theme3Lock", menu.scrollVal);
		menu.theme4Tex = Ui<Image>("Theme4Lock", menu.scrollVal);
		menu.theme2LockText = Label("Theme2LockText", menu.scrollVal, "Open level 6 to unlock");
		menu.theme3LockText = Label("Theme3LockText", menu.scrollVal, "Open level 11 to unlock");
		menu.theme4LockText = Label("Theme4LockText", menu.scrollVal, "Open level 16 to unlock");
		// The three lock texts start at zero scale: present in the scene, but invisible until
		// scaled up.
		foreach (Text t in new[] { menu.theme2LockText, menu.theme3LockText, menu.theme4LockText }) t.transform.localScale = Vector3.zero;
		menu.nextTheme = Ui<Button>("NextTheme", themes.gameObject);
		menu.preTheme = Ui<Button>("PreviousTheme", themes.gameObject);

		ForMenuAnimations levels = menu.levelSelPage = Page("LevelSelectionPage", global::Pages.LevlSelection, canvas);
		menu.levelNo = Label("Level", Go("LevelBoard", levels.gameObject), "1");
		GameObject info = Go("LevelInfo", levels.gameObject);
		// Four info labels in the order Target, Time, Hits and Reward, all starting empty.
		menu._levelInfoTexts = new[] { "Target", "Time", "Hits", "Reward" }.Select(n => Label(n, info, "")).ToArray();
		menu.stars = Many<Image>("Star", 3, levels.gameObject);
		menu.levelNumbers = Many<Image>("LevelNumber", 5, levels.gameObject);
		menu.levelInfoPlay = Go("LevelInfoPlay", levels.gameObject);
		menu.playFromLevelSel = Ui<Button>("StartFight", levels.gameObject);
		menu.playText = Label("StartFightText", menu.playFromLevelSel.gameObject, "Start Fight").gameObject;
		menu.nextLevel = Ui<Button>("NextLevel", levels.gameObject);
		menu.preLevel = Ui<Button>("PreviousLevel", levels.gameObject);

		ForMenuAnimations store = menu.storePage = Page("StorePage", global::Pages.Store, canvas);
		// Each coin-pack label starts 640 units right of its page's centre and carries a
		// ButtonMovement flagged xDir and fromLeft, lasting half a second.
		menu.Text_InApBtn = new[] { "Coins1000", "Coins5000" }.Select(n => Label(n, store.gameObject, "")).ToArray();
		foreach (Text t in menu.Text_InApBtn)
		{
			t.transform.localPosition = new Vector3(640, 0, 0);
			ButtonMovement slide = t.gameObject.AddComponent<ButtonMovement>();
			slide.xDir = slide.fromLeft = true;
			slide.time = 0.5f;
		}
		menu.Btn_UnlockAll = Go("UnlockAllButton", store.gameObject);

		ForMenuAnimations settings = menu.settingsPage = Page("SettingsPage", global::Pages.Settings, canvas);
		menu.settignImage = Ui<Image>("SettingsBoard", settings.gameObject);
		menu.CreditText = Label("Credits", settings.gameObject, "FlipOut: a Flip Out fighting game");
		// White with alpha 0, so the credits start fully transparent.
		menu.CreditText.color = new Color(1, 1, 1, 0);
		menu.soundTarget = Ui<Image>("Sound", settings.gameObject);
		menu.soundOn = new Sprite { name = "SoundOn" };
		menu.soundOff = new Sprite { name = "SoundOff" };

		ForMenuAnimations upgrades = menu.upgradePage = Page("UpgradesPage", global::Pages.Upgrades, canvas);
		menu.upgradeFill = Ui<Image>("UpgradeFill", upgrades.gameObject);
		menu.upgradeElements = Many<Image>("Item", 5, upgrades.gameObject);
		menu.upgradeBtn = Go("UpgradeButton", upgrades.gameObject);
		menu.upgradeCost = Label("Cost", menu.upgradeBtn, "");
		menu.equipBtn = Go("EquipButton", upgrades.gameObject);
		menu.equipText = Label("Equip", menu.equipBtn, "Equip");
		menu.Btn_Buy = Go("BuyButton", upgrades.gameObject);
		// The videos-left label starts at 5. GoogleMobileAdsDemoScript lowers the saved videocount
		// after each rewarded video and writes the new number into this label.
		menu.watchtounlockbtn = Go("WatchToUnlock", upgrades.gameObject);
		menu.videocount = Label("VideosLeft", menu.watchtounlockbtn, "5");
		// Five item sprites for each upgrade track.
		menu.tatooUpgrades = Art<Sprite>("TattooItem", 5);
		menu.glouseUpgrades = Art<Sprite>("GlovesItem", 5);
		menu.jacketUpgrades = Art<Sprite>("JacketItem", 5);
		menu.bodyUpgrades = Art<Sprite>("StrengthItem", 5);
		GameObject bar = Go("StrengthBar", upgrades.gameObject);
		// The SetValue script on the strength bar is pointed at the knob, a child of the bar.
		bar.AddComponent<SetValue>().TargetObj = Go("StrengthKnob", bar);

		menu.exitPopUp = PopUp("ExitPopUp", canvas);
		menu.storyUi = PopUp("StoryPopUp", canvas);
		Label("Story", menu.storyUi, "The streets took everything from you. Fight your way back.");
		menu.fbsharepopup = PopUp("FacebookPopUp", canvas);
		unlock.FreeCoinsShare_Page = PopUp("FreeCoinsSharePopUp", canvas);
		unlock.Sharetext = Label("ShareText", unlock.FreeCoinsShare_Page, "");
		welcome.WelcomeObj = PopUp("WelcomeBonusPopUp", canvas);
		Label("WelcomeText", welcome.WelcomeObj, "Welcome! Claim 500 coins");
		daily.DailyBonusObj = PopUp("DailyBonusPopUp", canvas);
		// Six claim buttons and six day highlights, named ClaimDay1 to ClaimDay6 and Day1 to Day6.
		daily._ButtonImg = Many<Image>("ClaimDay", 6, daily.DailyBonusObj);
		daily._HighLight = Many<Image>("Day", 6, daily.DailyBonusObj);
		daily._dailyBonus = Ui<Image>("DailyBonusBadge", canvas);
		// One image is made for each of these four effects. Each gets a MoveUiBaseCanvas set to
		// play directly, with 0.5 second forward and reverse times.
		MoveUiBaseCanvas.EffectType[] effects = { MoveUiBaseCanvas.EffectType.left, MoveUiBaseCanvas.EffectType.alphaFade, MoveUiBaseCanvas.EffectType.scale, MoveUiBaseCanvas.EffectType.clockRadius };
		foreach (MoveUiBaseCanvas.EffectType e in effects)
		{
			MoveUiBaseCanvas motion = Ui<Image>("Daily" + e, daily.DailyBonusObj).gameObject.AddComponent<MoveUiBaseCanvas>();
			motion.effect = e;
			motion.directPlay = true;
			motion.time = motion.revTime = 0.5f;
		}

		GameObject fb = At("FacebookButton", -1, 31, 15);
		FBLoginButton login = fb.AddComponent<FBLoginButton>();
		login.LoginText = fb.AddComponent<TextMesh>();
		// RefBtn holds the main menu page's object.
		login.RefBtn = new[] { menu.menuPage.gameObject };

		// Twenty levels cycle through the five layouts by i % 5. Layouts is declared below, but as
		// a static field it is initialized before any method here runs. For example, i = 7 uses
		// Layouts[2], which has two enemies: target 2, hits 8, reward 100 + 175 = 275 and time 30
		// + 30 = 60.
		unlock.levels = Enumerable.Range(0, 20).Select(i => new levelsData
			{ target = Layouts[i % 5].Length, hits = 4 * Layouts[i % 5].Length, reward = 100 + 25 * i, time = 30 + 15 * Layouts[i % 5].Length }).ToArray();
		// Each cost table has five entries, one for each of the five item sprites on its track.
		unlock.glousesCosts = new[] { 0, 300, 600, 1200, 2400 };
		unlock.jacketCosts = new[] { 0, 0, 500, 1000, 2000 };
		unlock.strengthCosts = new[] { 0, 400, 800, 1600, 3200 };
		unlock.tatooCosts = new[] { 0, 200, 0, 800, 1600 };
		unlock.glousesTextures = Art<Texture>("Gloves", 5);
		unlock.jacketsTextures = Art<Texture>("Jacket", 5);
		unlock.tatooTextures = Art<Texture>("Tattoo", 6);
		// Four theme names, matching Theme1 to Theme4 and the four start texts made in
		// FightManager.
		unlock.themeNames = new[] { "Street", "Harbour", "Rooftop", "Temple" };
	}

	/// <summary>
	/// Builds the loading scene. A single page is shown at once with a LevelProgress that holds a
	/// background, a progress bar, a loading text, three pictures and three hint labels that start
	/// hidden.
	/// </summary>
	static void Loading()
	{
		Pages.Clear();
		GameObject canvas = Go("Canvas");
		LevelProgress progress = PopUp("LoadingPage", canvas).AddComponent<LevelProgress>();
		// PopUp leaves the page hidden, but this page has to be visible straight away.
		progress.gameObject.SetActive(true);
		progress.loadingBG = Ui<Image>("Background", progress.gameObject);
		progress.ProgressBar = Ui<Image>("ProgressBar", progress.gameObject);
		progress.loadingText = Label("LoadingText", progress.gameObject, "");
		progress._images = Art<Sprite>("LoadingPicture", 3);
		// All the hints share the name Hint, so they are told apart only by their position in
		// textDisplay.
		progress.textDisplay = new[] { "Tap the screen to punch", "Swipe left or right to kick", "Swipe up and aside for a special kick" }
			.Select(h => Label("Hint", progress.gameObject, h, false).gameObject).ToArray();
	}

	// Each level layout: the enemies that come in (type, from the right, with a weapon).
	static readonly (enemyType type, bool right, bool weapon)[][] Layouts =
	{
		new[] { (enemyType._enemy1, true, false), (enemyType._enemy2, false, false) },
		new[] { (enemyType._enemy3, true, false) },
		new[] { (enemyType._enemy4, true, false), (enemyType._enemy5, false, false) },
		new[] { (enemyType._enemy1, true, true), (enemyType._enemy2, false, false), (enemyType._enemy3, true, false) },
		new[] { (enemyType._enemy4, false, false), (enemyType._enemy5, true, false), (enemyType._enemy1, false, true) },
	};

	/// <summary>
	/// Builds the fight scene that all four themes use. It makes the shared fight manager and UI,
	/// the player and camera, and the fact pages shown after a level. It also builds the enemy
	/// manager with five enemy prefabs, the five layouts as inactive level objects, the tutorial,
	/// and a helicopter and a crate as scenery.
	/// </summary>
	static void Fight()
	{
		Pages.Clear();
		GameObject canvas = Go("Canvas");
		GameManager game = FightManager(canvas);
		game.gameObject.AddComponent<NewSwipeScript>();
		CheckForNext next = game.gameObject.AddComponent<CheckForNext>();
		// FightManager added UiManager to this same object, so GetComponent finds it there.
		UiManager ui = game.GetComponent<UiManager>();
		// Passing game makes this fighter the tagged Player and gives GameManager its mesh, spike
		// and leg-particle references.
		CharacterControl player = Fighter("Player", Vector3.zero, game);
		Camera(player);

		// The coins label is placed inside the level-complete page.
		next.TotalScore = Label("Coins", ui.levelComplete.gameObject, "");
		next.FactObj = PopUp("FightingFactPage", canvas);
		FightingFacts facts = next.FactObj.AddComponent<FightingFacts>();
		facts.MyFact = Label("Fact", next.FactObj, "");
		facts.RewarsText = Label("ShareReward", next.FactObj, "");
		GameObject share = Go("ShareFact", next.FactObj);
		FBLoginButton shareButton = share.AddComponent<FBLoginButton>();
		shareButton.LoginText = share.AddComponent<TextMesh>();
		shareButton.IsShare = shareButton.ShouldBeActive = true;
		shareButton.LoginText.text = "Share";
		facts.RewardObj = PopUp("FactRewardPopUp", canvas);
		facts.RewardCollectText = Label("CollectReward", facts.RewardObj, "");
		next.is_factclose = Go("CloseFact", next.FactObj);

		EnemyManager enemies = Go("EnemyManager").AddComponent<EnemyManager>();
		enemies._enemies = new List<EnemyCharacter>();
		enemies.weaponMeshes = Art<Mesh>("Weapon", 5);
		enemies._enemy1 = Art<Texture>("Enemy1Skin", 3);
		enemies._enemy2 = Art<Texture>("Enemy2Skin", 3);
		enemies._enemy3 = Art<Texture>("Enemy3Skin", 3);
		enemies._enemy4 = Art<Texture>("Enemy4Skin", 3);
		enemies._enemy5 = Art<Texture>("Enemy5Skin", 3);
		enemies._enemy5Shirts = Art<Texture>("Enemy5Shirt", 3);
		// Five enemy prefabs, Enemy1 to Enemy5, in name order.
		enemies._enemisPrefab = Enumerable.Range(1, 5).Select(i => Enemy("Enemy" + i)).ToArray();

		LevelsManager levels = Go("LevelsManager").AddComponent<LevelsManager>();
		// Each layout becomes an inactive LayoutN object with one EnemyCreator child per entry.
		// For example, Layouts[3] yields Layout4 with three creators, the first coming from the
		// right with a weapon. Every creator gets hit power 10, canGoBackFor 1 and a 1.5 second
		// wait.
		levels.levls = Layouts.Select((layout, i) =>
		{
			GameObject level = Go("Layout" + (i + 1), levels.gameObject, false);
			foreach ((enemyType type, bool right, bool weapon) in layout)
			{
				EnemyCreator creator = Go("EnemyCreator", level).AddComponent<EnemyCreator>();
				creator._type = type;
				creator.fromRight = right;
				creator.withWeapon = weapon;
				creator.hitPower = 10;
				creator.canGoBackFor = 1;
				creator.waitTime = 1.5f;
			}
			return level;
		}).ToArray();
		// Five start spots but a single camera spot.
		levels.startPos = Enumerable.Range(1, 5).Select(i => Go("Start" + i, levels.gameObject)).ToArray();
		levels.camPos = new[] { At("CameraSpot", 0, 2, -6, levels.gameObject) };

		TutorialManager tutorial = Go("Tutorial", canvas).AddComponent<TutorialManager>();
		levels.tutoreialObj = tutorial.gameObject;
		// The tutorial is listed in Pages and hidden by hand, which is the same treatment PopUp
		// gives other pages.
		Pages.Add(tutorial.gameObject);
		tutorial.gameObject.SetActive(false);
		tutorial._arrow = Ui<Image>("Arrow", tutorial.gameObject);
		tutorial._textBoard = Ui<Image>("TextBoard", tutorial.gameObject);
		tutorial.textTuto = Label("TutorialText", tutorial.gameObject, "");
		tutorial.perfectBoard = Go("Perfect", tutorial.gameObject, false);
		tutorial.texts = new string[0];

		At("Helicopter", 10, 12, 20).AddComponent<HelicopterFan>().speed = 720;
		// The crate is at (-3, 0, 4), Boards sits at the crate's origin and the board sits 0.5
		// along x inside Boards. Since local transforms are kept, the board ends up at world
		// (-2.5, 0, 4).
		GameObject board = At("Board", 0.5f, 0, 0, Go("Boards", At("Crate", -3, 0, 4)));
		board.AddComponent<Test>();
		Rigidbody body = board.AddComponent<Rigidbody>();
		body.centerOfMass = new Vector3(0.2f, 0.5f, 0);
	}

	/// <summary>
	/// Builds the two-fighter scene. It uses the same fight manager and the other swipe script, a
	/// player and an opponent that both carry MultiPlayerLink, and two health sliders.
	/// </summary>
	static void MultiPlayer()
	{
		Pages.Clear();
		GameObject canvas = Go("Canvas");
		GameManager game = FightManager(canvas);
		game.gameObject.AddComponent<SwipeScript>();
		CharacterControl player = Fighter("Player", Vector3.zero, game);
		player.gameObject.AddComponent<MultiPlayerLink>();
		// A null game leaves the opponent Untagged and skips the GameManager wiring, so the mesh
		// references on game belong to the player. The opponent stands 1.4 units along x and is
		// turned to 270 degrees about y.
		CharacterControl peer = Fighter("Opponent", new Vector3(1.4f, 0, 0), null);
		peer.transform.eulerAngles = new Vector3(0, 270, 0);
		peer.gameObject.AddComponent<MultiPlayerLink>();
		Camera(player);
		UIManagerMultiPlayer health = Go("MultiPlayerHealth", canvas).AddComponent<UIManagerMultiPlayer>();
		health.p1 = Ui<Slider>("p1", health.gameObject);
		health.p2 = Ui<Slider>("p2", health.gameObject);
		// Both health sliders start at 1.
		health.p1.value = health.p2.value = 1;
	}

	// The fight's manager object and its UI, as GameManager, UiManager and Buttons read them.
	static GameManager FightManager(GameObject canvas)
	{
		GameObject manager = Go("GameManager");
		GameManager game = manager.AddComponent<GameManager>();
		UiManager ui = manager.AddComponent<UiManager>();
		manager.AddComponent<Buttons>();
		// The hit and leg effects, and below them the floating score, are handed to GameManager as
		// prefabs.
		game._hitParticle = Engine.MakePrefab(Go("HitParticle"));
		game._hitParticle1 = Engine.MakePrefab(Go("HitParticle1"));
		game._legLeftParticle = Engine.MakePrefab(Go("LegLeftParticle"));
		game._legRightParticle = Engine.MakePrefab(Go("LegRightParticle"));
		game._specialHitEffect = Engine.MakePrefab(Go("SpecialHitEffect"));
		GameObject score = Go("FloatingScore");
		score.AddComponent<TextMesh>();
		score.AddComponent<ScoreParticle>();
		game.scorePopUpeffect = Engine.MakePrefab(score);
		// Five jacket and five glove textures but six tattoo textures, the same counts the menu
		// gives its unlock textures.
		game.dressTex = Art<Texture>("Jacket", 5);
		game.glouseTex = Art<Texture>("Gloves", 5);
		game.tatooTex = Art<Texture>("Tattoo", 6);

		ui.playAreaUi = PopUp("PlayArea", canvas);
		// PopUp leaves the play area hidden, but it must be visible from the start of a fight.
		ui.playAreaUi.SetActive(true);
		ui.score = Label("Score", ui.playAreaUi, "0");
		ui.hits = Label("Hits", ui.playAreaUi, "");
		ui.target = Label("Target", ui.playAreaUi, "");
		ui.playerHealth = Ui<Image>("Health", ui.playAreaUi);
		ui.scoreBarDown = Ui<Image>("ScoreBar", ui.playAreaUi);
		ui.stars = Many<Image>("Star", 3, ui.playAreaUi);
		ui.soundTarget = Ui<Image>("Sound", ui.playAreaUi);
		ui.soundOn = new Sprite { name = "SoundOn" };
		ui.soundOff = new Sprite { name = "SoundOff" };
		// One start text per theme, in theme order, all hidden.
		ui.levelsStartText = new[] { "Street Fight!", "Harbour Fight!", "Rooftop Fight!", "Temple Fight!" }
			.Select(t => Label("StartText", canvas, t, false).gameObject).ToArray();
		ui.levelComplete = Page("LevelCompletePage", global::Pages.levelComplete, canvas);
		GameObject complete = ui.levelComplete.gameObject;
		ui.levlCompTarget = Label("Target", complete, "");
		ui.levlCompTime = Label("Time", complete, "");
		ui.levelCompHits = Label("Hits", complete, "");
		ui.levelCompreward = Label("Reward", complete, "");
		ui.totalScoreVal = Label("TotalScore", complete, "");
		ui.levelCompleteStars = Many<Image>("Star", 3, complete);
		ui.levelFail = Page("LevelFailedPage", global::Pages.levelFail, canvas);
		// The continue-with-video pop-up is built as a page of the same levelFail kind as the
		// failure page.
		ui.levelfailvideo = Page("ContinueWithVideoPopUp", global::Pages.levelFail, canvas);
		ui.pauseUi = PopUp("PausePopUp", canvas);
		ui.exitUi = PopUp("ExitPopUp", canvas);
		ui.storyUi = PopUp("StoryPopUp", canvas);
		ui._allImages = Many<Image>("StoryPicture", 3, ui.storyUi);
		game.SkipLevelPopUp = PopUp("SkipLevelPopUp", canvas);
		game.SkipLevelPopUp.AddComponent<SkipLevel>();
		Label("SkipText", game.SkipLevelPopUp, "Skip this level for 500 coins?");
		game.GameOverPopUp = PopUp("GameOverPopUp", canvas);
		Label("GameOverText", game.GameOverPopUp, "You beat every level!");
		return game;
	}

	/// <summary>
	/// The camera's start spot (0, 2, -6) is 2 up and 6 back along z from a player at the origin,
	/// the same figures given as yOffset and distance.
	/// </summary>
	static void Camera(CharacterControl player)
	{
		CameraEffect effect = At("Main Camera", 0, 2, -6).AddComponent<CameraEffect>();
		effect.target = player.transform;
		effect.yOffset = 2;
		effect.distance = 6;
		effect.lookOffset = 1;
	}

	// A fighter: body box, animator with its clip events, hand and leg limbs that reach forward.
	static CharacterControl Fighter(string name, Vector3 position, GameManager game)
	{
		GameObject root = At(name, position.x, position.y, position.z);
		// Only a fighter built with a GameManager is tagged Player.
		root.tag = game != null ? "Player" : "Untagged";
		root.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		Animator animator = root.AddComponent<Animator>();
		animator.AddAttack("Hit");
		animator.AddEvent("Hit", "OnPunch", 0.1f);
		// The Crouch clip turns the collider off at its start and back on at 0.6.
		animator.AddEvent("Crouch", "OnColliderOff", 0);
		animator.AddEvent("Crouch", "OnColliderOn", 0.6f);
		root.AddComponent<ForAnimationEvent>();
		CharacterControl fighter = root.AddComponent<CharacterControl>();
		fighter.speed = 2;
		fighter.damage = 25;
		fighter.target = position;
		// Hands sit at height 1.2 and legs at 0.5. The first of each pair reaches 0.9 or 1
		// forward, the second only 0.2.
		fighter.handCollider1 = Limb("Hand1", root, false, false, 1.2f, 0.9f);
		fighter.handCollider2 = Limb("Hand2", root, false, false, 1.2f, 0.2f);
		fighter.legCollider1 = Limb("Leg1", root, false, true, 0.5f, 1);
		fighter.legCollider2 = Limb("Leg2", root, false, true, 0.5f, 0.2f);
		fighter.lineCastTarget = At("LookAhead", 0, 1, 3, root).transform;
		// Without a GameManager there is nothing further to wire, so the bare fighter is returned.
		if (game == null) return fighter;
		game.glouse = Ui<SkinnedMeshRenderer>("GlovesMesh", root);
		game.dress = Ui<SkinnedMeshRenderer>("JacketMesh", root);
		game.tatoo = Ui<SkinnedMeshRenderer>("TattooMesh", root);
		game.jacket = Go("Jacket", root);
		game.spikes1 = Go("Spikes1", root);
		game.spikes2 = Go("Spikes2", root);
		game.particlePosForLeg = At("LegParticleSpot", 0, 0.5f, 1, root);
		return fighter;
	}

	/// <summary>
	/// Places a trigger box 0.4 units on each side at local (0, height, reach) under root, with a
	/// HandCollider flagged for enemy and leg. For example, Leg1 lands at local (0, 0.5, 1).
	/// </summary>
	static GameObject Limb(string name, GameObject root, bool enemy, bool leg, float height, float reach)
	{
		GameObject limb = At(name, 0, height, reach, root);
		BoxCollider box = limb.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(0.4f, 0.4f, 0.4f);
		HandCollider hand = limb.AddComponent<HandCollider>();
		hand.enemy = enemy;
		hand.leg = leg;
		return limb;
	}

	/// <summary>
	/// Builds one enemy template tagged Enemy and returns it as a prefab. The body and shirt each
	/// get their own material named after the enemy, for example Enemy3 and Enemy3Shirt.
	/// </summary>
	static GameObject Enemy(string name)
	{
		GameObject root = Go(name);
		root.tag = "Enemy";
		root.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		root.AddComponent<Animator>().AddAttack("Hit");
		EnemyCharacter enemy = root.AddComponent<EnemyCharacter>();
		enemy.minDistancePlayer = 1.4f;
		enemy.speed = 3;
		enemy.mainMesh = Go("Body", root);
		enemy.mainMesh.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material { name = name };
		enemy.extraMesh = Go("Shirt", root);
		enemy.extraMesh.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material { name = name + "Shirt" };
		enemy.weapon = Go("Weapon", root).AddComponent<MeshFilter>();
		// Enemy hands use the player's placement but are flagged as enemy, and only their
		// BoxCollider is kept.
		enemy.handcollider1 = Limb("Hand1", root, true, false, 1.2f, 0.9f).GetComponent<BoxCollider>();
		enemy.handCollider2 = Limb("Hand2", root, true, false, 1.2f, 0.2f).GetComponent<BoxCollider>();
		return Engine.MakePrefab(root);
	}
}
