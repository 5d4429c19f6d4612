// The rules the jobs rest on, each with its related cases.
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class Rules
{
	static void DayOfBonus(int daysAgo, int count, int claimed)
	{
		Game.Start(prefs: Game.Player(extra: $"s\tDailyBonusDate\t{Game.Day(daysAgo)}\ni\tDailyBonusDaysCount\t{count}\ni\tDailyBonusClaimed\t{claimed}\n"));
		Game.Play("wait 1.2");
	}

	[Fact]
	public void DailyBonusDayCount()
	{
		DayOfBonus(daysAgo: 1, count: 2, claimed: 1);
		Assert.Equal(3, PlayerPrefs.GetInt("DailyBonusDaysCount"));
		Assert.Equal("DailyBonusPopUp", Game.Pages);
		Game.Play("click DailyBonusUIHandler.Claim 3");
		Assert.Equal(250, Game.Coins);

		DayOfBonus(daysAgo: 0, count: 3, claimed: 1);
		Assert.Equal(3, PlayerPrefs.GetInt("DailyBonusDaysCount"));
		Assert.Equal("", Game.Pages);

		DayOfBonus(daysAgo: 0, count: 3, claimed: 0);
		Assert.Equal(3, PlayerPrefs.GetInt("DailyBonusDaysCount"));
		Assert.Equal("DailyBonusPopUp", Game.Pages);

		DayOfBonus(daysAgo: 3, count: 4, claimed: 1);
		Assert.Equal(1, PlayerPrefs.GetInt("DailyBonusDaysCount"));
		Assert.Equal("DailyBonusPopUp", Game.Pages);
		Game.Play("click DailyBonusUIHandler.Claim 4\nclick DailyBonusUIHandler.Claim 1");
		Assert.Equal(100, Game.Coins);

		// The sixth day in a row shows its own button, and its 1000 stay the bonus of every day after it.
		foreach (int count in new[] { 5, 6 })
		{
			DayOfBonus(daysAgo: 1, count: count, claimed: 1);
			Assert.NotNull(Game.Find("ClaimDay6"));
			Game.Play("click DailyBonusUIHandler.Claim 6");
			Assert.Equal(1000, Game.Coins);
		}
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void StarsAgainstTargetHits()
	{
		// A strong fighter (damage 49) fells level 2's one enemy in 3 of its 4 target hits: two stars, and the saved three stay.
		Game.Menu(Game.Player(levels: 2, stars: "03000000000000000000", extra: "i\tcurrentSelectedGlouse\t4\ni\tcurrentSelectedPower\t4\n"));
		Game.Fight();
		GameManager game = GameManager._instance;
		bool[] Stars() => game._uiManager.stars.Select(s => s.enabled).ToArray();
		Assert.Equal(new[] { false, false, false }, Stars());
		for (int i = 0; i < 20 && game.currentHits < 1; i++) Game.Play("tap 900 400\nwait 0.6");
		Assert.Equal(new[] { true, false, false }, Stars());
		for (int i = 0; i < 20 && game.currentHits < 2; i++) Game.Play("tap 900 400\nwait 0.6");
		Assert.Equal(new[] { true, false, false }, Stars());
		Game.Win();
		Assert.Equal(3, game.currentHits);
		Assert.Equal(new[] { true, true, false }, game._uiManager.levelCompleteStars.Select(s => s.enabled));
		Assert.Equal("03000000000000000000", PlayerPrefs.GetString("unlockedStars"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void BuyingWithTooFewCoins()
	{
		Game.Menu(Game.Player(levels: 2, coins: 100));
		Game.Upgrades();
		foreach ((string kind, string owned) in new[] { ("OnGlouseSelection", "unlockedGlouses"), ("OnJacketSelction", "unlockedJackets"),
			("OnStrengthSelection", "unlockedStrength"), ("OnTatooSelection", "unlockedTatoos") })
		{
			string before = PlayerPrefs.GetString(owned);
			Game.Play($"click Buttons.{kind}\nwait 1\nclick Buttons.OnUpgradeSlection 3\nclick MenuUnlockElementCheck.OnUpgradeBuyButton\nwait 1");
			Assert.Equal("StorePage", Game.Pages);
			Assert.Equal(100, Game.Coins);
			Assert.Equal(before, PlayerPrefs.GetString(owned));
			Game.Play("click Buttons.OnBackOfStore\nwait 1");
			Assert.Equal("UpgradesPage", Game.Pages);
		}
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void CapAtTwentyOpenLevels()
	{
		Game.Menu(Game.Player(levels: 20, extra: "i\tcurrentSelectedGlouse\t4\ni\tcurrentSelectedPower\t4\ni\tcurrentSelectedJacket\t4\n"));
		Game.Fight(theme: 3);
		Assert.Equal("Theme4", Application.loadedLevelName);
		Game.Win();
		Assert.Contains("LevelCompletePage", Game.Pages);
		Assert.Equal(20, PlayerPrefs.GetInt("unlockedLevls"));
		Assert.NotEqual('0', PlayerPrefs.GetString("unlockedStars")[19]);
		Assert.Contains("GameOverPopUp", Game.Pages);
		Assert.Contains("achievement_4", PlayGameServices.achievements);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void LockedThemes()
	{
		// Themes 2, 3 and 4 open with levels 6, 11 and 16.
		foreach (int levels in new[] { 5, 6, 10, 11, 15, 16 })
		{
			int open = 1 + (levels > 5 ? 1 : 0) + (levels > 10 ? 1 : 0) + (levels > 15 ? 1 : 0);
			Game.Menu(Game.Player(levels));
			Game.Play("click Buttons.OnPlayClick\nwait 1");
			if (open < 4)
			{
				Game.Play($"click Buttons.OnThemesBtn {open}\nwait 1");
				Assert.Equal("ThemeSelectionPage", Game.Pages);
			}
			Game.Play($"click Buttons.OnThemesBtn {open - 1}\nwait 1");
			Assert.Equal("LevelSelectionPage", Game.Pages);
		}
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void TutorialRefusesWrongMoves()
	{
		Game.Menu(Game.Player(extra: "s\ttutoComplete\tfalse\n"));
		Game.Fight();
		Game.Play("wait 3.5");
		GameManager game = GameManager._instance;
		string[] moves = Tutorial.Steps.Select(s => s.move).ToArray();
		foreach ((string asked, string move) in Tutorial.Steps)
		{
			Assert.Equal(asked, Tutorial.Asked());
			int hits = game.currentHits;
			// Every other move (a swipe up and aside is also the plain swipe aside), and a swipe down.
			foreach (string wrong in moves.Where(m => m != move && !(asked == "Swipe Left" && m == moves[2]) && !(asked == "Swipe Right" && m == moves[4]))
				.Append("swipe 640 500 640 200"))
			{
				Game.Play(wrong + "\nwait 0.2");
				Assert.True(asked == Game.Text("TutorialText") && hits == game.currentHits, $"'{asked}' took {wrong}");
			}
			Assert.True(Tutorial.Take(move));
		}
		Assert.Equal("Training Completed", Tutorial.Asked());
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void SkipLevelWithTooFewCoins()
	{
		Game.Menu(Game.Player(levels: 2, coins: 100));
		Game.Fight();
		Game.Play("wait 1\nclick Buttons.OnExitYes\nwait 1");
		Game.FailAgain();
		Game.FailAgain();
		Game.Play("wait 3.5");
		Assert.Contains("SkipLevelPopUp", Game.Pages);
		Game.Play("click SkipLevel.SkipLevel_Yes\nwait 2");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("StorePage", Game.Pages);
		Assert.Equal(100, Game.Coins);
		Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevls"));
		Assert.Equal(0, Engine.Errors);
	}
}
