/*
 * Shows and pays out a daily bonus from two PlayerPrefs values, a consecutive day count and a
 * claimed flag. Start shows the bonus icon when the flag is 0 and, one second later, opens the
 * panel and pauses the game; setDataBasedOnSelected reveals only the button and highlight for the
 * current day. Claim, called with a day number, resumes time, credits the matching reward to the
 * saved total score once, marks the bonus claimed and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusUIHandler : MonoBehaviour {
    public GameObject DailyBonusObj;
    public Image[] _ButtonImg;
    public Image[] _HighLight;
    public Image _dailyBonus;
    int mi_dayCount;
    int mi_claimed;

    void Awake () {
       
    }
    void Start()
    {
        // Both values are read once here, and Claim compares against these cached copies.
        mi_dayCount = PlayerPrefs.GetInt(GlobalVariables._dailyBonusDaysCount);
        mi_claimed = PlayerPrefs.GetInt(GlobalVariables._dailyBonusClaimed);
        Debug.Log("mi_claimed: " + mi_claimed);
        if (mi_claimed == 0)
        {
            _dailyBonus.gameObject.SetActive(true);
            Invoke("CallBonus", 1);
        }
        else
        {
            _dailyBonus.gameObject.SetActive(false);
        }

        setDataBasedOnSelected();
    }

    /// <summary>
    /// Setting timeScale to 0 pauses the game until Claim sets it back to 1.
    /// </summary>
    public void CallBonus()
    {
        DailyBonusObj.gameObject.SetActive(true);
        Time.timeScale = 0f;
    }
    /// <summary>
    /// Every day button is hidden and made non-clickable, then the entry for the current day is
    /// shown; the day count is capped at 6, e.g. a stored 9 shows the sixth button and highlight.
    /// </summary>
    void setDataBasedOnSelected()
    {
        for (int i = 0;i<_ButtonImg.Length;i++)
        {
            _ButtonImg[i].raycastTarget = false;
            _ButtonImg[i].gameObject.SetActive(false);


        }
        for (int h = 0; h < _HighLight.Length; h++)
        {
        }
        int count = PlayerPrefs.GetInt(GlobalVariables._dailyBonusDaysCount);
        if(count > 6)
        {
            count = 6;
        }
        Debug.Log(" continuousDayCount : " + count);
        _ButtonImg[count-1].gameObject.SetActive(true);
        _HighLight[count-1].gameObject.SetActive(true);
    }
        /// <summary>
        /// Time resumes on every call, but the reward is credited only when the button's day equals
        /// the stored day count and nothing has been claimed yet. Rewards are 100, 250, 250, 500,
        /// 750 and 1000 for days 1 to 6, e.g. day 4 adds 500 to the saved total score.
        /// </summary>
        public void Claim(int _claimBonus)
    {
       
        Time.timeScale = 1;
        switch (_claimBonus)
        {
            case 1:
                if (mi_dayCount == 1 && mi_claimed == 0)
                {
                    _ButtonImg[0].gameObject.SetActive(false);
                    _dailyBonus.gameObject.SetActive(false);
                    mi_claimed = 1;
                    PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, mi_claimed);
                    PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString()) + 100);  
                }
                break;
            case 2:
                if (mi_dayCount == 2 && mi_claimed == 0)
                {
                    _ButtonImg[1].gameObject.SetActive(false);
                    _dailyBonus.gameObject.SetActive(false);
                    mi_claimed = 1;
                    PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, mi_claimed);
                    PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString()) + 250);
                }
                break;
            case 3:
                if (mi_dayCount == 3	&& mi_claimed == 0)
                {
                    _ButtonImg[2].gameObject.SetActive(false);
                    _dailyBonus.gameObject.SetActive(false);
                    mi_claimed = 1;
                    PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, mi_claimed);
                    PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString()) + 250);
                }
                break;
            case 4:
                if (mi_dayCount == 4 && mi_claimed == 0)
                {
                    _ButtonImg[3].gameObject.SetActive(false);
                    _dailyBonus.gameObject.SetActive(false);
                    mi_claimed = 1;
                    PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, mi_claimed);
                    PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString()) + 500);
                }
                break;
            case 5:
                if (mi_dayCount == 5 && mi_claimed == 0)
                {
                     _ButtonImg[4].gameObject.SetActive(false);
                    _dailyBonus.gameObject.SetActive(false);
                    mi_claimed = 1;
                    PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, mi_claimed);
                    PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString()) + 750);
                }
                break;
            case 6:
                // Day 6 accepts any count of 6 or more, matching the cap in
                // setDataBasedOnSelected.
                if (mi_dayCount >= 6 && mi_claimed == 0)
                {
                     _ButtonImg[5].gameObject.SetActive(false);
                    _dailyBonus.gameObject.SetActive(false);
                    mi_claimed = 1;
                    PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, mi_claimed);
                    PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString()) + 1000);
                }
                break;

            default:
                break;
        } 
        // The panel closes only once the bonus is claimed, so a button that does not match leaves
        // it open with time running.
        if (mi_claimed == 1) DailyBonusObj.SetActive(false);
       
    }	

}
