/*
 * Routes Unity UI button events to the menu, gameplay, ad and unlock systems, which are reached
 * through static instance fields such as MenuManager._instance and GameManager._instance. Most
 * handlers share one debounce: they set alreadyClicked, schedule AfterClick 0.8 seconds later
 * through CallInAllButtons, and ignore every guarded press on this component until the flag
 * clears. The remaining handlers (pause, resume, popups, sound, ads, replay and level-complete
 * navigation) act at once without that lock. Scene changes to the menu store the target name in a
 * static field, then load the Loading scene.
 */
using UnityEngine;

public class Buttons : MonoBehaviour
{
	/// <summary>
	/// Set in Start so other scripts can reach the component without a reference; if several
	/// Buttons components exist, it holds whichever one ran Start last.
	/// </summary>
	public static Buttons myScript;

    /// <summary>
    /// Shared by every guarded handler on this instance, so a press on any one of them also blocks
    /// all the others until AfterClick clears it.
    /// </summary>
    bool alreadyClicked;
    
    /// <summary>
    /// Reached only by name through Invoke, which is why it is private and never called directly.
    /// </summary>
    private void AfterClick()
    {
        alreadyClicked = false;
    }

    private void CallInAllButtons()
    {
        // Invoke runs on scaled time, so while Time.timeScale is 0 the 0.8 second countdown does
        // not advance and the lock stays set until time resumes. Each guarded click schedules
        // exactly one reset.
        Invoke("AfterClick", 0.8f);
    }
    public void OnPlayClick()
    {
        // Guard pattern repeated in every debounced handler: the first press sets the flag and
        // schedules its reset, and any press during the next 0.8 seconds returns here without
        // doing anything.
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnPlayClick();
    }

