/*
 * Names the PlayerPrefs keys used for saved progress, and on enable seeds a fresh save before
 * loading it into StaticVariables. The key strings come from the enum names through ToString, so
 * renaming a member moves its data to a new key.
 */
using UnityEngine;

[System.Serializable]
public enum playerprefsStrings
{
	unlockedStars,
	unlockedLevls,
	unlockedJackets,
	unlockedGlouses,
	unlockedStrength,
	unlockedTatoos,
	totalScore,
	BestScore,
	currentSelectedJacket,
	currentSelectedGlouse,
	currentSelectedPower,
	currentSelectedTatoo,
	tutoComplete,
	normalEnemyDeadCount,
	FatEnemyDeadCount
}

public class UnlockSetter : MonoBehaviour {
	

	/// <summary>
	/// Runs the first-run check and load each time the component is enabled, so StaticVariables is
	/// filled before Start runs on this object.
	/// </summary>
	void OnEnable () 
	{
		// PlayerPrefs.GetString returns an empty string for a missing key, so an absent
		// unlockedStars entry counts as a new save and all defaults are written.
		if (PlayerPrefs.GetString (playerprefsStrings.unlockedStars.ToString ()) == string.Empty) {
			Debug.Log("Called Inside");

			// Unlock states are stored as fixed-length character strings, so code that reads them
			// by position depends on these lengths.
			PlayerPrefs.SetString (playerprefsStrings.unlockedStars.ToString (),"00000000000000000000");
			PlayerPrefs.SetInt (playerprefsStrings.unlockedLevls.ToString (), 1);
			PlayerPrefs.SetString (playerprefsStrings.unlockedJackets.ToString (), "10000");
			PlayerPrefs.SetString (playerprefsStrings.unlockedGlouses.ToString (), "00000");
			PlayerPrefs.SetString (playerprefsStrings.unlockedStrength.ToString (), "00000");
			PlayerPrefs.SetString (playerprefsStrings.unlockedTatoos.ToString (), "00000");
			PlayerPrefs.SetInt (playerprefsStrings.totalScore.ToString (), 0);
			PlayerPrefs.SetInt (playerprefsStrings.currentSelectedGlouse.ToString (), 0);
			PlayerPrefs.SetInt (playerprefsStrings.currentSelectedJacket.ToString (), 0);
			// The starting tattoo selection is 5, not 0 like the other selections.
			PlayerPrefs.SetInt (playerprefsStrings.currentSelectedTatoo.ToString (), 5);
			PlayerPrefs.SetInt (playerprefsStrings.currentSelectedPower.ToString (), 0);
			PlayerPrefs.SetString (playerprefsStrings.tutoComplete.ToString (), "false");
			// Uses a literal key rather than a playerprefsStrings member, so it is not covered by
			// the enum.
			PlayerPrefs.SetString ("IntroTextShown", "false");
			PlayerPrefs.SetInt (playerprefsStrings.normalEnemyDeadCount.ToString (), 0);
			PlayerPrefs.SetInt (playerprefsStrings.FatEnemyDeadCount.ToString (), 0);
		}
		// Runs on every enable, both after seeding and on later launches, so the static values
		// always reflect what is stored.
		StaticVariables.unlockedStars=PlayerPrefs.GetString (playerprefsStrings.unlockedStars.ToString ());
		StaticVariables.unlockedLevels=PlayerPrefs.GetInt (playerprefsStrings.unlockedLevls.ToString ());
		StaticVariables.unlockedJackets=PlayerPrefs.GetString (playerprefsStrings.unlockedJackets.ToString ());
		StaticVariables.unlockedGloues=PlayerPrefs.GetString (playerprefsStrings.unlockedGlouses.ToString ());
		StaticVariables.unlockedStrength=PlayerPrefs.GetString (playerprefsStrings.unlockedStrength.ToString ());
		StaticVariables.unlockedtattoos=PlayerPrefs.GetString (playerprefsStrings.unlockedTatoos.ToString ());
		StaticVariables.totalScore=PlayerPrefs.GetInt (playerprefsStrings.totalScore.ToString ());
		StaticVariables.currentJacket = PlayerPrefs.GetInt (playerprefsStrings.currentSelectedJacket.ToString ());
		StaticVariables.currenttattoo = PlayerPrefs.GetInt (playerprefsStrings.currentSelectedTatoo.ToString ());
		StaticVariables.currentglouse = PlayerPrefs.GetInt (playerprefsStrings.currentSelectedGlouse.ToString ());
		StaticVariables.currentPower = PlayerPrefs.GetInt (playerprefsStrings.currentSelectedPower.ToString ());
		StaticVariables.tutoShown=PlayerPrefs.GetString(playerprefsStrings.tutoComplete.ToString());
		StaticVariables.currentNormalEnemyDead = PlayerPrefs.GetInt (playerprefsStrings.normalEnemyDeadCount.ToString ());
		StaticVariables.currentFatEnemyDead = PlayerPrefs.GetInt (playerprefsStrings.FatEnemyDeadCount.ToString ());
	}
	

	void Start () {

	}

	void Update () {
	
	}
}
