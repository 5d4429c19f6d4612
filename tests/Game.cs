// Test helper: a fresh start of the game in this process, as a new run of the app would be,
// with its own PlayerPrefs file; then input through the example's script commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	static List<(FieldInfo field, object value, bool empty)> initial;

	// Statics start over as in a new process: the game's, and the outside stand-ins' (not the engine's).
	// Their first values are read once (which runs each type's initializer), then put back each time.
	static void ResetStatics()
	{
		initial = initial ?? typeof(MenuManager).Assembly.GetTypes()
			.Concat(typeof(AdsManager).Assembly.GetTypes().Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")))
			.Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly)
			.Select(f => (f, f.GetValue(null), f.GetValue(null) is IEnumerable e && !e.GetEnumerator().MoveNext())).ToList();
		foreach ((FieldInfo field, object value, bool empty) in initial)
		{
			if (empty && !(value is string)) value.GetType().GetMethod("Clear").Invoke(value, null);
			field.SetValue(null, value);
		}
	}

	public static string Prefs;

	// A new run; the prefs of an earlier run are kept when `keepPrefs`.
	public static void Start(bool keepPrefs = false, string prefs = null)
	{
		Engine.Reset();
		ResetStatics();
		if (!keepPrefs)
		{
			Prefs = Path.Combine(Path.GetTempPath(), "flipout-" + Guid.NewGuid() + ".txt");
			if (prefs != null) File.WriteAllText(Prefs, prefs);
		}
		PlayerPrefs.Path = Prefs;
		Scenes.Start();
	}

	public static void Play(string script)
	{
		foreach (string line in script.Split('\n')) Script.Play(line);
	}
}