    public void OnMultiPLayerClick()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        // Loads the MultiPlayer scene directly rather than going through the Loading scene that
        // the menu transitions use.
        Application.LoadLevel("MultiPlayer");
    }

    public void OnMenuClick()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        // Static fields persist across scene loads, so the name set here is still readable once
        // the Loading scene replaces the current one.
        LevelProgress.loadLevelName = "Menu";
        Application.LoadLevel("Loading");
    }

    public void OnSettingsClick()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnSettingsClick();
    }

    public void OnSettingsHomeClick()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnSettingsHomeClick();
    }

    public void StoreClcik()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnStoreClick();
    }

    public void StoreHomeClcik()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnStoreHomeClick();
    }
       
    public void OnThemeSelHome()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnThemeBack();
    }

	/// <summary>
	/// The number from the button's inspector event is passed through unchanged; this handler does
	/// not check its range.
	/// </summary>
	public void OnThemesBtn(int number)
	{
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
		MenuManager._instance.OnTheme (number);
	}

	public void OnLevlsBtn(int number)
	{
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
		MenuManager._instance.OnLevels (number);
	}

    public void OnMoveRightDown()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        // The nudge applies only while isMineControl is true; otherwise the press still takes the
        // lock but leaves target unchanged.
        if (CharacterControl._instance.isMineControl)
        {
            // Each accepted press moves the target 0.1 units along x; because of the lock, tapping
            // five times within 0.8 seconds moves it by 0.1, not 0.5.
            CharacterControl._instance.target.x += 0.1f;
        }
            
    }    

    public void OnMoveLeftDown()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }

        if (CharacterControl._instance.isMineControl)
        {
            CharacterControl._instance.target.x -= 0.1f;
        }
    }

    /// <summary>
    /// Unguarded, so repeated presses can each start a scene load. The static flag is set before
    /// loading so it is still set after the Menu scene comes up.
    /// </summary>
    public void LevelCompleteNext()
    {
        MenuManager.gotoLevelSelction = true;
        LevelProgress.loadLevelName = "Menu";
        Application.LoadLevel("Loading");
        return ;
    }

    public void LevelsSelctionHome()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.LevelSelHomeClick();
    }
    public void LevelSelBack()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.LevelSelBackClick();
    }

    /// <summary>
    /// Empty release handler, kept so a button's pointer-up event has a target; releasing does not
    /// undo the nudge.
    /// </summary>
    public void OnMoveRightUp()
    {
    }

    public void OnPauseClick()
    {
        // Setting the time scale to 0 freezes scaled-time gameplay and any pending AfterClick call
        // until OnUnPause restores 1.
        Time.timeScale = 0.0f;
       
        // The play-area UI is hidden and the pause UI shown; OnUnPause reverses both, so the two
        // must stay in matching pairs.
        GameManager._instance._uiManager.playAreaUi.SetActive(false);
        GameManager._instance._uiManager.pauseUi.SetActive(true);
    }

    public void OnUnPause()
    {
        Time.timeScale = 1.0f;
        
        GameManager._instance._uiManager.playAreaUi.SetActive(true);
        GameManager._instance._uiManager.pauseUi.SetActive(false);
    }


    public void OnStartFightButtonClick()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.GamePlayButtonClick();

    }

    public void OnMoveLeftUp()
    {
    }

    public void OnUpgradePage()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnUpgradePageClick();

    }

    public void OnUpgradePageHome()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnUpgradePageHomeClick();
    }

    public void OnJacketSelction()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnJacketSelection();
    }

    public void OnGlouseSelection()
    
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnGlouseSelection();
    }

    public void OnStrengthSelection()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnStrengthSelection();
    }

    public void OnTatooSelection()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnTatooSelection();
    }

	/// <summary>
	/// Not debounced, so each press forwards its number to the upgrade handler immediately.
	/// </summary>
	public void OnUpgradeSlection(int number)
	{
		MenuManager._instance.OnUpgradeClcik(number);
	}

    public void OnCreditsClick()
    {
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnCreditsClick();
    }

    /// <summary>
    /// Works like LevelCompleteNext but sets gotoUpgradePage instead, so the static flag chosen
    /// before loading decides which flag is set when the menu opens.
    /// </summary>
    public void OnReplay()
    {
        MenuManager.gotoUpgradePage = true;
        LevelProgress.loadLevelName = "Menu";
        Application.LoadLevel("Loading");
    }    

    public void NextThemeClicked()
    {
        
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.NextThemeClicked();
    }

    public void PrevThemeClicked()
    {
        
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.PrevThemeClicked();
    }

    public void OnLevelNextButton()
    {
        
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnLevelNextButton();
    }

    public void OnLevelPrevButton()
    {        
        if (alreadyClicked)
        {
            return;
        }
        else
        {
            alreadyClicked = true;
            CallInAllButtons();
        }
        MenuManager._instance.OnLevelPrevButton();
    }

    public void OnCloseExitPopUp()
    {
        // A live MenuManager instance means the menu scene is loaded; otherwise the game scene's
        // UiManager owns the exit popup.
        if (MenuManager._instance != null)
        {
            MenuManager._instance.exitPopUp.SetActive(false);
            MenuManager._instance.menuPage.gameObject.SetActive(true);
            MenuManager._instance.menuPage.PlayAnimations(false);
        }
        else
        {
            GameManager._instance._uiManager.exitUi.SetActive(false);
        }
        // Restores normal time in both branches, because showing the popup may have paused the
        // game.
        Time.timeScale = 1.0f;
    }

    public void OnStoryNextClicked()
    {
        // Same scene test as the exit popup: the menu scene hides its story panel and moves on,
        // while gameplay only hides its own.
        if (MenuManager._instance != null)
        {
            MenuManager._instance.storyUi.SetActive(false);
            MenuManager._instance.OnStoryNextClick();
        }
        else
        {
            GameManager._instance._uiManager.storyUi.SetActive(false);
        }
        
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Set to true in Start; this component never reads it.
    /// </summary>
    public bool Is_ExitCanShow;
	// Use this for initialization
	void Start ()
	{
        // Initialised here rather than at declaration, so it becomes true only once Start has run.
        Is_ExitCanShow = true; 	
		myScript = this;
	
    }
    
    // Update is called once per frame
    void Update()
    {
    }
        

    public void OnThemeLockClick()
    {
        MenuManager._instance.OnThemeLockClick();
    }

    public void OnExitYes()
    {
        // After a level has already failed or completed, confirming exit goes to the ad flow;
        // during play it resumes time and then reports the level as failed.
        if (GameManager._instance._state == gameState.levelFailed || GameManager._instance._state == gameState.levelCompleted)
        {
            ForAds._instance.OnQuitYes();
        }
        else
        {

            // Time is restored before OnLevelFail so the fail sequence runs at normal speed even
            // if the exit popup paused the game.
            Time.timeScale = 1.0f;
            GameManager._instance.OnLevelFail();
        }
    }

    public void OnBackOfStore()
    {
        MenuManager._instance.OnStoreBack();
    }

    public void OnSoundButtonClick()
    {
        // Sound toggling belongs to MenuManager in the menu scene and to the UiManager during
        // gameplay, chosen by whether the menu instance exists.
        if (MenuManager._instance != null)
        {
            MenuManager._instance.OnSoundClick();
        }
        else
        {
            GameManager._instance._uiManager.OnSoundClick();
        }
        
    }

    public void viewandearn()
    {
        // The page tag is written before the rewarded video starts, so the ad callback can tell
        // which reward to grant; viewandunlock and videocontinue do the same with their own tags.
        MenuUnlockElementCheck.myScript.activepage = "earncoins";
        GoogleMobileAdsDemoScript.mee.ShowRewardBasedVideo();
    }

    public void viewandunlock()
    {
        MenuUnlockElementCheck.myScript.activepage = "unlockiteam1";
        GoogleMobileAdsDemoScript.mee.ShowRewardBasedVideo();

    }

    //////// buttons in the  levelfail page

    public void videocontinue()
    {
        // With no network the handler only logs; the player stays on the fail screen and nothing
        // is reset.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Error. Check internet connection!");
        }
        else
        { 


        MenuUnlockElementCheck.myScript.activepage = "continue";

        // The fail-video panel is hidden and play resumes before the ad is shown, so the continue
        // takes effect whether or not the video finishes.
        UiManager.mee.levelfailvideo.gameObject.SetActive(false);
        UiManager.mee.playAreaUi.SetActive(true);     
            // Health is reset to 100 and the same value is written to the health bar's fillAmount.
            CharacterControl._instance.playerhealthVal= 100.0f;
            GameManager._instance._uiManager.playerHealth.fillAmount = CharacterControl._instance.playerhealthVal ;
            GoogleMobileAdsDemoScript.mee.ShowRewardBasedVideo();
        }
    }

    /// <summary>
    /// Declining the continue offer closes the panel, reports the level failure and then runs the
    /// character's death.
    /// </summary>
    public void Videoclose()
    {
        UiManager.mee.levelfailvideo.gameObject.SetActive(false);
        GameManager._instance.OnLevelFail();
        CharacterControl._instance.Dead();

    }
}
