/*
 * Loading screen: it shows a random background sprite and one random text object, restores normal
 * time, and loads the scene named in the static loadLevelName (defaulting to Menu) asynchronously,
 * while Update mirrors the load progress into a fill bar and a percentage label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelProgress : MonoBehaviour {

	public Text loadingText;
	public Image ProgressBar;
    public Image loadingBG;
	AsyncOperation async;
	public static string loadLevelName;
    public GameObject[] textDisplay;
    public Sprite[] _images;

    // Use this for initialization
    void Start()
    {
        loadingBG.sprite = _images[Random.Range(0, _images.Length)];
        textDisplay[Random.Range(0, textDisplay.Length)].SetActive(true);
		Time.timeScale = 1;
		if( loadLevelName == null) {
			loadLevelName = "Menu";
		}
		ProgressBar.fillAmount = 0;
		StartCoroutine(LoadLevel(loadLevelName));
		AdsManager.HideGPlusBtn();
	}

	IEnumerator LoadLevel(string Level) {		
		 async = Application.LoadLevelAsync(Level);
		yield return async;
	}

	void Update() {
		if(async != null) {
			if(async.progress >= 0.8f) {
				// At 0.8 and above the product is 8 or more, so the clamped fill shows 100%; below
				// that, 0.45 reads 45%.
				ProgressBar.fillAmount = async.progress * 10;
			}
			else {
				ProgressBar.fillAmount = async.progress;
			}
			loadingText.text = "Loading " + (int)(ProgressBar.fillAmount * 100) + "%";
		}
	}
}
