/*
 * Plays the opening and closing animations of one menu panel, mostly through iTween. OnEnable
 * records each button's anchored position and collapses the title background fill, bottom bar,
 * title and buttons, while Start and OnDisable set every text to zero alpha; a caller then runs
 * PlayAnimations, which picks a routine by _page. Opening routines store the page in
 * MenuManager._instance._currentPage and schedule delayed tweens that restore scales, slide the
 * bar in, and drive the FillAmount, ChangeAlphaVal and ChangeAlphaVal1 callbacks. Closing routines
 * compress these, fire the bgBoard Animator's Reverse trigger and schedule After, whose
 * deactivation lets OnDisable reset the buttons for the next opening.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Page identifiers; PlayAnimations switches on them and the opening routines write them into
/// MenuManager._instance._currentPage.
/// </summary>
public enum Pages { Menu, Settings, Store,levelComplete, levelFail, Upgrades, LevlSelection, ThemeSelection, coinStore };
public class ForMenuAnimations : MonoBehaviour
{

    /// <summary>
    /// Chooses which opening and closing routines PlayAnimations runs; ThemeSelection and Upgrades
    /// also make OnEnable record pos1.
    /// </summary>
    public Pages _page;

    public Image title;
    public Image titleBG;
    public Image bgBoard;
    public GameObject[] buttons;
    public GameObject[] texts;
    public GameObject downBar;
    public bool reverse;
    /// <summary>
    /// Anchored positions of the buttons, indexed like buttons, captured in OnEnable and written
    /// back in OnDisable, so OnDisable relies on OnEnable having filled it.
    /// </summary>
    Vector3[] pos;
    /// <summary>
    /// Bottom bar's anchored position, recorded only while pos1.y is still 0; OnUpgradePageCall
    /// slides the bar from local y 0 back to it.
    /// </summary>
    public Vector2 pos1;
    public Vector2 pos2;
    /// <summary>
    /// Static, so the count of Upgrades openings is shared by every instance and survives panel
    /// deactivation; it is reset only when the popup is shown.
    /// </summary>
    public static int UpgradePageCount = 0;
    /// <summary>
    /// Static count of ThemeSelection openings across all instances; every fifth one calls
    /// NativePopUp.myScript.UnLockAllLevels.
    /// </summary>
    public static int UpgradePageCountUlAllL = 0;
    /// <summary>
    /// Shown by OnUpgradePageCall on a counted fifth visit and hidden again by
    /// OnUpgradePageReverse.
    /// </summary>
    public GameObject UpgaradePopUp;

    /// <summary>
    /// Runs on every activation, so each opening starts from the same collapsed state regardless of
    /// where a previous closing stopped.
    /// </summary>
    void OnEnable()
    {
        // pos is rebuilt on each enable and read before any tween moves the buttons, so its length
        // always matches buttons at that moment.
        pos = new Vector3[buttons.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            pos[i] = buttons[i].GetComponent<RectTransform>().anchoredPosition;

        }
        // Collapsed start state: FillAmount later raises the fill from 0 to 1, and downBar and
        // title grow back from zero scale; title, titleBG and downBar may be left unassigned here.
        if (titleBG != null)
         titleBG.fillAmount = 0;
        if (downBar != null)
            downBar.transform.localScale = Vector3.zero;
        if (title != null)
            title.transform.localScale = Vector3.zero;
        for (int i = 0; i < buttons.Length; i++)
        {
            // Zero width at full height; opening tweens set x (and most also y) back to 1, so the
            // buttons unfold sideways.
            buttons[i].transform.localScale = new Vector3(0, 1, 0);
        }

        // Only these two pages record pos1 and pos2, and only while pos1.y is 0, so the first
        // values taken are kept even after OnUpgradePageReverse has tweened the bar to local y 0.
        if (_page == Pages.ThemeSelection || _page == Pages.Upgrades)
        {
            if (pos1.y == 0)
            {
                pos1 = downBar.GetComponent<RectTransform>().anchoredPosition;
                if (title != null)
                    pos2 = title.GetComponent<RectTransform>().anchoredPosition;
            }
        }
    }

    /// <summary>
    /// Start runs once per component, so texts are hidden here for the first showing and in
    /// OnDisable for later ones; ChangeAlphaVal then fades them in.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < texts.Length; i++)
        {
            Color c = texts[i].GetComponent<Text>().color;
            texts[i].GetComponent<Text>().color = new Color(c.r, c.g, c.b, 0);
        } 
    }

    /// <summary>
    /// Puts every button back to scale 1 at the position recorded in OnEnable, and clears text
    /// alpha to 0 so the next opening fades the texts in from invisible.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].transform.localScale = new Vector3(1, 1, 1);
            buttons[i].GetComponent<RectTransform>().anchoredPosition = pos[i];
        }
        for (int i = 0; i < texts.Length; i++)
        {
            Color c = texts[i].GetComponent<Text>().color;
            texts[i].GetComponent<Text>().color = new Color(c.r, c.g, c.b, 0);
        } 

    }

    /// <summary>
    /// Entry point for other code: reverse true selects the closing routine and false the opening
    /// one. levelComplete and levelFail ignore reverse and always run their opening routine.
    /// </summary>
    public void PlayAnimations(bool reverse)
    {
        switch (_page)
        {
            case Pages.Menu:
                if (reverse)
                    OnMenuPageReverse();
                else
                    OnMenuPageCall();
                break;

            case Pages.Settings:
                if (reverse)
                    OnSettingsPageReverse();
                else
                    OnSettingsPageCall();
                break;
            case Pages.Store:
                if (reverse)
                    OnStorePageReverse();
                else
                    OnStorePageCall();
                break;
            case Pages.ThemeSelection:
                if (reverse)
                    OnThemeSelctionBack();
                else
                    OnThemeSelctionCall();
                break;
            case Pages.LevlSelection:
                if (reverse)
                    OnLevelSelPageReverse();
                else
                    OnLevelSelPageCall();
                break;
            case Pages.Upgrades:
                if (reverse)
                    OnUpgradePageReverse();
                else
                    OnUpgradePageCall();
                break;
            case Pages.levelComplete:
                OnLevelCompleteCall();
                break;
            case Pages.levelFail:
                OnLevelFailCall();
                break;
            case Pages.coinStore:
                if (reverse)
                    OnCoinPageReverse();
                else
                    OnCoinPageCall();
                break;

        }
    }

    /// <summary>
    /// Coin store opening, in seconds after the call: buttons grow and texts fade in from 1.0 to
    /// 2.0, the bar rises from local y 0 over 1.0 to 2.2 and pops to full scale at 1.5 to 1.6, and
    /// the title background fills from 1.5 to 2.0.
    /// </summary>
    void OnCoinPageCall()
    {
        MenuManager._instance._currentPage = Pages.coinStore;
        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 1, "y", 1,  "delay",1.5f, "islocal", true, "time", 0.1, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,
                                                "onupdate", "FillAmount", "time", 0.5f, "delay", 1.5f, "easeType", iTween.EaseType.linear));
        for (int i = 0; i < buttons.Length; i++)
        {

            iTween.ScaleTo(buttons[i].gameObject, iTween.Hash("x", 1, "y", 1, "delay", 1f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutQuint));
        }
        // MoveFrom tweens the bar from local y 0 back to its current position, so the position set
        // in the scene is where it comes to rest.
        iTween.MoveFrom(downBar.gameObject, iTween.Hash("y", 0, "delay", 1, "time", 1.2f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.ValueTo(gameObject, iTween.Hash(
                                         "from", 0, "to", 1,
                                         "onupdate", "ChangeAlphaVal", "time", 1, "delay", 1f));

    }

    /// <summary>
    /// Closing pattern shared by the Settings, Store, LevlSelection and ThemeSelection closings:
    /// bar, fill and text alpha collapse over 0.3 s, buttons shrink from 0.2 s to 0.5 s, and the
    /// panel deactivates at 0.8 s.
    /// </summary>
    void OnCoinPageReverse()
    {
        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 0, "y", 0,  "delay", 0, "islocal", true, "time", 0.3, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,
                                                "onupdate", "FillAmount", "time", 0.3, "easeType", iTween.EaseType.linear));


        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,
                                                "onupdate", "ChangeAlphaVal", "time", 0.3));

        // The 0.8 s Invoke leaves time for the bgBoard Reverse animation and the 0.5 s of button
        // tweens before After deactivates the object.
        bgBoard.GetComponent<Animator>().SetTrigger("Reverse");
        Invoke("After", 0.8f);

        for (int i = 0; i < buttons.Length; i++)
        {

            iTween.ScaleTo(buttons[i].gameObject, iTween.Hash("x", 0, "y", 0, "delay", 0.2f, "islocal", true, "time", 0.3, "easetype", iTween.EaseType.easeOutQuint));
        }
    }

    /// <summary>
    /// Opening for the level-complete panel; PlayAnimations never calls OnLevelCompleteReverse, so
    /// this page has no closing animation.
    /// </summary>
    void OnLevelCompleteCall()
    {
        // Restores normal time first: Invoke and iTween's default timing use scaled time, so with
        // timeScale at 0 none of the delayed steps below would advance.
        Time.timeScale = 1;
        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 1, "y", 1, "delay", 0.8f, "islocal", true, "time", 0.1, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,
                                                "onupdate", "FillAmount", "time", 0.5f, "delay", 1,  "easeType", iTween.EaseType.linear));

        for (int i = 0; i < buttons.Length; i++)
        {
            iTween.ScaleTo(buttons[1].gameObject, iTween.Hash("x", 1, "y", 1, "delay", 0.5f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuint));
        }
        // buttons[0] starts growing at 2 s, after the bar's rise (0.2 to 1.2 s), its pop (0.8 s)
        // and the fill (1.0 to 1.5 s) have finished.
        iTween.ScaleTo(buttons[0].gameObject, iTween.Hash("x", 1, "y", 1, "delay", 2f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuint));
        iTween.MoveFrom(downBar.gameObject, iTween.Hash("y", 0, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.ValueTo(gameObject, iTween.Hash(
                                         "from", 0, "to", 1, 
                                         "onupdate", "ChangeAlphaVal", "time", 1, "delay", 1));


    }

    void OnLevelCompleteReverse()
    {

    }

    /// <summary>
    /// Level-fail opening: the board is forced to zero scale and grows from 1.2 to 1.7 s, the bar
    /// rises from y 0 over 1.0 to 1.8 s and pops in at 1.5 s, the fill runs 1.5 to 2.3 s, and
    /// buttons[0] grows from 2.25 s; texts are not faded here.
    /// </summary>
    void OnLevelFailCall()
    {
        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 1, "y", 1, "delay", 1.5f, "islocal", true, "time", 0.1, "easetype", iTween.EaseType.easeOutQuint));
        bgBoard.gameObject.transform.localScale = Vector3.zero;
        iTween.ScaleTo(bgBoard.gameObject, iTween.Hash("x", 1, "y", 1, "delay", 1.2f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,
                                              "onupdate", "FillAmount", "time", 0.8f, "delay", 1.5f, "easeType", iTween.EaseType.linear));

        iTween.ScaleTo(buttons[0].gameObject, iTween.Hash("x", 1, "y", 1, "delay", 2.25f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutQuint));

        Invoke("AfterVIew", 1.8f);
        iTween.MoveFrom(downBar.gameObject, iTween.Hash("y", 0, "delay", 1, "time", 0.8f, "easetype", iTween.EaseType.linear, "islocal", true));
    }

    void AfterVIew()
    {
    }
    void OnLevelFailReverse()
    {

    }
    /// <summary>
    /// ValueTo callback for the menu title: keeps its RGB and sets alpha to the tweened value;
    /// title must be assigned.
    /// </summary>
    void ChangeAlphaVal1(float Val)
    {
        title.color = new Color(title.color.r, title.color.g, title.color.b, Val);
    }

    /// <summary>
    /// ValueTo callback used by every page to sweep the title background's fill; titleBG may be
    /// unassigned, in which case nothing happens.
    /// </summary>
    void FillAmount(float Val)
    {
        if (titleBG != null) titleBG.fillAmount = Val;
    }

    /// <summary>
    /// Main menu opening: the title starts transparent at 1.25 scale and fades in from 0.8 to 1.3
    /// s, the background fill jumps to full in 0.1 s at 0.8 s, and buttons widen from 2.0 to 2.8 s;
    /// the title stays at 1.25 scale.
    /// </summary>
    public void OnMenuPageCall()
    {
		
        // The GPlus button is only touched when AdsManager.myScript exists; this is the only
        // routine here that shows it, while the other pages hide it.
        if (AdsManager.myScript != null)
        {
            AdsManager.ShowGPlusBtn();

        }
        MenuManager._instance._currentPage = Pages.Menu;
        title.color = new Color(1, 1, 1, 0);
        title.enabled = true;
        title.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,
                                      "onupdate", "ChangeAlphaVal1", "time", 0.5f,
                                      "delay", 0.8f,
                                      "easeType", iTween.EaseType.linear));

        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,
                                              "onupdate", "FillAmount", "time", 0.1f,
                                              "delay", 0.8f, "easeType", iTween.EaseType.linear));

        for (int i = 0; i < buttons.Length; i++)
        {
            // Only x is tweened, because OnEnable already left y at 1.
            iTween.ScaleTo(buttons[i].gameObject, iTween.Hash("x", 1, "delay", 2f, "islocal", true, "time", 0.8f, "easetype", iTween.EaseType.easeOutQuint));
        }
    }

    /// <summary>
    /// Menu closing: buttons collapse to zero width with an ease-in-back over 0.5 s, the title
    /// disappears at once, and After deactivates the panel just as the button tweens end.
    /// </summary>
    public void OnMenuPageReverse()
    {
		if (AdsManager.myScript != null)
        {
            AdsManager.HideGPlusBtn();

        }
        for (int i = 0; i < buttons.Length; i++)
        {
            iTween.ScaleTo(buttons[i].gameObject, iTween.Hash("x", 0f, "delay", 0, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
        }
        title.enabled = false;
        Invoke("After", 0.5f);
    }

    /// <summary>
    /// Scheduled by the closing routines; deactivation triggers OnDisable, which resets buttons and
    /// texts for the next opening.
    /// </summary>
    void After()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Opening shared in shape by Settings, Store, LevlSelection and ThemeSelection: buttons grow
    /// 0.5 to 1.5 s, the bar rises from y 0 over 0.2 to 1.2 s and pops to full scale at 0.8 s, the
    /// fill runs 1.0 to 1.5 s and texts fade in 1.0 to 2.0 s.
    /// </summary>
    void OnSettingsPageCall()
    {
        MenuManager._instance._currentPage = Pages.Settings;
        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 1, "y", 1,  "delay", 0.8f, "islocal", true, "time", 0.1, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,
                                                "onupdate", "FillAmount", "time", 0.5f, "delay", 1, "easeType", iTween.EaseType.linear));
        for (int i = 0; i < buttons.Length; i++)
        {

            iTween.ScaleTo(buttons[i].gameObject, iTween.Hash("x", 1, "y", 1, "delay", 0.5f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutQuint));
        }
        iTween.MoveFrom(downBar.gameObject, iTween.Hash("y", 0, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.ValueTo(gameObject, iTween.Hash(
                                         "from", 0, "to", 1, 
                                         "onupdate", "ChangeAlphaVal", "time", 1, "delay", 1));

    }

    /// <summary>
    /// Same closing as the coin store, with the same timings.
    /// </summary>
    void OnSettingsPageReverse()
    {
        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 0, "y", 0, "delay", 0, "islocal", true, "time", 0.3, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,
                                                "onupdate", "FillAmount", "time", 0.3, "easeType", iTween.EaseType.linear));


        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,
                                                "onupdate", "ChangeAlphaVal", "time", 0.3));

        bgBoard.GetComponent<Animator>().SetTrigger("Reverse");
        Invoke("After", 0.8f);

        for (int i = 0; i < buttons.Length; i++)
        {

            iTween.ScaleTo(buttons[i].gameObject, iTween.Hash("x", 0, "y", 0, "delay", 0.2f, "islocal", true, "time", 0.3, "easetype", iTween.EaseType.easeOutQuint));
        }


    }

    /// <summary>
    /// ValueTo callback that applies one alpha to every text, keeping each text's own RGB; used for
    /// both fading in and fading out.
    /// </summary>
    void ChangeAlphaVal(float val)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            Color c = texts[i].GetComponent<Text>().color;
            texts[i].GetComponent<Text>().color = new Color(c.r, c.g, c.b, val);
        }
    }




    /// <summary>
    /// Level selection opening hides the GPlus button, then uses the common opening timings.
    /// </summary>
    void OnLevelSelPageCall()
    {

        if (AdsManager.myScript != null)
        {
            AdsManager.HideGPlusBtn();

        }
        MenuManager._instance._currentPage = Pages.LevlSelection;
        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 1, "y", 1, "delay", 0.8f, "islocal", true, "time", 0.1, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,
                                                "onupdate", "FillAmount", "time", 0.5f, "delay", 1, "easeType", iTween.EaseType.linear));
        for (int i = 0; i < buttons.Length; i++)
        {

            iTween.ScaleTo(buttons[i].gameObject, iTween.Hash("x", 1, "y", 1, "delay", 0.5f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutQuint));
        }
        iTween.MoveFrom(downBar.gameObject, iTween.Hash("y", 0, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.ValueTo(gameObject, iTween.Hash(
                                         "from", 0, "to", 1, 
                                         "onupdate", "ChangeAlphaVal", "time", 1, "delay", 1));

    }

    /// <summary>
    /// Level selection closing also hides the GPlus button before the common closing.
    /// </summary>
    void OnLevelSelPageReverse()
    {
        if (AdsManager.myScript != null)
        {
            AdsManager.HideGPlusBtn();
        }
        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 0, "y", 0, "delay", 0, "islocal", true, "time", 0.3, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,
                                                "onupdate", "FillAmount", "time", 0.3, "easeType", iTween.EaseType.linear));


        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,
                                                "onupdate", "ChangeAlphaVal", "time", 0.3));

        bgBoard.GetComponent<Animator>().SetTrigger("Reverse");
        Invoke("After", 0.8f);

        for (int i = 0; i < buttons.Length; i++)
        {

            iTween.ScaleTo(buttons[i].gameObject, iTween.Hash("x", 0, "y", 0, "delay", 0.2f, "islocal", true, "time", 0.3, "easetype", iTween.EaseType.easeOutQuint));
        }
    }


    /// <summary>
    /// Store opening records the page and runs the common opening timings without touching the
    /// GPlus button.
    /// </summary>
    void OnStorePageCall()
    {
        MenuManager._instance._currentPage = Pages.Store;
        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 1, "y", 1, "delay", 0.8f, "islocal", true, "time", 0.1, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,
                                                "onupdate", "FillAmount", "time", 0.5f, "delay", 1, "easeType", iTween.EaseType.linear));
        for (int i = 0; i < buttons.Length; i++)
        {

            iTween.ScaleTo(buttons[i].gameObject, iTween.Hash("x", 1, "y", 1, "delay", 0.5f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutQuint));
        }
        iTween.MoveFrom(downBar.gameObject, iTween.Hash("y", 0, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.ValueTo(gameObject, iTween.Hash(
                                         "from", 0, "to", 1, 
                                         "onupdate", "ChangeAlphaVal", "time", 1, "delay", 1));

    }

    void OnStorePageReverse()
    {
        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 0, "y", 0, "delay", 0, "islocal", true, "time", 0.3, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,
                                                "onupdate", "FillAmount", "time", 0.3, "easeType", iTween.EaseType.linear));


        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,
                                                "onupdate", "ChangeAlphaVal", "time", 0.3));

        bgBoard.GetComponent<Animator>().SetTrigger("Reverse");
        Invoke("After", 0.8f);

        for (int i = 0; i < buttons.Length; i++)
        {

            iTween.ScaleTo(buttons[i].gameObject, iTween.Hash("x", 0, "y", 0, "delay", 0.2f, "islocal", true, "time", 0.3, "easetype", iTween.EaseType.easeOutQuint));
        }
    }


    /// <summary>
    /// Upgrades opening: the bar is placed at local y 0 and moved to pos1 between 0.8 and 1.6 s,
    /// popping to full scale at 1.0 s; the fill runs 1.5 to 1.8 s and texts fade 1.0 to 2.0 s.
    /// </summary>
    void OnUpgradePageCall()
    {
            AdsManager.HideGPlusBtn();
        MenuManager._instance._currentPage = Pages.Upgrades;

        // Worked example: with unlockedLevels at 3 or more, visits 1 to 4 only count, and visit 5
        // shows the popup and resets the count to 0; with fewer levels the count is not reset at
        // 5.
        UpgradePageCount++;
        if (UpgradePageCount == 5)
        {
            if (StaticVariables.unlockedLevels >= 3)
            {
                UpgaradePopUp.gameObject.SetActive(true);
                UpgradePageCount = 0;
            }
        }
        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 1, "y", 1, "delay", 1, "islocal", true, "time", 0.1, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,
                                                "onupdate", "FillAmount", "time", 0.3f, "delay", 1.5f, "easeType", iTween.EaseType.linear));
        for (int i = 0; i < buttons.Length; i++)
        {

            iTween.ScaleTo(buttons[i].gameObject, iTween.Hash("x", 1, "y", 1, "delay", 0.5f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutQuint));
        }
        // Setting the bar to (pos1.x, 0) before MoveTo makes the slide start from the same point
        // every time, regardless of where the previous closing left it.
        downBar.transform.localPosition = new Vector2(pos1.x, 0);
        iTween.MoveTo(downBar.gameObject, iTween.Hash("x", pos1.x, "y", pos1.y, "delay", 0.8f,  "time", 0.8f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.ValueTo(gameObject, iTween.Hash(
                                         "from", 0, "to", 1, 
                                         "onupdate", "ChangeAlphaVal", "time", 1, "delay", 1));


    }


    /// <summary>
    /// Upgrades closing differs from the others: the bar shrinks in 0.1 s while sliding to local y
    /// 0, texts keep their alpha until OnDisable clears it, the popup is hidden, and After runs at
    /// 0.25 s.
    /// </summary>
    void OnUpgradePageReverse()
    {
        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 0, "y", 0, "delay", 0, "islocal", true, "time", 0.1, "easetype", iTween.EaseType.easeOutQuint));
        iTween.MoveTo(downBar.gameObject, iTween.Hash("y", 0, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,
                                                "onupdate", "FillAmount", "time", 0.3, "easeType", iTween.EaseType.linear));
        bgBoard.GetComponent<Animator>().SetTrigger("Reverse");
        UpgaradePopUp.gameObject.SetActive(false);
        Invoke("After", 0.25f);

    }






    /// <summary>
    /// Theme selection opening counts visits in the static UpgradePageCountUlAllL, then runs the
    /// common opening timings.
    /// </summary>
    void OnThemeSelctionCall()
    {
        if (AdsManager.myScript != null)
        {
			AdsManager.HideGPlusBtn();
        }

        // Worked example: visits 1 to 4 only increment; visit 5 calls
        // NativePopUp.myScript.UnLockAllLevels and resets the count, so the call repeats on visits
        // 10, 15 and so on, counted across all instances.
        UpgradePageCountUlAllL++;

        if (UpgradePageCountUlAllL == 5)
        {
            NativePopUp.myScript.UnLockAllLevels();
            UpgradePageCountUlAllL = 0;
        }
        MenuManager._instance._currentPage = Pages.ThemeSelection;

        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 1, "y", 1, "delay", 0.8f, "islocal", true, "time", 0.1, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,
                                                "onupdate", "FillAmount", "time", 0.5f, "delay", 1, "easeType", iTween.EaseType.linear));
        for (int i = 0; i < buttons.Length; i++)
        {

            iTween.ScaleTo(buttons[i].gameObject, iTween.Hash("x", 1, "y", 1, "delay", 0.5f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutQuint));
        }
        iTween.MoveFrom(downBar.gameObject, iTween.Hash("y", 0, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.ValueTo(gameObject, iTween.Hash(
                                         "from", 0, "to", 1, 
                                         "onupdate", "ChangeAlphaVal", "time", 1, "delay", 1));
        downBar.transform.localPosition = Vector2.zero;
    
    }

    void TitleAlphaChange(float Val)
    {
    }

    /// <summary>
    /// Theme selection closing hides the GPlus button, then runs the common closing.
    /// </summary>
    void OnThemeSelctionBack()
    {
        if (AdsManager.myScript != null)
        {
			AdsManager.HideGPlusBtn();
        }
        iTween.ScaleTo(downBar.gameObject, iTween.Hash("x", 0, "y", 0, "delay", 0, "islocal", true, "time", 0.3, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,
                                                "onupdate", "FillAmount", "time", 0.3, "easeType", iTween.EaseType.linear));

        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,
                                                "onupdate", "ChangeAlphaVal", "time", 0.3));

        bgBoard.GetComponent<Animator>().SetTrigger("Reverse");
        Invoke("After", 0.8f);

        for (int i = 0; i < buttons.Length; i++)
        {

            iTween.ScaleTo(buttons[i].gameObject, iTween.Hash("x", 0, "y", 0, "delay", 0.2f, "islocal", true, "time", 0.3, "easetype", iTween.EaseType.easeOutQuint));
        }

    }

}
