/*
 * Runs one single-player level. Start loads the selected level's targets and applies the chosen
 * outfit. HandCollider reports each landed hit through currentHits and IncreaseScore, and Update
 * turns the hit ratio into the score bar and three star icons. OnLevelComplete reads those stars,
 * saves the score, unlocked levels and per-level stars to PlayerPrefs, and schedules the result
 * screen and the rating and share prompts with Invoke. OnLevelFail counts failures in static
 * counters that survive scene reloads and may offer skip or unlock popups.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	//Static veriables
	public static GameManager _instance;

	//Public veriables
	public GameObject _hitParticle;
	public GameObject _hitParticle1;
	public GameObject _legRightParticle, _legLeftParticle;
	public GameObject particlePosForLeg;
	public GameObject scorePopUpeffect;
	public GameObject _specialHitEffect;
	public UiManager _uiManager;
	public Shader shader1;
	public LevelsManager _levelManager;
	/// <summary>
	/// Set to targetCount in Start.
	/// </summary>
	public int currentTargetCount; //current left target count
	public int currentHits; //current Hits
	public int currentScore; //current Score
	public int targetCount; // Current Target Count
	/// <summary>
	/// Divisor of the hit ratio in Update; e.g. 7 hits out of 10 gives 0.7, enough for two stars.
	/// </summary>
	public int targetHits;
	public int reward;
	public int targetTime;
	//Default Descriptions of the character
	public int currentStrength;
	public int currentShield;
	public GameObject jacket;
	public GameObject spikes1;
	public GameObject spikes2;

	//Private Veriables
	private float val;
	private float gameTime;
	private float startTimeofGame;
	private bool readTime;
	/// <summary>
	/// Star count from 0 to 3, read from the enabled star icons at completion; OnDelayComplete
	/// animates that many.
	/// </summary>
	private int gotStars;

	//Game state
	public gameState _state;
	//Tutorial
	public TutorialManager _tutoManager;
	public SkinnedMeshRenderer tatoo;
	public SkinnedMeshRenderer dress;
	public SkinnedMeshRenderer glouse;
	public Texture[] dressTex;
	public Texture[] glouseTex;
	public Texture[] tatooTex;
	public GameObject SkipLevelPopUp;
	public GameObject GameOverPopUp;
	public bool shareclick;

	/// <summary>
	/// Static so they keep counting across repeated failures and reloads; OnLevelComplete resets
	/// both.
	/// </summary>
	public static int LevelFailCount1;
	public static int LevelFailCount2;


	void OnEnable ()
	{
		//This section is to make this class singlton
		if (_instance == null) {
			// Only the first enabled instance registers itself; other scripts reach the level
			// through this field.
			_instance = this;
		}
	
	}

	void OnDisable ()
	{
		if (_instance != null) {
			_instance = null;
		}
	}


	void Start ()
	{

		AudioManager._instance.ChangeSound (AudioManager._instance.playArea);
		//Re-intislize veriables
		_state = gameState.playing;
		currentHits = 0;
		_uiManager = GetComponent<UiManager> ();
	


		StaticVariables.multiPlayerGame = false;
		// The saved customization values are used directly as indexes into each texture array.
		glouse.material.mainTexture = glouseTex [StaticVariables.currentglouse];
		dress.material.mainTexture = dressTex [StaticVariables.currentJacket];
		tatoo.material.mainTexture = tatooTex [StaticVariables.currenttattoo];
		// CHARACTER CUSTOMIZATIONS
		if (StaticVariables.currentJacket > 0) {
			jacket.SetActive (true);
		} else {
			jacket.SetActive (false);
		}
		// Glove indexes above 2 show both spike objects.
		if (StaticVariables.currentglouse > 2) {
			spikes2.SetActive (true);
			spikes1.SetActive (true);
		} else {
			spikes2.SetActive (false);
			spikes1.SetActive (false);
		}
		//Level Descriptions
		if (StaticVariables._levelsData != null) {
			targetCount = StaticVariables._levelsData [StaticVariables.selectedLevel].target;
			targetHits = StaticVariables._levelsData [StaticVariables.selectedLevel].hits;
			reward = StaticVariables._levelsData [StaticVariables.selectedLevel].reward;
			targetTime = StaticVariables._levelsData [StaticVariables.selectedLevel].time;
		}
		currentTargetCount = targetCount;
		//Start time of the game
		startTimeofGame = Time.time;
		readTime = true; // time is to be read
		// Integer division halves power with truncation: glove 3 and power 5 give 3 + 2 = 5.
		currentStrength = StaticVariables.currentglouse + (StaticVariables.currentPower / 2);
		currentShield = StaticVariables.currentJacket;
		gotStars = 0;
		val = 0;

		//Showing Ads
		if (AdsManager.myScript != null) {
			AdsManager.myScript.IngameAd (StaticVariables.selectedLevel);

		}

	}

	/// <summary>
	/// Leg hits are worth 18 and others 8; ScoreParticle.val gets the same amount so the popup
	/// shows it.
	/// </summary>
	public void IncreaseScore (bool fromLeg)
	{
		if (fromLeg) {
			ScoreParticle.val = 18;
			currentScore += 18;
		} else {
			ScoreParticle.val = 8;
			currentScore += 8;
		}
	}

	public void OnlevelComplete ()
	{
		AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.levelCompleted);
		Buttons.myScript.Is_ExitCanShow = false;

		Vector3 newVal = CameraEffect._instance.target.transform.localPosition;
		if (CharacterControl._instance.transform.rotation.y > 0) {
			newVal.z = 35;
		} else {
			newVal.z = 29;
		}
		_state = gameState.levelCompleted;
		_uiManager.playAreaUi.SetActive (false);

		//CalculateScores
		int totalScore = PlayerPrefs.GetInt (playerprefsStrings.totalScore.ToString ());
		totalScore += currentScore + reward;
		PlayerPrefs.SetInt (playerprefsStrings.totalScore.ToString (), totalScore);
		StaticVariables.totalScore = totalScore;
		//BestScore
		if (PlayerPrefs.GetInt (playerprefsStrings.BestScore.ToString ()) < PlayerPrefs.GetInt (playerprefsStrings.totalScore.ToString ())) {
			PlayerPrefs.SetInt (playerprefsStrings.BestScore.ToString (), totalScore);
			print ("Best : " + PlayerPrefs.GetInt (playerprefsStrings.BestScore.ToString ()));
		}
		readTime = false;
		//Change Level Complete page texts
		_uiManager.levelCompHits.text = string.Empty + currentHits.ToString ();
		_uiManager.levelCompreward.text = string.Empty + reward.ToString ();
		_uiManager.levlCompTime.text = string.Empty + ((int)gameTime).ToString ();
		_uiManager.levlCompTarget.text = string.Empty + targetCount.ToString ();
		_uiManager.totalScoreVal.text = totalScore.ToString ();

		// Invoke counts scaled time, so at 0.6 the 1.5 s delay gives about 2.5 real seconds of
		// slow motion before the result panel.
		Time.timeScale = 0.6f;
		Invoke ("OnDelayComplete", 1.5f);

		//Calculating Stars
		if (_uiManager.stars [0].enabled) {
			gotStars = 1;
		}
		if (_uiManager.stars [1].enabled) {
			gotStars = 2;
		}
		if (_uiManager.stars [2].enabled) {
			gotStars = 3;
		}
		//Unlocking next level
		if (StaticVariables.unlockedLevels <= StaticVariables.selectedLevel + 1 && StaticVariables.unlockedLevels < 20) {
			StaticVariables.unlockedLevels++;
		}
		PlayerPrefs.SetInt (playerprefsStrings.unlockedLevls.ToString (), StaticVariables.unlockedLevels);
		//unlocking stars for levels
		int starsCount = int.Parse (StaticVariables.unlockedStars [StaticVariables.selectedLevel].ToString ());
		if (starsCount < gotStars) {
			char[] _stars = StaticVariables.unlockedStars.ToCharArray ();
			char[] gotStarsChar = gotStars.ToString ().ToCharArray ();
			_stars [StaticVariables.selectedLevel] = gotStarsChar [0];
			StaticVariables.unlockedStars = new string (_stars);
			PlayerPrefs.SetString (playerprefsStrings.unlockedStars.ToString (), StaticVariables.unlockedStars);
		}
	
		// selectedLevel is zero-based, so 4, 9, 14 and 19 are levels 5, 10, 15 and 20.
		if (StaticVariables.selectedLevel == 4) {			//5
			ForAds._instance.Achivement1Call ();
		}
		if (StaticVariables.selectedLevel == 9) {			//10
			ForAds._instance.Achivement2Call ();
		}
		if (StaticVariables.selectedLevel == 14) {			//15
			ForAds._instance.Achivement3Call ();
		}
		if (StaticVariables.selectedLevel == 19) {			//20 
			ForAds._instance.Achivement4Call ();
		}

		print ("Level No : " + StaticVariables.selectedLevel);
		// The last level also opens the game over popup 2 s later.
		if (StaticVariables.selectedLevel == 19) {             //20
			Invoke ("ShowGameOver", 2f);

		}

		if (AdsManager.myScript) {
			AdsManager.myScript.Check_LB (PlayerPrefs.GetInt (playerprefsStrings.BestScore.ToString ()));
			
		}
		// Both fail counters restart after any completed level.
		LevelFailCount1 = 0;
		LevelFailCount2 = 0;
		CheckRate ();
		CheckShare (StaticVariables.selectedLevel);

		if (AdsManager.myScript) {
			AdsManager.myScript.LevelCompAd ( StaticVariables.selectedLevel);
		}
        
	}

	public void ShowGameOver ()
	{
		GameOverPopUp.gameObject.SetActive (true);       

	}

	public void CheckShare (int Value)
	{
		print (Value + "  " + StaticVariables.selectedLevel + "    " + GameConfigs2015.ShareLevels_ex.Count);
		for (int i = 0; i < GameConfigs2015.ShareLevels_ex.Count; i++) {
			print ("ShareLevels : " + GameConfigs2015.ShareLevels_ex [i] + " Value : " + Value);

			// The share list holds one-based level numbers, hence Value + 1.
			if (GameConfigs2015.ShareLevels_ex [i] == Value + 1) {
				Invoke ("Shareopen", 1f);
			}
		}
	}

	void Shareopen ()
	{
		FBMainMenu.Instance.ShareLevelComplete ();
	}

	public void CheckRate ()
	{
		print (PlayerPrefs.GetString (MyGamePrefs.Is_Rated));
		// Once the stored flag reads "true", no rating prompt is scheduled.
		if (PlayerPrefs.GetString (MyGamePrefs.Is_Rated) == "true") {
            
		} else {
			for (int i = 0; i < GameConfigs2015.RateLevels_ex.Count; i++) {
				print (GameConfigs2015.RateLevels_ex [i] + "         " + StaticVariables.selectedLevel);
				// Like sharing, the rate list is matched against the one-based level number.
				if (GameConfigs2015.RateLevels_ex [i] == StaticVariables.selectedLevel + 1) {
					Invoke ("CallRateAfterDelay", 2.25f);
				}
			}
		}

	}

	void CallRateAfterDelay ()
	{
		print ("yes");
		NativePopUp.myScript.Show_Rate1 ();
	}

	//this is to delay calling complete and level fail
	public void OnDelayComplete ()
	{
		CharacterControl._instance._self.SetTrigger ("OnLevelComplete");
		_uiManager.levelComplete.gameObject.SetActive (true);
		_uiManager.levelComplete.PlayAnimations (false);
		// Stars grow from zero scale one after another, with delays of 1, 1.1 and 1.2 s.
		for (int i = 0; i<gotStars; i++) {
			_uiManager.levelCompleteStars [i].enabled = true;
			iTween.ScaleFrom (_uiManager.levelCompleteStars [i].gameObject, iTween.Hash ("x", 0, "y", 0, "easetype", iTween.EaseType.easeOutBack, "time", .5f, "delay", (i * .1f) + 1));
		}

	}
	public void Levelfaildvideo ()
	{
		_uiManager.levelfailvideo.gameObject.SetActive (true);
		_uiManager.playAreaUi.SetActive (false);
	}

	public void OnLevelFail ()
	{
		Buttons.myScript.Is_ExitCanShow = false;
		AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.levelFial);

		LevelFailCount1++;
		LevelFailCount2++;

		// Because of else-if, the three-fail check is skipped on the call where the fifth failure
		// is handled. LevelFailCount1 is cleared only when the unlock popup is scheduled.
		if (LevelFailCount1 == 5) {
			if (PlayerPrefs.GetInt (playerprefsStrings.unlockedLevls.ToString ()) < 20) {
				Invoke ("ShowUnlockAllPopUp", 1.5f);
				LevelFailCount1 = 0;
			}
		} else if (LevelFailCount2 == 3) {
			// The skip popup is offered only for the newest unlocked level, and only below 20.
			if (StaticVariables.unlockedLevels == StaticVariables.selectedLevel + 1 && StaticVariables.unlockedLevels < 20) {
				Invoke ("ShowSkipLevelPopUp", 3f);
			}
			// The counter restarts every third failure, so the skip offer can come back every
			// three fails.
			LevelFailCount2 = 0;
		}
			
		print (" Count : " + StaticVariables.unlockedLevels + " StaticVariables.selectedLevel :" + StaticVariables.selectedLevel);

		_uiManager.playAreaUi.SetActive (false);
		_state = gameState.levelFailed;

		_uiManager.levelFail.gameObject.SetActive (true);
		_uiManager.levelFail.PlayAnimations (false);
		if (AdsManager.myScript) {
			AdsManager.myScript.LevelFailAd ( StaticVariables.selectedLevel);
		}
	}

	public void ShowSkipLevelPopUp ()
	{
		SkipLevelPopUp.gameObject.SetActive (true);
		print ("Unlock this Level with some coins Here");

	}

	/// <summary>
	/// Shows the same failure page as OnLevelFail, without the counters, sound or ads.
	/// </summary>
	public void ShowLfPage ()
	{
		_state = gameState.levelFailed;

		_uiManager.levelFail.gameObject.SetActive (true);
		_uiManager.levelFail.PlayAnimations (false);
	}

	void ShowUnlockAllPopUp ()
	{
		NativePopUp.myScript.UnLockAllLevels ();
	}

	void Update ()
	{
		// OnLevelComplete clears readTime, which freezes gameTime for the result screen.
		if (readTime) {
			gameTime = Time.time - startTimeofGame;
		}
		// Within a level, stars only switch on, never off.
		if (currentHits != 0) {
			val = (float)currentHits / targetHits;
			_uiManager.scoreBarDown.fillAmount = val;

			// Thresholds are 20%, 60% and 90% of targetHits, each strictly exceeded.
			if (val > 0.2f) {
				if (!_uiManager.stars [0].enabled) {
					_uiManager.stars [0].enabled = true;
				}
				if (val > 0.6f && !_uiManager.stars [1].enabled) {
					_uiManager.stars [1].enabled = true;
				}
				if (val > 0.9f && !_uiManager.stars [2].enabled) {
					_uiManager.stars [2].enabled = true;
				}
			}

		}
	}
}
