// One test for each thing the game offers a player, played as the player plays it: the example's scenes,
// clicks on the handlers the buttons call, touches, and time through frames.
using System;
using System.Globalization;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The tests share one process and its statics: PlayerPrefs.Path, Game.Prefs and singletons such as
/// MenuManager._instance and GameManager._instance. Each test therefore starts with Game.Start or
/// Game.Menu, which reset the engine, the game's statics and the prefs file, and the assembly's
/// CollectionBehavior keeps tests from running side by side, where one test's reset would land in
/// the middle of another. Each test ends by asserting that Engine.Errors, zeroed in Game.Start, is
/// still 0.
/// </summary>
public class Jobs
{
	/// <summary>
	/// Checks the values a first run writes into an empty prefs file, then that a later run with
	/// saved progress reads them back without overwriting them.
	/// </summary>
	[Fact]
	public void SavedProgress()
	{
		// With no prefs argument, Game.Start picks a new temp path and writes no file there, so
		// every value asserted next comes from the game's own first-run defaults.
		Game.Start();
		Assert.Equal("00000000000000000000", PlayerPrefs.GetString("unlockedStars"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevls"));
		Assert.Equal("10000", PlayerPrefs.GetString("unlockedJackets"));
		Assert.Equal("00000", PlayerPrefs.GetString("unlockedGlouses"));
		Assert.Equal(5, PlayerPrefs.GetInt("currentSelectedTatoo"));
		Assert.Equal(0, Game.Coins);
		Assert.Equal("false", PlayerPrefs.GetString("tutoComplete"));

		// A later start reads the progress back and writes no defaults over it.
		Game.Menu(Game.Player(levels: 7, coins: 1234, extra: "i\tcurrentSelectedGlouse\t3\n"));
		// Game.Player wrote 1234 into totalScore, and the menu's Coins text shows exactly that
		// number.
		Assert.Equal("1234", Game.Text("Coins"));
		// The extra line saves glove index 3, which shows as the texture named Gloves4, one higher
		// than the index.
		Assert.Equal("Gloves4", MenuManager._instance._menuUnlock.glouseTarget.mainTexture.name);
		Assert.True(Game.Find("Spikes1").activeInHierarchy);
		// Theme index 1 is the second theme; ThemesAndLevels shows it holds levels 6-10, so the
		// expected "2" is level 7, the last level open.
		Game.Play("click Buttons.OnPlayClick\nwait 1\nclick Buttons.OnThemesBtn 1\nwait 1");
		// Equal rather than Contains: the level page is the only page or pop-up on show.
		Assert.Equal("LevelSelectionPage", Game.Pages);
		Assert.Equal("2", Game.Text("Level"));
		// Opening the pages leaves the saved 7 in place instead of a default.
		Assert.Equal(7, PlayerPrefs.GetInt("unlockedLevls"));
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// On a first run, the welcome and daily bonus pop-ups are claimed first; then the intro plays
	/// out through its hit, slow motion and story.
	/// </summary>
	[Fact]
	public void MenuIntro()
	{
		Game.Start();
		// The waits match when each pop-up comes up: 1 s for the welcome bonus, then 1.1 s more
		// for the daily one.
		Game.Play("wait 1\nclick WelcomeBonus.Claim\nwait 1.1\nclick DailyBonusUIHandler.Claim 1\nwait 2");
		MenuManager menu = MenuManager._instance;
		// Two seconds after the claims, the menu player sits unparented at this fixed spot while
		// the menu enemy runs at it.
		Assert.Null(menu.player.transform.parent);
		Assert.Equal(new Vector3(-2.29f, 30, 16.5f), menu.player.transform.position);
		Assert.True(menu.enemy.GetBool("Run"));
		Game.Play("wait 3.5");
		// By 3.5 s later the hit has landed: the enemy's Dead flag, both hit particle clones,
		// flipHit as the camera audio's last one-shot, and time running below half speed.
		Assert.True(menu.enemy.GetBool("Dead"));
		Assert.NotNull(Game.Find("HitParticle1(Clone)"));
		Assert.NotNull(Game.Find("HitParticle2(Clone)"));
		Assert.Equal("flipHit", AudioManager._instance._camAudio.lastOneShot.name);
		Assert.True(Time.timeScale < 0.5f);
		Game.Play("wait 4");
		// Four seconds on, the story pop-up shows and IntroTextShown is already saved as "true";
		// the later run below, with the same prefs, then shows no story.
		Assert.Contains("StoryPopUp", Game.Pages);
		Assert.Equal("true", PlayerPrefs.GetString("IntroTextShown"));
		Game.Play("click Buttons.OnStoryNextClicked\nwait 1");
		// StartsWith, not Equal: other pages may still be listed after MainMenuPage at this
		// moment.
		Assert.StartsWith("MainMenuPage", Game.Pages);

		// Back from a fight, the menu comes without the intro.
		Game.Fight();
		// Coming back from a fight, the main page is alone and the menu enemy stays inactive, so
		// the intro did not run again.
		Game.Play("click Buttons.OnMenuClick\nwait 1.5");
		Assert.Equal("MainMenuPage", Game.Pages);
		Assert.False(MenuManager._instance.enemy.gameObject.activeInHierarchy);

		// The next run plays the intro again, without the story.
		Game.Start(keepPrefs: true);
		// keepPrefs reuses the same file; 9 s covers the whole intro, and the main page then shows
		// with no story pop-up.
		Game.Play("wait 9");
		Assert.Equal("MainMenuPage", Game.Pages);
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Walks the settings, store and upgrades pages and checks which page each back action returns
	/// to, including the store's return target after the back key.
	/// </summary>
	[Fact]
	public void MenuPages()
	{
		// Game.Menu waits until the main page shows at nearly full time scale, so the title's fade
		// and fill have both reached 1.
		Game.Menu(Game.Player(coins: 100));
		MenuManager menu = MenuManager._instance;
		Assert.Equal(1, menu.menuPage.title.color.a);
		Assert.Equal(1, menu.menuPage.titleBG.fillAmount);
		// The credits text is fully shown 0.6 s after its click and has faded to 0 1.5 s after
		// that.
		Game.Play("click Buttons.OnSettingsClick\nwait 1\nclick Buttons.OnCreditsClick\nwait 0.6");
		Assert.Equal("SettingsPage", Game.Pages);
		Assert.Equal(1, menu.CreditText.color.a);
		Game.Play("wait 1.5");
		Assert.Equal(0, menu.CreditText.color.a);
		// The first click mutes, giving volume 0 with the sprite named SoundOn; the second click
		// brings the volume back to 1.
		Game.Play("click Buttons.OnSoundButtonClick");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("SoundOn", menu.soundTarget.sprite.name);
		Game.Play("click Buttons.OnSoundButtonClick");
		Assert.Equal(1, AudioListener.volume);
		Game.Play("click MenuManager.OnBackButton\nwait 1");
		Assert.Equal("MainMenuPage", Game.Pages);

		// A second click within 0.8 s is ignored.
		Game.Play("click Buttons.StoreClcik\nwait 0.5\nclick Buttons.StoreHomeClcik\nwait 1");
		Assert.Equal("StorePage", Game.Pages);
		Game.Play("click MenuManager.OnBackButton\nwait 1");
		Assert.Equal("MainMenuPage", Game.Pages);

		// The store opened from the upgrades goes back to them.
		Game.Upgrades();
		// Buy on upgrade slot 4, with the 100 coins from the prefs, lands on the store page; the
		// store's own back button then returns to the upgrades.
		Game.Play("click Buttons.OnUpgradeSlection 4\nclick MenuUnlockElementCheck.OnUpgradeBuyButton\nwait 1");
		Assert.Equal("StorePage", Game.Pages);
		Game.Play("click Buttons.OnBackOfStore\nwait 1");
		Assert.Equal("UpgradesPage", Game.Pages);
		Game.Play("click MenuManager.OnBackButton\nwait 1");
		Assert.Equal("MainMenuPage", Game.Pages);
		// Left with the back key, it no longer sends the next store from the main page to the upgrades.
		Game.Upgrades();
		// The same route, but the store is left with MenuManager.OnBackButton, which ends on the
		// main page; a store opened afterwards from there also returns to the main page.
		Game.Play("click Buttons.OnUpgradeSlection 4\nclick MenuUnlockElementCheck.OnUpgradeBuyButton\nwait 1\nclick MenuManager.OnBackButton\nwait 1");
		Assert.Equal("MainMenuPage", Game.Pages);
		Game.Play("click Buttons.StoreClcik\nwait 1\nclick Buttons.OnBackOfStore\nwait 1");
		Assert.Equal("MainMenuPage", Game.Pages);
		// The back key on the main page brings up the exit pop-up; closing it leaves only the main
		// page.
		Game.Play("click MenuManager.OnBackButton\nwait 1");
		Assert.Equal("ExitPopUp", Game.Pages);
		Game.Play("click Buttons.OnCloseExitPopUp\nwait 1");
		Assert.Equal("MainMenuPage", Game.Pages);
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Checks which themes and levels are open for a player with seven levels, the level page's
	/// info, stars and reward, and which level a fight starts on.
	/// </summary>
	[Fact]
	public void ThemesAndLevels()
	{
		// The first two characters of stars, 3 and 2, match the three stars asserted for level 1
		// and the two for level 2.
		Game.Menu(Game.Player(levels: 7, stars: "32000000000000000000"));
		MenuManager menu = MenuManager._instance;
		Game.Play("click Buttons.OnPlayClick\nwait 1");
		Assert.Equal("ThemeSelectionPage", Game.Pages);
		// With seven levels open, the second theme's lock is hidden while the third theme's
		// picture still shows.
		Assert.False(menu.theme2LockTex.gameObject.activeInHierarchy);
		Assert.True(menu.theme3Tex.gameObject.activeInHierarchy);
		// Clicking a closed theme's lock pops its text to full scale within 0.6 s; 2 s later it
		// has shrunk back to 0.
		Game.Play("click Buttons.PrevThemeClicked\nwait 1\nclick Buttons.OnThemeLockClick\nwait 0.6");
		Assert.Equal(Vector3.one, menu.theme3LockText.transform.localScale);
		Game.Play("wait 2");
		Assert.Equal(0, menu.theme3LockText.transform.localScale.x);
		// Theme index 2 is still closed, so its button leaves the theme page on show.
		Game.Play("click Buttons.OnThemesBtn 2\nwait 1");
		Assert.Equal("ThemeSelectionPage", Game.Pages);

		Game.Play("click Buttons.OnThemesBtn 0\nwait 1");
		Assert.Equal("LevelSelectionPage", Game.Pages);
		Assert.Equal("1", Game.Text("Level"));
		// Level 1's info texts, in the order menu._levelInfoTexts holds them.
		Assert.Equal(new[] { "2", "60", "8", "100" }, menu._levelInfoTexts.Select(t => t.text));
		Assert.Equal(new[] { true, true, true }, menu.stars.Select(s => s.enabled));
		Game.Play("click Buttons.OnLevelNextButton\nwait 1");
		Assert.Equal("2", Game.Text("Level"));
		// Level 2 shows two stars, as the second character of the stars string says, and a reward
		// of 125.
		Assert.Equal(new[] { true, true, false }, menu.stars.Select(s => s.enabled));
		Assert.Equal("125", Game.Text("Reward"));
		Game.Play("click Buttons.OnLevelPrevButton\nwait 1");
		Assert.Equal("1", Game.Text("Level"));
		// OnLevlsBtn takes a zero-based index: 4 is level 5, the theme's last, so the next-level
		// button is not interactable.
		Game.Play("click Buttons.OnLevlsBtn 4\nwait 1");
		Assert.Equal("5", Game.Text("Level"));
		Assert.False(menu.nextLevel.interactable);

		// Theme 2 holds levels 6-10; only 6 and 7 are open.
		Game.Play("click Buttons.LevelSelBack\nwait 1\nclick Buttons.OnThemesBtn 1\nwait 1");
		Assert.Equal("2", Game.Text("Level"));
		// Index 3 is level 9, which is closed, so the level shown stays at 2.
		Game.Play("click Buttons.OnLevlsBtn 3\nwait 1");
		Assert.Equal("2", Game.Text("Level"));
		// Index 0 is level 6; StaticVariables.selectedLevel counts from zero, so it holds 5, and
		// the scene loaded is Theme2.
		Game.Play("click Buttons.OnLevlsBtn 0\nwait 1\nclick Buttons.OnStartFightButtonClick\nwait 2");
		Assert.Equal("Theme2", Application.loadedLevelName);
		Assert.Equal(5, StaticVariables.selectedLevel);
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Checks the loading scene between the menu and a fight, and where it goes when no scene has
	/// been named.
	/// </summary>
	[Fact]
	public void LoadingScreen()
	{
		Game.Menu(Game.Player(levels: 2));
		// Only 0.3 s after the fight is started, the Loading scene is up.
		Game.Play("click Buttons.OnPlayClick\nwait 1\nclick Buttons.OnThemesBtn 0\nwait 1\nclick Buttons.OnStartFightButtonClick\nwait 0.3");
		Assert.Equal("Loading", Application.loadedLevelName);
		LevelProgress loading = Game.Find("LoadingPage").GetComponent<LevelProgress>();
		// The background sprite is one of the screen's own images, and exactly one of its
		// textDisplay objects is active.
		Assert.Contains(loading.loadingBG.sprite, loading._images);
		Assert.Single(loading.textDisplay, h => h.activeInHierarchy);
		// The pattern wants a percent of at least 1 with no leading zero, so a text still at 0%
		// fails.
		Assert.Matches(@"^Loading [1-9]\d*%$", loading.loadingText.text);
		Game.Play("wait 1");
		Assert.Equal("Theme1", Application.loadedLevelName);

		// With no scene named, the loading screen goes to the menu.
		Game.Start(keepPrefs: true);
		// A fresh start followed by a direct load of Loading, with nothing chosen to load after
		// it, ends in the Menu scene 2 s later.
		Application.LoadLevel("Loading");
		Game.Play("wait 2");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Checks buying and equipping upgrades, the coins they cost, and that a fight dresses the
	/// fighter in them.
	/// </summary>
	[Fact]
	public void Upgrades()
	{
		// unlockedGlouses 11110 owns the first four gloves and not the fifth; the 3000 coins pay
		// for both buys below.
		Game.Menu(Game.Player(levels: 2, coins: 3000, extra: "s\tunlockedGlouses\t11110\n"));
		MenuManager menu = MenuManager._instance;
		MenuUnlockElementCheck shop = menu._menuUnlock;
		Game.Upgrades();
		Assert.Equal("UpgradesPage", Game.Pages);

		// No section is picked first, and the buy changes unlockedTatoos, so the page opens on
		// tattoos; slot 1 costs 200, leaving 3000 − 200 = 2800.
		Game.Play("click Buttons.OnUpgradeSlection 1");
		Assert.Equal("200", menu.upgradeCost.text);
		// The buy also equips: index 1 is saved as the selected tattoo and shows as Tattoo2.
		Game.Play("click MenuUnlockElementCheck.OnUpgradeBuyButton");
		Assert.Equal(2800, Game.Coins);
		Assert.Equal("01000", PlayerPrefs.GetString("unlockedTatoos"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentSelectedTatoo"));
		Assert.Equal("Equipped", menu.equipText.text);
		Assert.Equal("Tattoo2", shop.tatooTarget.mainTexture.name);

		// An owned pair is equipped for nothing; the fifth pair is bought.
		Game.Play("click Buttons.OnGlouseSelection\nclick Buttons.OnUpgradeSlection 2");
		Assert.Equal("Equip", menu.equipText.text);
		Game.Play("click MenuUnlockElementCheck.SetEquipButton");
		Assert.Equal(2, PlayerPrefs.GetInt("currentSelectedGlouse"));
		Assert.Equal("Equipped", menu.equipText.text);
		// Glove slot 4 costs 2400: 2800 − 2400 = 400; index 4 of the string turns to 1, and the
		// gloves are equipped and shown as Gloves5.
		Game.Play("click Buttons.OnUpgradeSlection 4");
		Assert.Equal("2400", menu.upgradeCost.text);
		Game.Play("click MenuUnlockElementCheck.OnUpgradeBuyButton");
		Assert.Equal(400, Game.Coins);
		Assert.Equal("11111", PlayerPrefs.GetString("unlockedGlouses"));
		Assert.Equal(4, PlayerPrefs.GetInt("currentSelectedGlouse"));
		Assert.Equal("Gloves5", shop.glouseTarget.mainTexture.name);
		Assert.True(Game.Find("Spikes1").activeInHierarchy);

		// The fight dresses the fighter in them; owning all five gloves is an achievement.
		Game.Play("click Buttons.OnUpgradePageHome\nwait 1");
		Game.Fight();
		GameManager game = GameManager._instance;
		// The fight reads the glove and tattoo saved above into the fighter's materials and shows
		// the spikes.
		Assert.Equal("Gloves5", game.glouse.material.mainTexture.name);
		Assert.Equal("Tattoo2", game.tatoo.material.mainTexture.name);
		Assert.True(game.spikes1.activeInHierarchy);
		Game.Play("click Buttons.OnMenuClick\nwait 2");
		Assert.Contains("achievement_5", PlayGameServices.achievements);
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Checks the daily bonus across launches: a day after the last claim, again later that day,
	/// and in a culture with a different calendar.
	/// </summary>
	[Fact]
	public void DailyBonus()
	{
		// The extra line moves DailyBonusDate to yesterday; Game.Player supplies a days count of 1
		// with one claim made.
		Game.Start(prefs: Game.Player(extra: $"s\tDailyBonusDate\t{Game.Day(1)}\n"));
		Game.Play("wait 1.2");
		Assert.Equal("DailyBonusPopUp", Game.Pages);
		Assert.Equal(0, Time.timeScale);
		// After 1.2 s the pop-up shows, time is stopped, and the days count has gone from 1 to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("DailyBonusDaysCount"));
		// Day 3 is not the current day, so claiming it pays nothing and the pop-up stays.
		Game.Play("click DailyBonusUIHandler.Claim 3");
		Assert.Equal(0, Game.Coins);
		Assert.Equal("DailyBonusPopUp", Game.Pages);
		// Day 2 is clicked twice and coins end at 250, so the second click paid nothing more.
		Game.Play("click DailyBonusUIHandler.Claim 2\nclick DailyBonusUIHandler.Claim 2\nwait 8");
		Assert.Equal(250, Game.Coins);
		Assert.DoesNotContain("DailyBonusPopUp", Game.Pages);
		Assert.Equal("250", Game.Text("Coins"));

		// Later that day: nothing more to claim.
		Game.Start(keepPrefs: true);
		// A second run the same day shows no pop-up, so the claim click changes nothing and coins
		// stay at 250.
		Game.Play("wait 1.2\nclick DailyBonusUIHandler.Claim 2");
		Assert.DoesNotContain("DailyBonusPopUp", Game.Pages);
		Assert.Equal(250, Game.Coins);

		// The phone set to Thai, whose calendar counts other years, before the next launch: still the same day.
		CultureInfo phone = CultureInfo.CurrentCulture;
		// The culture is swapped only around Start and put back in finally, even if Start throws,
		// so the rest of this test and later tests run in the usual culture.
		CultureInfo.CurrentCulture = new CultureInfo("th-TH");
		try { Game.Start(keepPrefs: true); }
		finally { CultureInfo.CurrentCulture = phone; }
		// The saved date still reads as today: no pop-up, and the count stays at 2.
		Game.Play("wait 1.2");
		Assert.DoesNotContain("DailyBonusPopUp", Game.Pages);
		Assert.Equal(2, PlayerPrefs.GetInt("DailyBonusDaysCount"));
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Checks the welcome bonus on a first run and that a second run does not offer it again.
	/// </summary>
	[Fact]
	public void WelcomeBonus()
	{
		// With no prefs file, the welcome pop-up shows after 1 s with time stopped.
		Game.Start();
		Game.Play("wait 1");
		Assert.Equal("WelcomeBonusPopUp", Game.Pages);
		Assert.Equal(0, Time.timeScale);
		// Claiming pays 500 and returns timeScale to 1 within 0.1 s.
		Game.Play("click WelcomeBonus.Claim\nwait 0.1");
		Assert.Equal(500, Game.Coins);
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("WelcomeBonusPopUp", Game.Pages);

		// Same prefs file: no pop-up, and the coins stay at 500.
		Game.Start(keepPrefs: true);
		Game.Play("wait 1");
		Assert.DoesNotContain("WelcomeBonusPopUp", Game.Pages);
		Assert.Equal(500, Game.Coins);
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Plays level 1 by hand: two enemies, punches, kicks and crouching, enemies falling and going,
	/// and the camera's position at the end.
	/// </summary>
	[Fact]
	public void Fight()
	{
		Game.Menu(Game.Player());
		Game.Fight();
		Game.Play("wait 4");
		GameManager game = GameManager._instance;
		EnemyManager enemies = EnemyManager._instance;
		CharacterControl player = CharacterControl._instance;
		EnemyCharacter[] two = enemies._enemies.ToArray();
		// Level 1 brings two enemies, exactly one from the left, and the selected enemy is one of
		// them.
		Assert.Equal(2, two.Length);
		Assert.Single(two, e => e.fromLeft);
		Assert.Contains(enemies.selectedEnemy, two);

		// The picked enemy closes in; a tap to its side punches, a swipe to its side kicks.
		EnemyCharacter picked = enemies.selectedEnemy;
		(string tap, string swipe) = picked.fromLeft ? ("tap 300 400", "swipe 900 400 300 400") : ("tap 900 400", "swipe 300 400 900 400");
		// Taps repeat every 0.6 s until the first hit lands, at most ten times.
		for (int i = 0; i < 10 && game.currentHits == 0; i++) Game.Play(tap + "\nwait 0.6");
		Game.Play("wait 0.1");
		// One punch scores 8 and takes the enemy's health to 75.
		Assert.Equal(8, game.currentScore);
		Assert.Equal("+8", Game.Text("FloatingScore(Clone)"));
		Assert.Equal(75, picked.healthVal);
		Assert.True(picked.GetComponent<Animator>().GetBool("React"));
		// The kick raises the score by 18, to 26, and takes the health down 25 more, to 50.
		for (int i = 0; i < 10 && game.currentHits == 1; i++) Game.Play(swipe + "\nwait 0.6");
		Assert.Equal(26, game.currentScore);
		Assert.Equal(50, picked.healthVal);
		// A vertical swipe at mid-screen, y 500 to 200, makes the player crouch.
		Game.Play("swipe 640 500 640 200");
		Assert.True(player._self.GetBool("Crouch"));

		// Felled, the picked enemy fades out and is gone within three seconds.
		for (int i = 0; i < 20 && !picked.GetComponent<Animator>().GetBool("Dead"); i++) Game.Play(tap + "\nwait 0.6");
		Game.Play("wait 2.8");
		// A UnityEngine.Object tests false once destroyed, so this asserts that the enemy's object
		// is gone.
		Assert.False(picked);
		// Game.Win fells the other enemy; 4 s more let the level end and both objects go.
		Game.Win();
		Game.Play("wait 4");
		Assert.Equal(gameState.levelCompleted, game._state);
		Assert.All(two, e => Assert.True(e.GetComponent<Animator>().GetBool("Dead")));
		Assert.All(two, e => Assert.False(e));
		// Both kills are counted in normalEnemyDeadCount.
		Assert.Equal(2, PlayerPrefs.GetInt("normalEnemyDeadCount"));
		Assert.NotNull(Game.Find("SpecialHitEffect(Clone)"));
		Assert.True(player.playerhealthVal < 100);
		// The health bar's fill equals the player's health divided by 100.
		Assert.Equal(player.playerhealthVal / 100, game._uiManager.playerHealth.fillAmount);
		CameraEffect cam = CameraEffect._instance;
		// The expected camera spot: the offset (0, yOffset, −distance), turned by rotZVal about z
		// and added to the player's position; the camera must sit within 0.3 of it.
		Vector3 behind = player.transform.position + Quaternion.Euler(0, 0, cam.rotZVal) * new Vector3(0, cam.yOffset, -cam.distance);
		Assert.True(Vector3.Distance(behind, cam.transform.position) < 0.3f);
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Checks the rewards of a won level, the next-level flow through a fighting fact, and Next
	/// after a theme's last level.
	/// </summary>
	[Fact]
	public void LevelComplete()
	{
		Game.Menu(Game.Player(levels: 3, coins: 1000));
		Game.Fight();
		Game.Win();
		GameManager game = GameManager._instance;
		// The expected total is the 1000 saved coins, plus the fight's score, plus 150 on top.
		int coins = 1000 + game.currentScore + 150;
		Assert.Equal("LevelCompletePage", Game.Pages);
		Assert.Equal(coins, Game.Coins);
		Assert.Equal(coins.ToString(), Game.Text("TotalScore"));
		Assert.Equal(coins, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(coins, PlayGameServices.scores["leaderboard_best_score"]);
		// Winning level 3 opens level 4, and the third character of unlockedStars becomes 3, with
		// all three completion stars showing.
		Assert.Equal(4, PlayerPrefs.GetInt("unlockedLevls"));
		Assert.Equal("00300000000000000000", PlayerPrefs.GetString("unlockedStars"));
		Assert.All(game._uiManager.levelCompleteStars, s => Assert.True(s.enabled));
		// The rating prompt was shown once for this win.
		Assert.Equal(1, NativePopUp.myScript.rateShown);

		// After four minutes of play, Next shows a fighting fact on the way to the menu's next level.
		Game.Play("wait 240\nclick CheckForNext.CheckForWhatNext\nwait 0.5");
		Assert.Contains("FightingFactPage", Game.Pages);
		Game.Play("wait 5");
		Assert.NotNull(Game.Find("CloseFact"));
		// Next from the fact page loads the Menu scene on the level page, at level 4.
		Game.Play("click Buttons.LevelCompleteNext\nwait 2");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("LevelSelectionPage", Game.Pages);
		Assert.Equal("4", Game.Text("Level"));

		// Next after a theme's last level opens the themes; a theme picked there shows a level of its own.
		Game.Menu(Game.Player(levels: 5, extra: "i\tcurrentSelectedGlouse\t4\ni\tcurrentSelectedPower\t4\n"));
		Game.Fight();
		Game.Win();
		Game.Play("click Buttons.LevelCompleteNext\nwait 2\nclick Buttons.OnThemesBtn 0\nwait 1");
		Assert.Equal("LevelSelectionPage", Game.Pages);
		Assert.Equal("1", Game.Text("Level"));
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Checks losing a fight: a continue after a video restores full health, and closing the second
	/// offer fails the level.
	/// </summary>
	[Fact]
	public void LevelFail()
	{
		Game.Menu(Game.Player(levels: 2));
		Game.Fight();
		CharacterControl player = CharacterControl._instance;
		// With no input the player is beaten; the loop waits up to 60 s for the continue pop-up.
		for (int i = 0; i < 60 && Game.Pages == "PlayArea"; i++) Game.Play("wait 1");
		Assert.Equal("ContinueWithVideoPopUp", Game.Pages);
		Assert.InRange(player.playerhealthVal, 5.1f, 15);  // the first strike (10) to 15 or below
		// Continuing brings back the play area with health 100 and a full bar; 3 s later the
		// player has been hurt again.
		Game.Play("click Buttons.videocontinue\nwait 0.1");
		Assert.Equal("PlayArea", Game.Pages);
		Assert.Equal(100, player.playerhealthVal);
		Assert.Equal(1, GameManager._instance._uiManager.playerHealth.fillAmount);
		Game.Play("wait 3");
		Assert.True(player.playerhealthVal < 100);

		for (int i = 0; i < 60 && Game.Pages == "PlayArea"; i++) Game.Play("wait 1");
		Assert.Equal("ContinueWithVideoPopUp", Game.Pages);
		// Closing the second offer fails the level: the failed page, the levelFailed state, a dead
		// player and the Dead animator flag.
		Game.Play("click Buttons.Videoclose\nwait 1");
		Assert.Equal("LevelFailedPage", Game.Pages);
		Assert.Equal(gameState.levelFailed, GameManager._instance._state);
		Assert.Equal(playercharacterState.dead, player._state);
		Assert.True(player._self.GetBool("Dead"));
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Checks the skip-level offer after repeated exits from the same level, and what skipping
	/// costs and opens.
	/// </summary>
	[Fact]
	public void SkipLevel()
	{
		Game.Menu(Game.Player(levels: 2, coins: 600));
		Game.Fight();
		// The first exit; each FailAgain below goes back to the menu, into the same level, and out
		// again.
		Game.Play("wait 1\nclick Buttons.OnExitYes\nwait 1");
		Game.FailAgain();
		// After the second exit no skip offer is on show; after the third, 3.5 s later, it is.
		Assert.DoesNotContain("SkipLevelPopUp", Game.Pages);
		Game.FailAgain();
		Game.Play("wait 3.5");
		Assert.Contains("SkipLevelPopUp", Game.Pages);
		Game.Play("click SkipLevel.SkipLevel_No");
		Assert.DoesNotContain("SkipLevelPopUp", Game.Pages);

		// Three more exits make six; the unlock-all offer has then been shown once, and the skip
		// offer is taken.
		for (int i = 0; i < 3; i++) Game.FailAgain();
		Game.Play("wait 3.5");
		Assert.Equal(1, NativePopUp.myScript.unlockAllOffered);
		Game.Play("click SkipLevel.SkipLevel_Yes\nwait 2");
		// Skipping leaves 100 of the 600 coins, opens level 3, and shows it on the level page.
		Assert.Equal(100, Game.Coins);
		Assert.Equal(3, PlayerPrefs.GetInt("unlockedLevls"));
		Assert.Equal("LevelSelectionPage", Game.Pages);
		Assert.Equal("3", Game.Text("Level"));
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Plays the tutorial of a first fight step by step, then wins the fight.
	/// </summary>
	[Fact]
	public void TutorialInFirstFight()
	{
		// tutoComplete false makes the fight start the tutorial, which is on show 3.5 s in.
		Game.Menu(Game.Player(extra: "s\ttutoComplete\tfalse\n"));
		Game.Fight();
		Game.Play("wait 3.5");
		Assert.Contains("Tutorial", Game.Pages);
		// Each step's prompt must show before its move is played, in the order of Tutorial.Steps.
		foreach ((string asked, string move) in Tutorial.Steps)
		{
			Assert.Equal(asked, Tutorial.Asked());
			Assert.True(Tutorial.Take(move));
		}
		Assert.Equal("Training Completed", Tutorial.Asked());
		Assert.Equal("true", PlayerPrefs.GetString("tutoComplete"));
		Game.Win();
		Assert.Contains("LevelCompletePage", Game.Pages);
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Checks pausing, the in-fight sound button, and exiting a fight and then the game.
	/// </summary>
	[Fact]
	public void PauseExitSound()
	{
		Game.Menu(Game.Player(levels: 2));
		Game.Fight();
		Game.Play("wait 4\nclick Buttons.OnPauseClick\nwait 0.1");
		Transform enemy = EnemyManager._instance._enemies[0].transform;
		(float time, Vector3 at) = (Time.time, enemy.position);
		Game.Play("wait 2");
		Assert.Equal("PausePopUp", Game.Pages);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal((time, at), (Time.time, enemy.position));
		Game.Play("click Buttons.OnUnPause\nwait 1");
		Assert.Equal("PlayArea", Game.Pages);
		// After unpausing, time runs again: more than 0.9 s passes in a 1 s wait.
		Assert.True(Time.time > time + 0.9f);

		Game.Play("click Buttons.OnSoundButtonClick");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("SoundOn", GameManager._instance._uiManager.soundTarget.sprite.name);
		Game.Play("click Buttons.OnSoundButtonClick");
		Assert.Equal(1, AudioListener.volume);

		// OnExitYes in a fight leads to the failed page; the same handler there sets
		// Engine.QuitRequested.
		Game.Play("click Buttons.OnExitYes\nwait 1");
		Assert.Equal("LevelFailedPage", Game.Pages);
		Assert.False(Engine.QuitRequested);
		Game.Play("click Buttons.OnExitYes");
		Assert.True(Engine.QuitRequested);
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Checks the rewarded videos: coins for one video, and a tattoo unlocked after five.
	/// </summary>
	[Fact]
	public void RewardedVideos()
	{
		Game.Menu(Game.Player(levels: 2));
		// One video pays 100 coins.
		Game.Play("click Buttons.viewandearn");
		Assert.Equal(100, Game.Coins);
		Game.Upgrades();
		Game.Play("click Buttons.OnUpgradeSlection 2");
		// Each video lowers the count shown, from 4 down to 0, and the watch button stays until
		// the last one.
		for (int left = 4; left >= 0; left--)
		{
			Assert.NotNull(Game.Find("WatchToUnlock"));
			Game.Play("click Buttons.viewandunlock");
			Assert.Equal(left.ToString(), MenuManager._instance.videocount.text);
		}
		// After the fifth video, tattoo index 2 is owned and equipped, the watch button is gone,
		// the equip button shows, and the coins are unchanged.
		Assert.Equal("00100", PlayerPrefs.GetString("unlockedTatoos"));
		Assert.Equal(2, PlayerPrefs.GetInt("currentSelectedTatoo"));
		Assert.Null(Game.Find("WatchToUnlock"));
		Assert.NotNull(Game.Find("EquipButton"));
		Assert.Equal(100, Game.Coins);
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Checks connecting and disconnecting, the jacket unlocked by connecting, and the coins paid
	/// for shares.
	/// </summary>
	[Fact]
	public void Facebook()
	{
		// Tattoo 1 is owned, yet the selected tattoo stays 5 from Game.Player.
		Game.Menu(Game.Player(levels: 2, extra: "s\tunlockedTatoos\t01000\n"));
		Assert.Equal("Connect", Game.Text("FacebookButton"));
		// Connecting unlocks the second jacket, which the menu fighter then wears.
		Game.Play("click FBLoginButton.OnMouseDown\nwait 1");
		Assert.Equal("Disconnect", Game.Text("FacebookButton"));
		Assert.Equal("11000", PlayerPrefs.GetString("unlockedJackets"));
		Assert.Equal(5, PlayerPrefs.GetInt("currentSelectedTatoo"));  // the upgrades page's item is left as it was
		Assert.Equal("Jacket2", MenuUnlockElementCheck.myScript.jacketTarget.mainTexture.name);
		Assert.True(MenuUnlockElementCheck.myScript.jacket.activeInHierarchy);
		Game.Play("wait 1");
		Assert.Contains("FreeCoinsSharePopUp", Game.Pages);
		// Each click toggles the connection: disconnect, then connect again.
		Game.Play("click FBLoginButton.OnMouseDown\nwait 1");
		Assert.Equal("Connect", Game.Text("FacebookButton"));
		Game.Play("click FBLoginButton.OnMouseDown\nwait 1");
		Assert.Equal("Disconnect", Game.Text("FacebookButton"));

		// The fighter wears the second jacket; level 2 won asks for a share; a fighting fact shared pays its reward.
		Game.Fight();
		Assert.True(GameManager._instance.jacket.activeInHierarchy);
		Assert.Equal("Jacket2", GameManager._instance.dress.material.mainTexture.name);
		Game.Win();
		// Winning level 2 shares FBMainMenu.Instance.ShareTitle, read back through FB.LastShare.
		Assert.Equal(FBMainMenu.Instance.ShareTitle, FB.LastShare);
		Game.Play("click CheckForNext.CheckForWhatNext\nwait 0.5");
		// Coins and reward are read before the share, so the payment is checked as a difference.
		int coins = Game.Coins, reward = FightingFacts.myScript.ShareReward;
		// The spaces must match the label exactly.
		Assert.Equal($"Share and Get        {reward}!", Game.Text("ShareReward"));
		Game.Play("click FBLoginButton.extClick FactShare\nwait 1");
		Assert.Equal(Game.Text("Fact"), FB.LastShare);
		Assert.Contains("FactRewardPopUp", Game.Pages);
		Game.Play("click FightingFacts.ReleaseHere");
		Assert.Equal(coins + reward, Game.Coins);

		// Back in the menu, the share offered on connecting pays its coins.
		Game.Play("wait 5\nclick Buttons.LevelCompleteNext\nwait 2\nclick FBLoginButton.extClick shareOnly\nwait 1");
		// The share offered on connecting pays 200 more; the second jacket, index 1, stays
		// selected.
		Assert.Equal(coins + reward + 200, Game.Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("currentSelectedJacket"));
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Checks a multiplayer fight: a tap and a swipe reach the opponent's animator, and both health
	/// bars drop.
	/// </summary>
	[Fact]
	public void Multiplayer()
	{
		Game.Menu(Game.Player(extra: "s\ttutoComplete\tfalse\n"));  // the tutorial not done yet: no tutorial here
		Game.Play("click Buttons.OnMultiPLayerClick\nwait 1");
		Assert.Equal("MultiPlayer", Application.loadedLevelName);
		// The story pop-up may or may not show, so it is closed only when it does.
		if (Game.Pages.Contains("StoryPopUp")) Game.Play("click Buttons.OnStoryNextClicked");
		UIManagerMultiPlayer health = UIManagerMultiPlayer._instance;
		Animator peer = Game.Find("Opponent").GetComponent<Animator>();
		Game.Play("wait 3\ntap 900 400\nwait 0.3");
		// A right tap picks HandSpecialMiddle; the opponent's Hit flag is still false after 0.3 s
		// and set a second later, with the same kick number.
		Assert.Equal((int)kicks.HandSpecialMiddle, CharacterControl._instance._self.GetInteger("SelectedkickNumber"));
		Assert.False(peer.GetBool("Hit"));
		Game.Play("wait 1");
		Assert.True(peer.GetBool("Hit"));
		Assert.Equal((int)kicks.HandSpecialMiddle, peer.GetInteger("SelectedkickNumber"));
		// The opponent faces 270 degrees about y, to one decimal place.
		Assert.Equal(270, peer.transform.eulerAngles.y, 1);
		Game.Play("swipe 300 400 900 400\nwait 1.2");
		// After the swipe, the opponent shows LegMiddle3, and both health sliders are below full.
		Assert.Equal((int)kicks.LegMiddle3, peer.GetInteger("SelectedkickNumber"));
		Assert.True(health.p1.value < 1);
		Assert.True(health.p2.value < 1);
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>
	/// Checks UI motion and small scripts: the daily pop-up's slide, fade, scale and fill, the menu
	/// and store buttons, the strength knob, and props and timer in a fight.
	/// </summary>
	[Fact]
	public void UiMotionAndSmallScripts()
	{
		// DailyBonusClaimed 0 brings the daily pop-up back on the saved date, so its motion can be
		// watched.
		Game.Start(prefs: Game.Player(levels: 3, extra: "i\tDailyBonusClaimed\t0\n"));
		Game.Play("wait 1.1");
		MoveUiBaseCanvas[] motion = Game.Find("DailyBonusPopUp").transform.GetComponentsInChildren<MoveUiBaseCanvas>();
		Image Look(string name) => Game.Find("Daily" + name).GetComponent<Image>();
		// Shown packs x offset, alpha, scale and fill into one string: "-400 0 0 0" at the start
		// and "0 1 1 1" once shown.
		string Shown() => $"{Look("left").transform.localPosition.x} {Look("alphaFade").color.a} {Look("scale").transform.localScale.x} {Look("clockRadius").fillAmount}";
		Assert.Equal("-400 0 0 0", Shown());
		Game.Play("click DailyBonusUIHandler.Claim 2\nwait 0.7");  // not today's: the game runs on, the pop-up stays
		Assert.Equal("0 1 1 1", Shown());
		foreach (MoveUiBaseCanvas m in motion)
		{
			// A 0.2 s way back lets the 0.3 s wait below see every part back at its start.
			m.revTime = 0.2f;  // the way back quicker than the way in
			m.Reverse();
		}
		Game.Play("wait 0.3");
		Assert.Equal("-400 0 0 0", Shown());

		// Pages come in and go out; store buttons slide in from the left; the strength bar follows its value.
		Game.Play("wait 10");
		MenuManager menu = MenuManager._instance;
		Assert.All(menu.menuPage.buttons, b => Assert.Equal(1, b.transform.localScale.x));
		Game.Play("click Buttons.StoreClcik\nwait 0.05");
		// The store button's x is taken 0.05 s into the page and again 1 s later; the test's last
		// lines compare them.
		float from = Game.Find("Coins1000").transform.localPosition.x;
		Game.Play("wait 1");
		Assert.Contains("StorePage", Game.Pages);
		float to = Game.Find("Coins1000").transform.localPosition.x;
		Game.Play("click Buttons.StoreHomeClcik\nwait 1");
		Game.Upgrades();
		// SetValueTo 0.5 puts the strength knob at local x 0.5.
		Game.Play("click SetValue.SetValueTo 0.5");
		Assert.Equal(0.5f, Game.Find("StrengthKnob").transform.localPosition.x);

		// In the fight: the fan turns, the crate's boards fly, the play time goes on, the floating score rises and goes.
		Game.Play("click Buttons.OnUpgradePageHome\nwait 1");
		TimerScript timer = TimerScript.myScript;
		Game.Fight();
		Transform fan = Game.Find("Helicopter").transform, board = Game.Find("Board").transform;
		Quaternion turned = fan.rotation;
		Game.Play("wait 0.1");
		Assert.NotEqual(turned, fan.rotation);
		// The board's parent has no parent of its own, and the board is moving.
		Assert.Null(board.parent.parent);
		Assert.NotEqual(Vector3.zero, board.GetComponent<Rigidbody>().velocity);
		Assert.Same(timer, TimerScript.myScript);
		// The timer is the same instance after the scene load and counts Time.time to three
		// decimals.
		Assert.Equal(Time.time, timer.TimerTimeInSec, 3);
		Game.Play("wait 4");
		string tap = EnemyManager._instance.selectedEnemy.fromLeft ? "tap 300 400" : "tap 900 400";
		// Taps every 0.2 s until a floating score shows; it then rises more than 0.5 in 0.7 s and
		// is destroyed by 1 s.
		for (int i = 0; i < 20 && Game.Find("FloatingScore(Clone)") == null; i++) Game.Play(tap + "\nwait 0.2");
		Transform score = Game.Find("FloatingScore(Clone)").transform;
		float y = score.position.y;
		Game.Play("wait 0.7");
		Assert.True(score.position.y > y + 0.5f);
		Game.Play("wait 0.3");
		Assert.False(score.gameObject);
		Assert.True(to > from, $"the store button stayed at {from}, {to}");
		Assert.Equal(0, Engine.Errors);
	}
}

// The tutorial's steps: what it asks, the move that does it.
public static class Tutorial
{
	/// <summary>
	/// Seven steps, in the order the tutorial asks them; each prompt must match Asked's text
	/// exactly.
	/// </summary>
	public static readonly (string asked, string move)[] Steps =
	{
		("Tap On Screen Right To Hit", "tap 900 400"), ("Swipe Left", "swipe 900 400 500 400"),
		("Swipe LeftUp", "swipe 900 300 700 500"), ("Swipe Right", "swipe 300 400 700 400"),
		("Swipe RightUp", "swipe 300 300 500 500"), ("Swipe Up", "swipe 640 200 640 500"),
		("Tap On Screen Left To Hit", "tap 200 400"),
	};

	// What the tutorial asks for once it asks again.
	public static string Asked()
	{
		// Polls in half-second waits, at most ten of them, until the text is not empty, giving up
		// after 5 s of game time.
		for (int i = 0; i < 10 && Game.Text("TutorialText") == ""; i++) Game.Play("wait 0.5");
		return Game.Text("TutorialText");
	}

	// Plays the move until the tutorial takes it (a stroke may come while the last one still swings).
	public static bool Take(string move)
	{
		// The text before the move; any change after it counts as the step taken.
		string asked = Game.Text("TutorialText");
		// Up to eight tries of 1.1 s each; the text never changing gives false, which fails the
		// test's Assert.True.
		for (int i = 0; i < 8; i++)
		{
			Game.Play(move + "\nwait 0.1");
			if (Game.Text("TutorialText") != asked) return true;
			Game.Play("wait 1");
		}
		return false;
	}
}
