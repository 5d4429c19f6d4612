/// <summary>
/// Static fields for progress, unlocks, selections, settings and run counters, readable by any
/// script across scenes; none is initialised here, so strings start null, numbers 0 and flags false
/// until something sets them.
/// </summary>
public static class StaticVariables
{
	public static string unlockedStars;
	public static int unlockedLevels;
	public static string unlockedJackets;
	public static string unlockedGloues;
	public static string unlockedStrength;
	public static string unlockedtattoos;
	public static int totalScore;
	public static int currentJacket;
	public static int currentglouse;
	public static int currentPower;
	public static int currenttattoo;
	public static int selectedLevel;
	public static int selectedThemeNumber;
	public static string tutoShown;
	public static bool introShown;
	public static bool soundVal;
	public static bool forMobile;
	public static bool multiPlayerGame;
	public static int currentNormalEnemyDead;
	public static int currentFatEnemyDead;
	public static levelsData[] _levelsData;
}
