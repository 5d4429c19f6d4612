/*
 * Drives the in-level HUD and result panels and exposes itself through the static mee. Start hides
 * the result panels, resets the star images and the score bar, and on every fifth level pauses
 * time to show one random story image. Each frame, Update copies the score, hits and target counts
 * from GameManager into text fields. The sound button toggles AudioListener volume and mirrors the
 * state into StaticVariables.soundVal.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UiManager : MonoBehaviour {

	#region Variables

	public static UiManager mee;
	public Image playerHealth;
	public Image scoreBarDown;
	public ForMenuAnimations levelComplete;
	public ForMenuAnimations levelFail;
	public ForMenuAnimations levelfailvideo;
	public Text score;
	public Text hits;
	public Text target;
	public Image[] stars;
	public Image[] levelCompleteStars;
	public GameObject playAreaUi;
	public GameObject pauseUi;
	public GameObject exitUi;
	public GameObject storyUi;
	public Text levlCompTarget;
	public Text levlCompTime;
	public Text levelCompHits;
	public Text levelCompreward;
	public GameObject[] levelsStartText;
	public Text targetTextforLevelstart;
	public Text totalScoreVal;
	public Image[] _allImages;
	public Image soundTarget;
	public Sprite soundOff;
	public Sprite soundOn;


	#endregion

	// Use this for initialization
	void Start () {
		mee = this;
		// Indexed by the selected theme, so levelsStartText needs an entry for every theme number.
		levelsStartText [StaticVariables.selectedThemeNumber].SetActive (true);
		levelComplete.gameObject.SetActive (false);
		levelFail.gameObject.SetActive (false);
		levelfailvideo.gameObject.SetActive (false);
		playAreaUi.gameObject.SetActive (true);
		// Always touches indices 0 to 2, so both star arrays need at least three elements.
		for (int i = 0; i < 3; i++) {
			stars [i].enabled = false;
		}
		for (int i = 0; i < 3; i++) {
			levelCompleteStars [i].enabled = false;
		}
		scoreBarDown.fillAmount = 0f;
		// True for levels 5, 10, 15 and so on, and also for level 0.
		if (StaticVariables.selectedLevel % 5 == 0) {
			Time.timeScale = 0f;
			// The integer overload excludes the upper bound, so with four images the index is 0 to
			// 3.
			int randomImageIndex = Random.Range (0, _allImages.Length);
			for (int i = 0; i < _allImages.Length; i++) {
				if (i == randomImageIndex) {
					_allImages [i].enabled = true;
				} else {
					_allImages [i].enabled = false;
				}
			}
			storyUi.SetActive (true);
		} else {
			storyUi.SetActive (false);
		}

		// soundVal true means muted: volume 0 with the soundOn sprite, the reverse of what the
		// names suggest.
		if (!StaticVariables.soundVal) {

			AudioListener.volume = 1f;
			soundTarget.sprite = soundOff;

		} else {
			AudioListener.volume = 0f;
			soundTarget.sprite = soundOn;
		}
	}

	public void OnSoundClick()
	{
		// Decides from the live volume, so any nonzero volume counts as sound on and gets muted.
		if (AudioListener.volume == 0) {
			
			AudioListener.volume = 1f;
			soundTarget.sprite = soundOff;
			StaticVariables.soundVal = false;
		} else {
			AudioListener.volume = 0f;
			soundTarget.sprite = soundOn;
			StaticVariables.soundVal = true;
		}
	}

	// Update is called once per frame
	void Update () {
		score.text = GameManager._instance.currentScore.ToString();
		hits.text = "Hits :  " + GameManager._instance.currentHits.ToString ();
		target.text ="Target :  " + GameManager._instance.currentTargetCount.ToString ();
	}
}
