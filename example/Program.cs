// The start: plays a script of player input (one command a line, `#` starts a comment) through the
// engine stand-in's frame loop. Commands: wait S, tap X Y, swipe X1 Y1 X2 Y2, click Component.Method [ARG], show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Script
{
	public static void Main(string[] args)
	{
		Scenes.Start();
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		// Stops at end of input or as soon as the game has called Application.Quit, so later lines
		// are not played.
		for (string line = input.ReadLine(); line != null && !Engine.QuitRequested; line = input.ReadLine()) Play(line);
		if (Engine.QuitRequested) Console.WriteLine("(the game quit)");
	}

	/// <summary>
	/// Invariant culture keeps "0.5" a half under any locale; text that isn't a number throws and
	/// ends the run.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	public static void Play(string line)
	{
		// Everything after the first # is dropped before splitting on spaces, so "tap 10 20 # hit"
		// gives tap, 10, 20, and a blank or comment-only line gives nothing.
		string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "wait": Engine.Run(Number(w[1])); break;
			case "tap": Engine.Tap(Number(w[1]), Number(w[2])); break;
			case "swipe": Engine.Swipe(Number(w[1]), Number(w[2]), Number(w[3]), Number(w[4])); break;
			case "click": Click(w[1], w.Length > 2 ? w[2] : null); break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	// What a UI button wired to the handler does: calls it on the active object that holds the component.
	static void Click(string handler, string arg)
	{
		string[] parts = handler.Split('.');
		// The name is looked up as a full type name, first in MenuManager's assembly, then in
		// AdsManager's.
		Type type = typeof(MenuManager).Assembly.GetType(parts[0]) ?? typeof(AdsManager).Assembly.GetType(parts[0]);
		Component target = type == null ? null : Engine.Objects.Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
		// With no argument a parameterless method of any access is wanted, with one a
		// one-parameter method; failing that, a public method whose parameters are all optional.
		MethodInfo method = type?.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1))
			?? type?.GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().All(p => p.IsOptional));
		if (target == null || method == null)
		{
			Console.WriteLine("nothing to click: " + handler);
			return;
		}
		// Without an argument each parameter gets Type.Missing so its default is used; with one,
		// every parameter gets that argument converted to its type.
		object[] args = method.GetParameters().Select(p => arg == null ? Type.Missing
			: Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		try { method.Invoke(target, args); }
		catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
	}

	/// <summary>
	/// An object counts as hidden when it or any ancestor has a zero x or y scale.
	/// </summary>
	static bool Seen(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.localScale.x == 0 || t.localScale.y == 0) return false;
		return true;
	}

	public static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		// The bool test on p skips entries that are null or destroyed.
		Console.WriteLine("pages: " + string.Join(", ", Scenes.Pages.Where(p => p && p.activeInHierarchy).Select(p => p.name)));
		foreach (GameObject go in Engine.Objects.Where(Seen).ToList())
		{
			Text text = go.GetComponent<Text>();
			TextMesh mesh = go.GetComponent<TextMesh>();
			Slider slider = go.GetComponent<Slider>();
			if (text != null && text.enabled && text.color.a > 0) Console.WriteLine(go.name + ": " + text.text.Replace('\n', ' '));
			if (mesh != null && mesh.color.a > 0) Console.WriteLine(go.name + ": " + mesh.text);
			if (slider != null) Console.WriteLine(go.name + ": " + slider.value.ToString("0.0", CultureInfo.InvariantCulture));
		}
		foreach (var e in PlayerPrefs.Entries) Console.WriteLine(e.Key + "=" + e.Value);
	}
}
