/*
 * Shared constant key names and static values used across scenes. MyGamePrefs.videocount serves as
 * a PlayerPrefs key for the rewarded-video count. GameConfigs2015 holds the share reward of 200
 * and its text, plus level lists 2, 7, 12 and 3, 8, 13.
 */
using System.Collections.Generic;

public class MyGamePrefs
{
	public const string ClaimWelcomeBonus = "ClaimWelcomeBonus";
	public const string Is_Rated = "Is_Rated";
	public const string videocount = "videocount";
	public static int FactNo;
}

public class GlobalVariables
{
	public const string _dailyBonusDate = "DailyBonusDate";
	public const string _dailyBonusDaysCount = "DailyBonusDaysCount";
	public const string _dailyBonusClaimed = "DailyBonusClaimed";
	public static bool isDailyBonusAvaliable;
}

public class GameConfigs2015
{
	public static int Coins_share = 200;
	public static string Share_text = "Share FlipOut on Facebook and get 200 coins!";
	public static bool CSignIn;
	public static List<int> ShareLevels_ex = new List<int> { 2, 7, 12 };
	public static List<int> RateLevels_ex = new List<int> { 3, 8, 13 };
}

public class gameConfigs
{
	public static bool IsSubscribePopupOpened;
}
