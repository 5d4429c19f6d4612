/*
 * Runs the main menu scene: it plays a one-time intro cutscene, drives a camera that eases toward
 * a different anchor transform for each page, and switches between menu, theme, level, store,
 * settings and upgrade pages. Every page handler follows one pattern: play the outgoing page's
 * closing animation, activate and open the incoming page, and point `target` at that page's anchor
 * so `LateUpdate` glides the camera there. Level and theme choices are read from and written to
 * `StaticVariables`, where levels are grouped five per theme. Static flags such as
 * `gotoLevelSelction` let another scene ask `Start` to open a given page. Upgrade prices, level
 * data and the unlock check come from the `MenuUnlockElementCheck` component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Runtime.InteropServices;


public class MenuManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to be enabled and cleared again when an instance is disabled.
    /// </summary>
    public static MenuManager _instance;
	/// <summary>
	/// Smoothing time for `SmoothDampAngle` on the camera's yaw in `LateUpdate`.
	/// </summary>
	public float smooth = 0.3f;
	/// <summary>
	/// How far behind the target, along the eased yaw, the camera aims to sit.
	/// </summary>
	public float distance = 5f;
	public Animator enemy;
	public Animator player;
	/// <summary>
	/// Anchor the camera currently orbits toward; page handlers replace it with one of the
	/// transforms below.
	/// </summary>
	public Transform target;

	public Transform defaultTarget;
	public Transform playBtnTarget;
	public Transform storeBtTargt;
	public Transform settingBtnTarget;
	public Transform upgradeTarget;
    public GameObject _hitParticle1;
    public GameObject _hitParticle2;
    public Transform _partiPos;

	/// <summary>
	/// Velocity state for `SmoothDampAngle`; it must persist between frames for the damping to
	/// work.
	/// </summary>
	private float yVelocity;
	/// <summary>
	/// Lerp rate for the camera; `Start` sets it to 1.5, it creeps toward 2 while following, and
	/// the intro drops it to 0.5.
	/// </summary>
	private float followSpeed;
	/// <summary>
	/// Velocity state used by `Update` when easing `Time.timeScale` back to 1.
	/// </summary>
	private float tVelocity;
	/// <summary>
	/// Turns on camera following in `LateUpdate`; stays false during the intro until `After` runs.
	/// </summary>
	private bool moveTosecond;
	/// <summary>
	/// Once set by the intro, lets `Update` ease the time scale back toward 1.
	/// </summary>
	private bool increase;

	public ForMenuAnimations menuPage;
	public ForMenuAnimations themeSelctionPage;
	public ForMenuAnimations storePage;
	public ForMenuAnimations settingsPage;
	public ForMenuAnimations upgradePage;
	public ForMenuAnimations levelSelPage;
	public Image upgradeFill;
	public Image[] levelNumbers;
	public Image[] upgradeElements;
	public GameObject watchtounlockbtn;
	public Text videocount;
	public Button playFromLevelSel;
	public Button nextTheme;
	public Button preTheme;
	public Button nextLevel;
	public Button preLevel;
	public GameObject playText;
	public Sprite[] tatooUpgrades;
	public Sprite[] glouseUpgrades;
	public Sprite[] jacketUpgrades;
	public Sprite[] bodyUpgrades;
	public upgradePageList _currentUpgradePage;
	public Image settignImage;
	public Text CreditText;
	public Text levelNo;
	public GameObject scrollVal;
	public Text[] _levelInfoTexts;
	private bool creditClicked;
	public MenuUnlockElementCheck _menuUnlock;
	public Image[] stars;
	public bool onfromUpgradePage;
	public Text upgradeCost;
	public Text totalScore;
	public Text equipText;
	public GameObject upgradeBtn;
	public GameObject equipBtn;
	public GameObject levelInfoPlay;
	public Text themeName;
	public Text theme2LockText;
	public Text theme3LockText;
	public Text theme4LockText;
	public Image theme2LockTex;
	public Image theme3Tex;
	public Image theme4Tex;
	public Pages _currentPage;
	public GameObject exitPopUp;
	public GameObject storyUi;
    public GameObject fbsharepopup;
	/// <summary>
	/// Current local x of the theme strip, kept in steps of 700 (theme 2 sits at -1400) so the next
	/// and previous buttons can tween relative to it.
	/// </summary>
	private float lastVal;
	/// <summary>
	/// Index of the theme panel in view, 0 to 3, which decides whether the theme arrows are
	/// interactable.
	/// </summary>
	private int displayingTheme;
	/// <summary>
	/// Static, so these survive a scene load; `Start` reads them once and clears the one it acts
	/// on.
	/// </summary>
	public static bool gotoLevelSelction;
	public static bool gotoUpgradePage;
	public static bool gotostore;
	public Image soundTarget;
	public Sprite soundOff;
	public Sprite soundOn;
	public Text Text_GPlus;
	public Text[] Text_InApBtn;
	public GameObject Btn_UnlockAll;
	public GameObject Btn_Buy;


    void OnEnable ()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    void OnDisable()
    {
        if (_instance!=null)
        {
            _instance = null;
        }
    }
	/// <summary>
	/// Seeds missing PlayerPrefs, resets the popups, then either restores the menu (intro already
	/// seen) or starts the intro jump, and finally applies the sound state and default upgrade tab.
	/// </summary>
	void Start () {
		
		print(GameConfigs2015.Coins_share);

		if (!PlayerPrefs.HasKey (playerprefsStrings.BestScore.ToString ()))
			PlayerPrefs.SetInt (playerprefsStrings.BestScore.ToString (), 0);

		if (!PlayerPrefs.HasKey (MyGamePrefs.Is_Rated))
			PlayerPrefs.SetString (MyGamePrefs.Is_Rated, "false");

		
		// The rewarded-video counter starts at 5 the first time the game runs.
		if (!PlayerPrefs.HasKey(MyGamePrefs.videocount))
		{
			PlayerPrefs.SetInt(MyGamePrefs.videocount, 5);
		}
			print(PlayerPrefs.GetInt(MyGamePrefs.videocount));
		
		videocount.text = PlayerPrefs.GetInt(MyGamePrefs.videocount).ToString();

		exitPopUp.SetActive(false);
        fbsharepopup.SetActive(false);
        playFromLevelSel.interactable = false;
		playText.gameObject.SetActive (false);
		_menuUnlock = GetComponent<MenuUnlockElementCheck>();
		followSpeed = 1.5f;
		// When the intro has already played, the cutscene animator is switched off and the player
		// is placed directly at its idle spot.
		if (StaticVariables.introShown) {
			GetComponent<Animator>().enabled = false;
			
			// Detached so the fixed world position and rotation below are not affected by the
			// cutscene rig.
			player.transform.parent = null;
			player.transform.position = new Vector3(-2.29f,30,16.5f);
			player.transform.rotation = Quaternion.Euler(new Vector3(0,338.89f,0));
			player.SetBool("Idle",true);
			moveTosecond = true;
			if(gotoLevelSelction){
				// Returning from a level moves the selection on by one, but only while a further
				// level is unlocked.
				if(StaticVariables.selectedLevel < StaticVariables.unlockedLevels){
					StaticVariables.selectedLevel ++ ;
				}
				DirectToLevelSel();
				// The first level of a theme (index 5, 10, ...) goes through `OnPlayClick`, which
				// reselects the highest unlocked level. Any other index opens its theme; e.g.
				// level 7 gives `OnTheme(1)`, which keeps level 7 because `gotoLevelSelction` is
				// still true at that moment.
				if(StaticVariables.selectedLevel % 5 != 0){
					
					if(StaticVariables.selectedLevel < 5){
						OnTheme(0);
					}else if(StaticVariables.selectedLevel < 10){
						OnTheme(1);
					}else if(StaticVariables.selectedLevel < 15){
						OnTheme(2);
					}else if(StaticVariables.selectedLevel < 20){
						OnTheme(3);
					}
					
				}else{
					gotoLevelSelction = false;
					OnPlayClick();
				}
			AdsManager.ShowGPlusBtn();
			}else if(gotoUpgradePage){
				target = upgradeTarget;
				upgradePage.gameObject.SetActive(true);
				upgradePage.PlayAnimations(false);
				levelSelPage.PlayAnimations(true);
				target = upgradeTarget;
				player.SetBool("GoStandIdle",true);
				OnTatooSelection();
				OnUpgradeClcik(1);
				gotoUpgradePage = false;
			}else if(gotostore){
				OnStoreClick();
				gotostore = false;
			}else{
				menuPage.gameObject.SetActive(true);
				menuPage.PlayAnimations(false);
				target = defaultTarget;
			}
			enemy.gameObject.SetActive(false);
		}else {
			player.SetTrigger("Jump");
		}
		// `soundVal` true means the listener is muted and the `soundOn` sprite is shown;
		// `OnSoundClick` keeps this same pairing.
		if (StaticVariables.soundVal == true) {
			AudioListener.volume = 0;
			soundTarget.sprite = soundOn;
		}else{
			AudioListener.volume = 1;
			soundTarget.sprite = soundOff;
		}
		// Fills the five upgrade slots with tattoo sprites, so `upgradeElements` and
		// `tatooUpgrades` need at least five entries each.
		for (int i = 0; i < 5; i++) {
			upgradeElements[i].sprite = tatooUpgrades[i];
		}
		_currentUpgradePage = upgradePageList.tattoos;

        if (AdsManager.myScript != null)
        {
            for (int i = 0; i < Text_InApBtn.Length; i++)
            {
                // The label at index i reads the price stored under SKU i + 1 and shows "Buy" when
                // none is stored, so `allSkus` must be at least one longer than `Text_InApBtn`.
                Text_InApBtn[i].text = PlayerPrefs.GetString(InAppPurchaseManager.allSkus[i + 1], "Buy");
            }

            AdsManager.myScript.MenuAd(StaticVariables.selectedLevel);


            AdsManager.ShowGPlusBtn();
            // Staggered: authentication starts after 3 s and the sign-in label is first set after
            // 5 s.
            Invoke("FirstTimeAuthentication" , 3);
            Invoke("CheckSignInDelay",5);
        }
    }

    void FirstTimeAuthentication()
    {
        AdsManager.myScript.GP_Authentication();
    }
    /// <summary>
    /// Sets the label from the cached sign-in flag, then from 4 s on refreshes it every 2 s from
    /// the live Play Games state.
    /// </summary>
    void CheckSignInDelay()
    {
        if (GameConfigs2015.CSignIn)
            Text_GPlus.text = "Sign Out";
        else
            Text_GPlus.text = "Sign In";
        InvokeRepeating("CheckSignInText" , 4 , 2);
    }
    public void CheckSignInText()
    {
        if (Prime31.PlayGameServices.isSignedIn())
            Text_GPlus.text = "Sign Out";
        else
            Text_GPlus.text = "Sign In";
    }
	/// <summary>
	/// Unlocks theme panels from the unlocked-level count (more than 5 opens theme 2, and so on)
	/// and scrolls the strip to the selected level's theme; e.g. level 12 gives theme 2 and x
	/// -1400.
	/// </summary>
	void DirectToLevelSel(){
		if(StaticVariables.unlockedLevels > 5){
			theme2LockText.gameObject.SetActive(false);
			theme2LockTex.gameObject.SetActive(false);
		}
		if(StaticVariables.unlockedLevels > 10){
			theme3LockText.gameObject.SetActive(false);
			theme3Tex.gameObject.SetActive(false);
		}
		if(StaticVariables.unlockedLevels > 15){
			theme4LockText.gameObject.SetActive(false);
			theme4Tex.gameObject.SetActive(false);
		}

		displayingTheme = StaticVariables.selectedLevel / 5;
		
		scrollVal.GetComponent<RectTransform>().anchoredPosition = new Vector2(-displayingTheme * 700,0);
		target = playBtnTarget;
		lastVal = -displayingTheme * 700;

        // This clamp runs after the scroll position is set, so it only changes the arrow states
        // below.
        if(displayingTheme <0 || displayingTheme >= 4){
            displayingTheme = 0;
        }
        print("displayingTheme : " + displayingTheme);
		if(displayingTheme == 0)
			preTheme.interactable = false;
		if(displayingTheme == 3)
			nextTheme.interactable = false;
	}

    public void openfbsharepopup()
    {
        fbsharepopup.SetActive(true);
        MenuUnlockElementCheck.myScript.CheckFConnect();
    }

	/// <summary>
	/// Reads the total score from PlayerPrefs every frame so the label follows changes made by
	/// other components.
	/// </summary>
	void Update () {
		StaticVariables.totalScore = PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString());
		totalScore.text = StaticVariables.totalScore.ToString();
		// The time-scale recovery is held back while the story panel is open.
		if(increase && !storyUi.activeInHierarchy)
			Time.timeScale = Mathf.SmoothDamp(Time.timeScale, 1, ref tVelocity, 1f);
		// With 20 or more levels unlocked, the unlock-all button is hidden.
		if (PlayerPrefs.GetInt(playerprefsStrings.unlockedLevls.ToString()) >= 20 && Btn_UnlockAll.activeInHierarchy)
		{
			Btn_UnlockAll.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Camera follow: the yaw eases toward the target's yaw, the goal point lies `distance` units
	/// behind the target along that yaw, and the position is lerped there at `deltaTime *
	/// followSpeed` while the camera keeps looking at the target.
	/// </summary>
	void LateUpdate()
	{
		if(moveTosecond){
			// Gains 0.2 per second, so from 1.5 it reaches the cap of 2 in about 2.5 s.
			if(followSpeed < 2)
				followSpeed += Time.deltaTime * 0.2f;
			float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y,target.eulerAngles.y,ref yVelocity, smooth);
			Vector3 lookAhead;
            lookAhead = target.transform.position;
			lookAhead+=Quaternion.Euler(0,yAngle,0) * new Vector3(0,0,-distance);
			transform.position = Vector3.Lerp(transform.position, lookAhead, Time.deltaTime * followSpeed);
			transform.LookAt(target.transform);
		}

	}
	/// <summary>
	/// Intro cutscene: slows time to 0.8, runs the enemy toward the player, starts camera following
	/// after 0.8 s and triggers the player's hit at 2.5 s. Invoke delays count in scaled time, so
	/// at 0.8 they take longer in real time.
	/// </summary>
	void OnCompleteAnimation(){
		if(StaticVariables.introShown)
			return;
		GetComponent<Animator>().enabled = false;
		Time.timeScale = 0.8f;
		print("Here");
		transform.LookAt(target.transform);
		enemy.SetBool("Run",true);
		Invoke("After",0.8f);
		Invoke("completeAnimRun",2.5f);
		// Moves the enemy's parent to its end point linearly over 3 s.
		iTween.MoveTo(enemy.transform.parent.gameObject,iTween.Hash("x",-3.65f,"y",29.879f,"z",18.077f,"easetype","linear","Time",3));
	}
	void After(){
		moveTosecond = true;

	}
	void completeAnimRun(){
		player.SetTrigger("Hit");
		StartCoroutine("OffRun");
	}
	/// <summary>
	/// Stops the enemy's run, then after 0.3 s more slows time to 0.2, plays the death, and sends
	/// the camera back to the default anchor at a slower follow speed.
	/// </summary>
	IEnumerator OffRun(){
		yield return new WaitForSeconds(0.4f);
		enemy.SetBool("Run",false);
		yield return new WaitForSeconds(0.3f);
		Time.timeScale = 0.2f;
		enemy.SetTrigger("Dead");
		target = defaultTarget;
		followSpeed = 0.5f;
		// The story panel appears only the first time; later runs go straight to the menu page.
		if(PlayerPrefs.GetString("IntroTextShown")!="true"){
			Invoke("AfterDelay",1.8f);
		}else{
			OnStoryNextClick();
		}
		// Setting `introShown` here means `OnCompleteAnimation` returns early from now on and
		// later `Start` calls skip the intro.
		StaticVariables.introShown = true;
		increase = true;
	}
	void AfterDelay(){
		// Freezes the game while the story panel is shown; `Update` does not ease time back while
		// that panel is active.
		Time.timeScale = 0;
		storyUi.SetActive (true);
		PlayerPrefs.SetString("IntroTextShown","true");
	}
	public void OnStoryNextClick(){
		menuPage.gameObject.SetActive(true);
		menuPage.PlayAnimations(false);
	}
	/// <summary>
	/// `number` is the slot within the current theme, 0 to 4; only slots below the unlocked count
	/// are accepted. E.g. theme 1 with 8 levels unlocked accepts slots 0 to 2, meaning levels 5 to
	/// 7.
	/// </summary>
	public void OnLevels(int number){
		if(number < StaticVariables.unlockedLevels - 5 * StaticVariables.selectedThemeNumber){
			StaticVariables.selectedLevel = number + 5 * StaticVariables.selectedThemeNumber;
			SetLevelDetails(StaticVariables.selectedLevel);
		}
	}

	public void GamePlayButtonClick()
	{
		// Theme index 0 loads the scene named "Theme1"; the name is passed on through
		// `LevelProgress` and the "Loading" scene is opened first.
		LevelProgress.loadLevelName = "Theme" + (StaticVariables.selectedThemeNumber + 1);
		Application.LoadLevel("Loading");
	}
	/// <summary>
	/// Pops up the lock message for the locked theme in view with an overshooting scale, and
	/// shrinks it away again 2 s later.
	/// </summary>
	public void OnThemeLockClick(){
		if(displayingTheme == 1){
			theme2LockText.transform.localScale = Vector3.one;
			iTween.ScaleFrom(theme2LockText.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
			Invoke("AfterTheme1",2);
		}
		if(displayingTheme == 2){
			theme3LockText.transform.localScale = Vector3.one;
			iTween.ScaleFrom(theme3LockText.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
			Invoke("AfterTheme2",2);
		}
		if(displayingTheme == 3){
			theme4LockText.transform.localScale = Vector3.one;
			iTween.ScaleFrom(theme4LockText.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
			Invoke("AfterTheme3",2);
		}
	}
	void AfterTheme1(){
			iTween.ScaleTo(theme2LockText.gameObject,iTween.Hash("x",0,"y",0,"time",0.2f,"easetype",iTween.EaseType.easeInBack));

	}
	void AfterTheme2(){
		iTween.ScaleTo(theme3LockText.gameObject,iTween.Hash("x",0,"y",0,"time",0.2f,"easetype",iTween.EaseType.easeInBack));
	}
	void AfterTheme3(){
		iTween.ScaleTo(theme4LockText.gameObject,iTween.Hash("x",0,"y",0,"time",0.2f,"easetype",iTween.EaseType.easeInBack));
		
	}
	
	/// <summary>
	/// Changes the music before the lock check, then returns without selecting anything if the
	/// chosen theme's lock image is still showing.
	/// </summary>
	public void OnTheme(int number){
        AudioManager._instance.ChangeSound(AudioManager._instance.SelectionBg);

		Debug.Log(StaticVariables.unlockedLevels+"Levels are");
		if(number == 1 && theme2LockTex.gameObject.activeInHierarchy == true){
		 	return;
		}
		if(number == 2 && theme3Tex.gameObject.activeInHierarchy == true){
		 	return;
		}
		if(number == 3 && theme4Tex.gameObject.activeInHierarchy == true){
		 	return;
		}
		StaticVariables.selectedThemeNumber = number;
		displayingTheme = number;
		themeSelctionPage.PlayAnimations(true);
		// Picks a default level unless `Start` already chose one. With exactly (theme + 1) * 5
		// levels unlocked it picks the theme's last level; with more it picks the first; with
		// fewer it picks the highest unlocked. E.g. theme 1: 10 unlocked gives 9, 12 gives 5, 7
		// gives 6.
		if(!gotoLevelSelction){

			if(StaticVariables.unlockedLevels >= (StaticVariables.selectedThemeNumber + 1) * 5){

				if(StaticVariables.unlockedLevels == (StaticVariables.selectedThemeNumber + 1) * 5){
					StaticVariables.selectedLevel = StaticVariables.selectedThemeNumber * 5 + 4;
				}
				else 
					StaticVariables.selectedLevel = StaticVariables.selectedThemeNumber * 5;
			}else{
				StaticVariables.selectedLevel = StaticVariables.unlockedLevels - 1;
			}
		}else{
			gotoLevelSelction = false;
		}
		levelSelPage.gameObject.SetActive(true);
		levelSelPage.PlayAnimations(false);
		SetLevelDetailsFromThemeSel();
	}
	public void OnThemeBack(){
        AudioManager._instance.ChangeSound(AudioManager._instance.MenuBg);
		themeSelctionPage.PlayAnimations(true);
		menuPage.gameObject.SetActive(true);
		menuPage.PlayAnimations(false);
		preLevel.enabled = true;
		nextLevel.enabled = true;
        target = defaultTarget;
		
	}
	public void OnSettingsClick(){
		settingsPage.gameObject.SetActive(true);
		settingsPage.PlayAnimations(false);
		target = settingBtnTarget;
		menuPage.PlayAnimations (true);
	}
	public void OnSettingsHomeClick(){
		settingsPage.PlayAnimations(true);
		menuPage.gameObject.SetActive(true);
		menuPage.PlayAnimations(false);
        target = defaultTarget;
	}
	public void OnStoreClick(){
		menuPage.PlayAnimations(true);
		storePage.gameObject.SetActive(true);
		storePage.PlayAnimations(false);
		target = storeBtTargt;
	}
	public void OnStoreHomeClick(){
		storePage.PlayAnimations(true);
		menuPage.gameObject.SetActive(true);
		menuPage.PlayAnimations(false);
		target = defaultTarget;
		onfromUpgradePage = false;
	}

	
	/// <summary>
	/// Plays the enemy reaction and hit sounds and spawns both hit effects at `_partiPos`.
	/// </summary>
	public void HitParticles()
	{
        Debug.Log("Called");
        AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.enemyReaction1);
        AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.flipHit);

        Instantiate(_hitParticle1, _partiPos.position, Quaternion.identity);
        Instantiate(_hitParticle2, _partiPos.position, Quaternion.identity);
    }

	/// <summary>
	/// Opens theme selection at the theme holding the highest unlocked level; e.g. 12 unlocked
	/// selects level 11, which is theme 2, scrolled to x -1400.
	/// </summary>
	public void OnPlayClick(){
        if (StaticVariables.unlockedLevels > 5)
        {
			theme2LockText.gameObject.SetActive(false);
			theme2LockTex.gameObject.SetActive(false);
		}
		if(StaticVariables.unlockedLevels > 10){
			theme3LockText.gameObject.SetActive(false);
			theme3Tex.gameObject.SetActive(false);
		}
		if(StaticVariables.unlockedLevels > 15){
			theme4LockText.gameObject.SetActive(false);
			theme4Tex.gameObject.SetActive(false);
		}
        StaticVariables.selectedLevel = StaticVariables.unlockedLevels-1;
        displayingTheme = StaticVariables.selectedLevel / 5;
        menuPage.PlayAnimations(true);
		themeSelctionPage.gameObject.SetActive(true);
		scrollVal.GetComponent<RectTransform>().anchoredPosition = new Vector2(-displayingTheme * 700,0);
		themeSelctionPage.PlayAnimations(false);
		target = playBtnTarget;
		lastVal = -displayingTheme * 700;

        if(displayingTheme <0){
            displayingTheme = 0;
        }
        
		if(displayingTheme == 0)
		{
			preTheme.interactable = false;
		}else{
			preTheme.interactable = true;
		}
		if(displayingTheme == 3)
		{
			nextTheme.interactable = false;
		}else{
			nextTheme.interactable = true;
		}
	}
	/// <summary>
	/// Goes back to theme selection and sets the arrows from the selected level's theme, without
	/// moving the strip.
	/// </summary>
	public void LevelSelBackClick(){
		levelSelPage.PlayAnimations(true);
		themeSelctionPage.gameObject.SetActive(true);
		themeSelctionPage.PlayAnimations(false);
		target = playBtnTarget;
		displayingTheme = StaticVariables.selectedLevel / 5;
		if(displayingTheme == 0){
			preTheme.interactable = false;
		}else{
			preTheme.interactable = true;
		}
		if(displayingTheme == 3){
			nextTheme.interactable = false;
		}else{
			nextTheme.interactable = true;
		}
	}
	public void LevelSelHomeClick(){
		levelSelPage.PlayAnimations(true);
		menuPage.gameObject.SetActive(true);
		menuPage.PlayAnimations(false);
		target = defaultTarget;
	}
	/// <summary>
	/// Shifts the strip 700 to the right, which shows the panel with the lower index; the arrow
	/// disabled at index 1 is `preTheme`.
	/// </summary>
	public void NextThemeClicked(){
		nextTheme.interactable = true;
		lastVal += 700;
		if(displayingTheme == 1){
			preTheme.interactable = false;
		}
		if(displayingTheme > 0)
			displayingTheme--;
		iTween.MoveTo(scrollVal.gameObject, iTween.Hash("x",lastVal, "easetype", iTween.EaseType.linear, "islocal",true, "time", 0.5f));
	
	}
	/// <summary>
	/// Shifts the strip 700 to the left toward higher indexes; `nextTheme` is disabled when leaving
	/// index 2, so 3 is the last panel reachable.
	/// </summary>
	public void PrevThemeClicked(){
		preTheme.interactable = true;
		lastVal -= 700;
		if(displayingTheme == 2){
			nextTheme.interactable = false;
		}
		if(displayingTheme < 3)
		displayingTheme++;
		iTween.MoveTo(scrollVal.gameObject, iTween.Hash("x",lastVal, "easetype", iTween.EaseType.linear, "islocal",true, "time", 0.5f));

	}
	/// <summary>
	/// Opens upgrades with the current tab and its first item selected; the player switches to its
	/// standing idle pose for the close-up.
	/// </summary>
	public void OnUpgradePageClick(){
		upgradePage.gameObject.SetActive(true);
		upgradePage.PlayAnimations(false);
		levelSelPage.PlayAnimations(true);
		target = upgradeTarget;
		player.SetBool("GoStandIdle",true);
		OnUpgradeClcik(1);
	}
	public void OnUpgradePageHomeClick(){
		player.SetBool("GoStandIdle",false);
		upgradePage.PlayAnimations(true);
		menuPage.gameObject.SetActive(true);
		menuPage.PlayAnimations(false);
		target = defaultTarget;
	}
	public void OnUpgradePageStoreClick(){
		upgradePage.PlayAnimations(true);
	}
	/// <summary>
	/// Returns to the upgrade page reset to the tattoo tab when the store was opened from there,
	/// otherwise to the main menu.
	/// </summary>
	public void OnStoreBack(){
		if(onfromUpgradePage == true){
			target = upgradeTarget;
			upgradePage.gameObject.SetActive(true);
			upgradePage.PlayAnimations(false);
			onfromUpgradePage = false;
			target = upgradeTarget;
			player.SetBool("GoStandIdle",true);
			OnTatooSelection();
			OnUpgradeClcik(1);
			storePage.PlayAnimations(true);
		}else
			OnStoreHomeClick();
	}
	/// <summary>
	/// Each tab handler returns early if its tab is already shown; otherwise it pops all five slots
	/// in from zero scale, swaps their sprites, and selects item 1.
	/// </summary>
	public void OnJacketSelection(){
		if(_currentUpgradePage == upgradePageList.jackets)
			return;
		for(int i = 0; i < 5 ; i++){
			upgradeElements[i].gameObject.transform.localScale = Vector3.zero;
			iTween.ScaleTo(upgradeElements[i].gameObject,iTween.Hash("x",1,"y",1,"easetype",iTween.EaseType.easeOutBack,"time",0.5f,"delay",0));
			upgradeElements[i].sprite = jacketUpgrades[i];
		}
		watchtounlockbtn.SetActive(false);
		_currentUpgradePage = upgradePageList.jackets;
		OnUpgradeClcik(1);
	}
	public void OnGlouseSelection(){
		if(_currentUpgradePage == upgradePageList.glouses)
			return;
		for(int i = 0; i < 5 ; i++){
			upgradeElements[i].gameObject.transform.localScale = Vector3.zero;
			iTween.ScaleTo(upgradeElements[i].gameObject,iTween.Hash("x",1,"y",1,"easetype",iTween.EaseType.easeOutBack,"time",0.5f,"delay",0));
			upgradeElements[i].sprite =  glouseUpgrades[i];
		}
		watchtounlockbtn.SetActive(false);
		_currentUpgradePage = upgradePageList.glouses;
		OnUpgradeClcik(1);
	}
	public void OnTatooSelection(){
		if(_currentUpgradePage == upgradePageList.tattoos)
			return;
		for(int i = 0; i < 5 ; i++){
			upgradeElements[i].gameObject.transform.localScale = Vector3.zero;
			iTween.ScaleTo(upgradeElements[i].gameObject,iTween.Hash("x",1,"y",1,"easetype",iTween.EaseType.easeOutBack,"time",0.5f,"delay",0));
			upgradeElements[i].sprite = tatooUpgrades[i];
		}
		videocount.text = PlayerPrefs.GetInt(MyGamePrefs.videocount).ToString();

		// Only the tattoo tab shows the watch-to-unlock button, and it refreshes the
		// remaining-video count first.
		watchtounlockbtn.SetActive(true);
		_currentUpgradePage = upgradePageList.tattoos;
		OnUpgradeClcik(1);
	}
	public void OnStrengthSelection(){
		if(_currentUpgradePage == upgradePageList.strength)
			return;
		for(int i = 0; i < 5 ; i++){
			upgradeElements[i].gameObject.transform.localScale = Vector3.zero;
			iTween.ScaleTo(upgradeElements[i].gameObject,iTween.Hash("x",1,"y",1,"easetype",iTween.EaseType.easeOutBack,"time",0.5f,"delay",0));
			upgradeElements[i].sprite = bodyUpgrades[i];
		}
		watchtounlockbtn.SetActive(false);
		_currentUpgradePage = upgradePageList.strength;
		OnUpgradeClcik(1);
	}
	void OnUpgradeClcik(){
		SetUpgrades(1);
		_menuUnlock.selectedItem = 1;
		_menuUnlock.CheckUpdatesForCharacter();
	}
	public void OnUpgradeClcik(int number){
		// Fill grows by 0.2 per item on top of a base of 0.2; item 1 gives 0.4 and item 4 gives
		// 1.0.
		upgradeFill.fillAmount = 0.2f + 0.2f * number;
		SetUpgrades(number);
		_menuUnlock.selectedItem = number;
		_menuUnlock.CheckUpdatesForCharacter();
	}

	/// <summary>
	/// Crossfades the settings image out and the credits text in over 0.5 s, holds, then fades back
	/// after 1.5 s; the flag ignores clicks until the reverse fade has started.
	/// </summary>
	public void OnCreditsClick(){
		if(!creditClicked){
			creditClicked = true;
			iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",1,"time",0.5f,"Easetype",iTween.EaseType.linear, "ONUPDATE","FadeSettingPage"));
			Invoke("tweenOver",1.5f);
		}
		
	}
	public void OnSoundClick(){
		if(AudioListener.volume == 0 ){
			AudioListener.volume = 1;
			soundTarget.sprite = soundOff;
			StaticVariables.soundVal = false;
		}else{
			AudioListener.volume = 0;
			soundTarget.sprite = soundOn;
			StaticVariables.soundVal = true;
		}
		
	}
	/// <summary>
	/// Called by name from iTween with a value from 0 to 1; e.g. 0.25 gives the settings image
	/// alpha 0.75 and the credits alpha 0.25.
	/// </summary>
	void FadeSettingPage(float val){
		settignImage.color = new Color(1,1,1,1 - val);
		CreditText.color = new Color(1,1,1,val);
	}
	void tweenOver(){
		iTween.ValueTo(gameObject, iTween.Hash("from",1,"to",0,"time",0.5f,"Easetype",iTween.EaseType.linear, "ONUPDATE","FadeSettingPage"));
		creditClicked = false;
	}
	/// <summary>
	/// `prevLevel` is disabled on the first level of a group; `nextLevel` is disabled on the last
	/// level of a group or on the highest unlocked level.
	/// </summary>
	private void SetLevelDetailsFromThemeSel()
	{
		if (StaticVariables.selectedLevel % 5 == 0)
		{
			preLevel.interactable = false;
		}else{
			preLevel.interactable = true;
		}
		if(StaticVariables.selectedLevel % 5 == 4 || (StaticVariables.selectedLevel + 1) == StaticVariables.unlockedLevels ){
			nextLevel.interactable = false;
		}else{
			nextLevel.interactable = true;
		}

		for (int i = 0; i < 3; i++)
		{
			stars[i].enabled = false;
		}
		int relativeNumber = StaticVariables.selectedLevel - StaticVariables.selectedThemeNumber * 5;

		Debug.Log("CameInside" + relativeNumber);

		
		levelNo.text = string.Empty + (relativeNumber + 1).ToString();
		// Each star entry is parsed as a number of stars; it must not exceed the length of
		// `stars`.
		int noStars = int.Parse(StaticVariables.unlockedStars[StaticVariables.selectedLevel].ToString());
		for (int i = 0; i < noStars; i++)
		{
			stars[i].enabled = true;
			stars[i].gameObject.transform.localScale = Vector3.one;
			iTween.ScaleFrom(stars[i].gameObject,iTween.Hash("x",0,"y",0,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.spring));
		}
		SetTextsForLevels(StaticVariables.selectedLevel);
		playFromLevelSel.interactable = true;
		playText.gameObject.SetActive(true);
	}
	/// <summary>
	/// Shows target, time, hits and reward for the level from `_menuUnlock.levels`, then springs
	/// the info box and the play button in from zero scale.
	/// </summary>
	void SetTextsForLevels(int number){
		_levelInfoTexts[0].text = string.Empty + _menuUnlock.levels[number].target;
		_levelInfoTexts[1].text = string.Empty + _menuUnlock.levels[number].time;
		_levelInfoTexts[2].text = string.Empty + _menuUnlock.levels[number].hits;
		_levelInfoTexts[3].text = string.Empty + _menuUnlock.levels[number].reward;
		
		_levelInfoTexts[0].transform.parent.gameObject.transform.localScale = Vector3.one;
		levelInfoPlay.gameObject.transform.localScale = Vector3.one;
		iTween.ScaleFrom(levelInfoPlay.gameObject,iTween.Hash("x",0,"y",0,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.spring));
		iTween.ScaleFrom(_levelInfoTexts[0].transform.parent.gameObject,iTween.Hash("x",0,"y",0,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.spring));
	}
	/// <summary>
	/// Shows the price of the item from the cost array for the current tab. On the jacket tab, item
	/// 1 has no price and shows the buy button only when the second character of `unlockedJackets`
	/// is '1'; other jacket items keep the buy button's current state.
	/// </summary>
	void SetUpgrades(int number){
		switch(_currentUpgradePage){
		case upgradePageList.glouses:
			upgradeCost.text = _menuUnlock.glousesCosts[number].ToString();
			Btn_Buy.gameObject.SetActive(true);
			break;
		case upgradePageList.jackets:
			if(number == 1)
			{
				if(StaticVariables.unlockedJackets[1] == '1')
				{
					upgradeCost.text = string.Empty;
					Btn_Buy.gameObject.SetActive(true);
					print("Am here");
				}else{
					Btn_Buy.gameObject.SetActive(false);
					print("Am here");
				}
					
			}
			else{
				upgradeCost.text = _menuUnlock.jacketCosts[number].ToString();
			}
			break;
		case upgradePageList.strength:
			Btn_Buy.gameObject.SetActive(true);
			upgradeCost.text = _menuUnlock.strengthCosts[number].ToString();
			break;
		case upgradePageList.tattoos:
			Btn_Buy.gameObject.SetActive(true);
			upgradeCost.text = _menuUnlock.tatooCosts[number].ToString();
			break;
		}
	}
	/// <summary>
	/// Next and previous only move one index within the unlocked range; `SetLevelDetails` then
	/// refuses moves below the current theme's first level.
	/// </summary>
	public void OnLevelNextButton()
	{	
		if((StaticVariables.selectedLevel + 1) < StaticVariables.unlockedLevels){
			int levelToLoad = StaticVariables.selectedLevel+1;
			SetLevelDetails(levelToLoad);
		}
	}

	public void OnLevelPrevButton()
	{
		if(StaticVariables.selectedLevel > 0){
			int levelToLoad = StaticVariables.selectedLevel-1;
			SetLevelDetails(levelToLoad);
		}
	}
	/// <summary>
	/// Sets the level buttons, and when `number` falls inside the current theme, makes it the
	/// selection and refreshes the label, stars and info. E.g. theme 1 and level 7 give slot 2,
	/// shown as "3".
	/// </summary>
	private void SetLevelDetails(int number){
		if(number < StaticVariables.selectedThemeNumber * 5){
			return;
		}
		// Levels 4, 9 and 14 end themes 0 to 2, so `nextLevel` is disabled there.
		if(number == 4 || number == 9 || number == 14){
			nextLevel.interactable = false;
		}else if(number % 5 == 0){
			preLevel.interactable = false;
		}else{
			preLevel.interactable = true;
		}
		if((number + 1) == StaticVariables.unlockedLevels){
			nextLevel.interactable = false;
		}
		else if(number != 4 && number != 9 && number != 14){
			nextLevel.interactable = true;
		}
		
		for(int i = 0; i < 5; i++ )
		{
			
			if(i == number -  StaticVariables.selectedThemeNumber * 5 ){
				levelNo.text = string.Empty + (i+1).ToString();
				StaticVariables.selectedLevel = number;
				levelNo.transform.parent.gameObject.transform.localScale = Vector3.one;
				iTween.ScaleFrom(levelNo.transform.parent.gameObject,iTween.Hash("x",0,"y",0,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeInOutBounce));
				int noStars =int.Parse(StaticVariables.unlockedStars[number].ToString());
				for(int j = 0; j < 3; j++){
					stars[j].enabled = false;
				}
				for(int j = 0; j < noStars; j++){
					stars[j].enabled = true;
					stars[j].gameObject.transform.localScale = Vector3.one;
					iTween.ScaleFrom(stars[j].gameObject,iTween.Hash("x",0,"y",0,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.spring));
				}
				SetTextsForLevels(number);
				playFromLevelSel.interactable = true;
				playText.gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Hardware back button: acts according to `_currentPage`, opening the exit popup from the main
	/// menu and otherwise running the same handler as that page's back or home button.
	/// </summary>
	public void OnBackButton(){
		switch(_currentPage){
		case Pages.Menu:
			exitPopUp.SetActive(true);
			menuPage.PlayAnimations(true);
			break;
		case Pages.LevlSelection:
			LevelSelBackClick();
			break;
		case Pages.Settings:
			OnSettingsHomeClick();
			break;
		case Pages.Store:
			OnStoreHomeClick();
			break;
		case Pages.ThemeSelection:
			OnThemeBack();
			break;
		case Pages.Upgrades:
			OnUpgradePageHomeClick();
			break;
		}
	}
}
