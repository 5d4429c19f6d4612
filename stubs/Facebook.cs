// Stand-in for the Facebook SDK: login, logout, sharing a link and app requests, done locally (login succeeds, a share completes).
using System;

public static class FB
{
	public static bool IsLoggedIn { get; private set; }
	public static string LastShare;
	public static string LastAppRequest;

	public static void LogIn(Action<bool> done)
	{
		IsLoggedIn = true;
		done(IsLoggedIn);
	}

	public static void LogOut()
	{
		IsLoggedIn = false;
	}

	public static void ShareLink(string title, Action<bool> done)
	{
		LastShare = title;
		done(true);
	}

	public static void AppRequest(string message)
	{
		LastAppRequest = message;
	}
}
