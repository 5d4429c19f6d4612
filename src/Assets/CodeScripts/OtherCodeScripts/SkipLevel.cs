using UnityEngine;

public class SkipLevel : MonoBehaviour {

    public static SkipLevel myScript;

    void Awake()
    {
        myScript = this;
    }

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SkipLevel_Yes()
    {
        if (StaticVariables.totalScore >= 500)
        {
            StaticVariables.totalScore -= 500;
            PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);

            if (StaticVariables.unlockedLevels <= StaticVariables.selectedLevel + 1 && StaticVariables.unlockedLevels < 20)
            {
                StaticVariables.unlockedLevels++;
            }

            PlayerPrefs.SetInt(playerprefsStrings.unlockedLevls.ToString(), StaticVariables.unlockedLevels);

            Buttons.myScript.LevelCompleteNext();
        }
        else
        {
            print("Not Enough Coins");
            MenuManager.gotostore = true;
            LevelProgress.loadLevelName = "Menu";
            Application.LoadLevel("Loading");
        }

        gameObject.SetActive(false);


    }

    public void SkipLevel_No()
    {
        gameObject.SetActive(false);
    }

}
