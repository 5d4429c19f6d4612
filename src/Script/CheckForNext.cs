/*
 * Decides whether the level-complete screen shows a fact panel or moves straight on. Update
 * watches a shared timer and, once it reaches TimeDelay, sets Is_FactShow and resets the timer. On
 * level 1, the first run for which the PlayerPrefs key is absent sets Is_FactShow at once.
 * CheckForWhatNext then either shows FactObj and hides its close control for five seconds, or
 * calls the next-level handler.
 */
using UnityEngine;

public class CheckForNext : MonoBehaviour
{

    public static CheckForNext myScript;

    public float TimeDelay;
    public bool Is_FactShow;
    public GameObject is_factclose = null;
    public GameObject FactObj;
    public int[] Rewards;
    public bool Is_CameFromFactShare;

    public UnityEngine.UI.Text TotalScore;


    void Awake()
    {
        // The last instance to wake replaces myScript.
        myScript = this;
    }

    void Start()
    {
        print ("StaticVariables.selectedLevel : " + StaticVariables.selectedLevel);
        // 4 * 60 gives a delay of 240.
        TimeDelay = 4 * 60;
        Is_CameFromFactShare = false;
    }

    void Update()
    {
        if (StaticVariables.selectedLevel == 1)
        {
            // The key records that the level-1 fact has been triggered once, so later runs fall
            // back to the timer.
            if(!PlayerPrefs.HasKey("ShareFactFirst"))
            {
                Is_FactShow = true;
                Is_CameFromFactShare = true;
                TimerScript.myScript.TimerTimeInSec = 0;
                print("True Here");
                PlayerPrefs.SetString("ShareFactFirst","true");
            }
            else
            {
                if (!Is_FactShow && TimerScript.myScript.TimerTimeInSec >= TimeDelay)
                {
                    Is_FactShow = true;
                    Is_CameFromFactShare = true;

                    TimerScript.myScript.TimerTimeInSec = 0;
                    print("True Here");
                }    
            }
        }
        else if (StaticVariables.selectedLevel > 1 )
        {
            // Only this branch checks that the timer exists; on level 1 a missing TimerScript
            // would throw.
            if (!Is_FactShow && TimerScript.myScript && TimerScript.myScript.TimerTimeInSec >= TimeDelay)
            {
                Is_FactShow = true;
                Is_CameFromFactShare = true;

                TimerScript.myScript.TimerTimeInSec = 0;
                print("True Here");

            }
        }

        if (TotalScore != null)
        {
            TotalScore.text = "" + StaticVariables.totalScore;
        }
    }

    public void CheckForWhatNext()
    {
        if (Is_FactShow)
        {
            if (FactObj != null)
            {
                FactObj.gameObject.SetActive(true);
            }
            if (is_factclose != null)
            {
                is_factclose.SetActive(false);
            }
            // Re-shows the close control after five seconds.
            Invoke("closeshow", 5.0f);
        }
        else
        {
            Buttons.myScript.LevelCompleteNext();
        }
    }

    void closeshow()
    {
        if (is_factclose != null)
        {
            is_factclose.SetActive(true);
        }

        // Also drops any other pending closeshow left by repeated CheckForWhatNext calls.
        CancelInvoke("closeshow");
    }
}
