/*
 * Shows a one-time welcome panel and pauses the game until the player claims a bonus. Claiming
 * adds 500 to the total score and records the claim so the panel stays hidden afterward.
 */
using UnityEngine;

public class WelcomeBonus : MonoBehaviour {

	public GameObject WelcomeObj;

	// Use this for initialization
	void Start () {
		// Only checks that the key exists, so the stored value itself is never read.
		if(PlayerPrefs.HasKey(MyGamePrefs.ClaimWelcomeBonus)== false)
		{
			WelcomeObj.gameObject.SetActive (true);
			Time.timeScale = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Claim()
	{
		PlayerPrefs.SetString (MyGamePrefs.ClaimWelcomeBonus, "true");
		// A total of 1200 becomes 1700, then it is saved right away so the bonus persists.
		StaticVariables.totalScore += 500;
		PlayerPrefs.SetInt (playerprefsStrings.totalScore.ToString (), StaticVariables.totalScore);
		WelcomeObj.gameObject.SetActive (false);
		Time.timeScale = 1;
	}
}
