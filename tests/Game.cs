// Test helper: a fresh start of the game in this process, as a new run of the app would be,
// with its own PlayerPrefs file; then input through the example's script commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	static List<(FieldInfo field, object value, bool empty)> initial;

	// Statics start over as in a new process: the game's, and the outside stand-ins' (not the engine's).
	// Their first values are read once (which runs each type's initializer), then put back each time.
	static void ResetStatics()
	{
		// Taken once; later calls reuse the first snapshot. Generic definitions, whose statics
		// can't be read, are left out, and so are constants and readonly fields.
		initial = initial ?? typeof(MenuManager).Assembly.GetTypes()
			.Concat(typeof(AdsManager).Assembly.GetTypes().Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")))
			.Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly)
			.Select(f => (f, f.GetValue(null), f.GetValue(null) is IEnumerable e && !e.GetEnumerator().MoveNext())).ToList();
		foreach ((FieldInfo field, object value, bool empty) in initial)
		{
			// The same instance is put back, so a collection that was empty at first is emptied
			// again. A string is skipped, as it has no Clear.
			if (empty && !(value is string)) value.GetType().GetMethod("Clear").Invoke(value, null);
			field.SetValue(null, value);
		}
	}

	public static string Prefs;

	// A new run; the prefs of an earlier run are kept when `keepPrefs`.
	public static void Start(bool keepPrefs = false, string prefs = null)
	{
		Engine.Reset();
		Engine.Errors = 0;
		// Statics go back before any scene starts, so its scripts see their first values.
		ResetStatics();
		if (!keepPrefs)
		{
			// Each fresh run gets a new temp file. With no prefs text none is written, as on a
			// first launch.
			if (Prefs != null) File.Delete(Prefs);
			Prefs = Path.Combine(Path.GetTempPath(), "flipout-" + Guid.NewGuid() + ".txt");
			if (prefs != null) File.WriteAllText(Prefs, prefs);
		}
		// Set on a kept run too, so it reads the earlier file.
		PlayerPrefs.Path = Prefs;
		Scenes.Start();
	}

	public static void Play(string script)
	{
		foreach (string line in script.Split('\n')) Script.Play(line);
	}

	// The prefs file of a player who has been here before: welcome bonus and today's daily bonus claimed,
	// story text seen, tutorial done; `extra` lines (`i\tkey\tint`, `s\tkey\ttext`) come last and win.
	public static string Player(int levels = 1, int coins = 0, string stars = "00000000000000000000", string extra = "") =>
		$"s\tunlockedStars\t{stars}\ni\tunlockedLevls\t{levels}\ni\ttotalScore\t{coins}\n" +
		"s\tunlockedJackets\t10000\ns\tunlockedGlouses\t00000\ns\tunlockedStrength\t00000\ns\tunlockedTatoos\t00000\n" +
		"i\tcurrentSelectedJacket\t0\ni\tcurrentSelectedGlouse\t0\ni\tcurrentSelectedPower\t0\ni\tcurrentSelectedTatoo\t5\n" +
		"s\ttutoComplete\ttrue\ns\tIntroTextShown\ttrue\ns\tClaimWelcomeBonus\ttrue\n" +
		$"s\tDailyBonusDate\t{Day()}\ni\tDailyBonusDaysCount\t1\ni\tDailyBonusClaimed\t1\n" + extra;

	// The date of that many days ago, as the game saves it.
	public static string Day(int daysAgo = 0) => DateTime.Today.AddDays(-daysAgo).ToString(CultureInfo.InvariantCulture);

	// A run of that player, through the intro (and its slow motion) to the main menu.
	public static void Menu(string prefs)
	{
		Start(prefs: prefs);
		// At most 40 half-second waits, 20 s in all. The time scale check waits out the intro's
		// slow motion.
		for (int i = 0; i < 40 && !(Pages == "MainMenuPage" && Time.timeScale > 0.98f); i++) Play("wait 0.5");
	}

	// From the main menu into the fight on the level that Play and the theme pick; the story of a theme's first level read.
	public static void Fight(int theme = 0)
	{
		Play($"click Buttons.OnPlayClick\nwait 1\nclick Buttons.OnThemesBtn {theme}\nwait 1\nclick Buttons.OnStartFightButtonClick\nwait 2");
		if (Pages.Contains("StoryPopUp")) Play("click Buttons.OnStoryNextClicked");
	}

	// From the main menu through the first theme's levels to the upgrades page.
	public static void Upgrades() =>
		Play("click Buttons.OnPlayClick\nwait 1\nclick Buttons.OnThemesBtn 0\nwait 1\nclick Buttons.OnUpgradePage\nwait 1");

	// Punches right and left until the fight is over, then waits for its page.
	public static void Win()
	{
		// At most 300 rounds of 0.6 s, three minutes, alternating right and left taps.
		for (int i = 0; i < 300 && GameManager._instance._state == gameState.playing; i++)
			Play(i % 2 == 0 ? "tap 900 400\nwait 0.6" : "tap 300 400\nwait 0.6");
		Play("wait 3");
	}

	// Back to the menu from a fight, into the same level again, and out of it through the exit pop-up's Yes.
	public static void FailAgain()
	{
		Play("click Buttons.OnMenuClick\nwait 2");
		Fight();
		Play("wait 1\nclick Buttons.OnExitYes\nwait 1");
	}

	// The pages and pop-ups on show, in scene order.
	public static string Pages => string.Join(", ", Scenes.Pages.Where(p => p && p.activeInHierarchy).Select(p => p.name));

	// The text of the visible Text or TextMesh of that name.
	public static string Text(string name)
	{
		GameObject go = Find(name);
		// A Text wins over a TextMesh. A name that isn't found throws here.
		return go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>().text;
	}

	public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

	public static int Coins => PlayerPrefs.GetInt("totalScore");
}
