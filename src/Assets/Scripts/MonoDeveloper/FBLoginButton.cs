/*
 * A Unity button that, half a second after a tap or an external call, either starts a Facebook
 * login through the static LoginEvent or, when already logged in, runs a level-complete share,
 * fact share, invite or lives action on FBMainMenu, chosen by its inspector flags. When not logged
 * in, the flags are copied into static FBMainMenu fields so the requested action can follow the
 * login. LoggedInEventHandler relabels the button and may hide it each time FBMainMenu raises
 * LoggedInEvent, and once at Start with the current login state.
 */
using UnityEngine;

public class FBLoginButton : MonoBehaviour
{
	public delegate void Login();
	public static event Login LoginEvent;
	
	public TextMesh LoginText;

    public GameObject[] RefBtn;
	
	public bool IsAskForLives;

    public bool IsShare;

    public bool IsBeatShare;

    public bool IsFactShare ;

    public bool ShouldBeActive;

    public bool InviteFbShare;

    public bool InviteOnly;

	
	public bool ShowFriendsOnLoggedIn;
	
	/// <summary>
	/// Assigned in Awake, so with several buttons in the scene it refers to whichever one woke
	/// last.
	/// </summary>
	public static FBLoginButton Obj;

    void Awake(){
		Obj = this;
	}
	
	void Start(){
		LoggedInEventHandler(FB.IsLoggedIn);
	}

    void openLvlselection()
    {
        if (PlusButtonsAPIExample.mee)
            PlusButtonsAPIExample.mee.HideButtons();
	}
	
    /// <summary>
    /// Only "shareOnly" and "FactShare" do anything; any other value, including the default, is
    /// ignored. Both set IsShare and never clear it, so later taps on this button also take the
    /// share branches.
    /// </summary>
    public void extClick(string shareType="aa")
    {
        if (shareType=="shareOnly")
        {
            IsShare = true;
            Invoke("AfterClick", 0.5f);
        }
        if (shareType == "FactShare")
        {
            IsShare = true;
            Invoke("AfterClickForFactShare", 0.5f);
        }
    }
	
    /// <summary>
    /// Mirrors AfterClick, except that a logged-in share calls ShareFactNew and no jacket is
    /// unlocked.
    /// </summary>
    void AfterClickForFactShare()
    {
        if (FBMainMenu.IsFBPopupOpened)
        {
            return;
        }

        Debug.Log(" fb : " + FB.IsLoggedIn);
        if (!FB.IsLoggedIn)
        {
            if (IsShare)
            {
                FBMainMenu.IsShareOnLoggedIn = true;
            }

            if (IsAskForLives)
            {
                FBMainMenu.OpenPopupOnLoggedIn = true;
            }
            if (ShowFriendsOnLoggedIn)
            {
                FBMainMenu.ShoouldShowScores = true;
            }
            if (LoginEvent != null)
            {
                LoginEvent();
            }
        }
        else if (IsAskForLives)
        {

            // Whether or not the popup is open, this branch ends without doing anything further.
            if (FBMainMenu.IsFBPopupOpened)
            {
                return;
            }
        }
        else if (IsShare)
        {

            if (!InviteFbShare)
            {
                if (!IsBeatShare && !IsFactShare)
                {
                    Debug.Log("lshare Fact");
                    FBMainMenu.Instance.ShareFactNew();
                }
                Debug.Log("sharing..Fact");
            }
            else
            {
                Debug.Log("invitesharing..");
                FBMainMenu.Instance.InviteShare();
            }

        }
        else
        {
            if (!InviteOnly && LoginEvent != null)
            {
                LoginEvent();
            }
        }


    }

    void AfterClick()
    {
        if (FBMainMenu.IsFBPopupOpened)
        {
            return;
        }

        Debug.Log(" fb : " + FB.IsLoggedIn);
        if (!FB.IsLoggedIn)
        {
            if (IsShare)
            {
                FBMainMenu.IsShareOnLoggedIn = true;
            }

            if (IsAskForLives)
            {
                FBMainMenu.OpenPopupOnLoggedIn = true;
            }
            if (ShowFriendsOnLoggedIn)
            {
                FBMainMenu.ShoouldShowScores = true;
            }
            if (LoginEvent != null)
            {
                LoginEvent();
            }
        }
        else
        {
            // unlockedJackets is treated as a string of '0'/'1' characters, and the one at index 1
            // is set and saved to PlayerPrefs on a logged-in click; for example "1000" becomes
            // "1100". The string must have at least two characters or the index throws.
            if (StaticVariables.unlockedJackets[1] == '0')
            {
                char[] unlockArray = StaticVariables.unlockedJackets.ToCharArray();
                unlockArray[1] = '1';
                StaticVariables.unlockedJackets = new string(unlockArray);
                PlayerPrefs.SetString(playerprefsStrings.unlockedJackets.ToString(), StaticVariables.unlockedJackets);
            }

            if (IsAskForLives)
            {

                if (FBMainMenu.IsFBPopupOpened)
                {
                    return;
                }
            }
            else if (IsShare)
            {

                if (!InviteFbShare)
                {
                    // With IsBeatShare or IsFactShare set, nothing is shared here; only the log
                    // line runs.
                    if (!IsBeatShare && !IsFactShare)
                    {
                        Debug.Log("lshare");
                        FBMainMenu.Instance.ShareLevelComplete();
                    }
                    Debug.Log("sharing..");
                }
                else
                {
                    Debug.Log("invitesharing..");
                    FBMainMenu.Instance.InviteShare();
                }

            }
            else
            {
                if (!InviteOnly && LoginEvent != null)
                {
                    LoginEvent();
                }
            }
        }
    }

    public void OnMouseDown()
    {
        if (!gameConfigs.IsSubscribePopupOpened)
        {
            iTween.PunchScale(this.gameObject, iTween.Hash("x", 0.2, "y", 0.2, "time", 0.5));
            // Both calls wait 0.5 seconds, the same length as the punch-scale animation, and
            // sharepop runs regardless of login state.
            Invoke("AfterClick", 0.5f);
            Invoke("sharepop", 0.5f);
        }
    }

    void sharepop() {
        MenuManager._instance.openfbsharepopup();
    }
	/// <summary>
	/// Subscribed while enabled; OnDestroy unsubscribes again, which C# event removal tolerates
	/// when the handler is already gone.
	/// </summary>
	void OnEnable(){
		FBMainMenu.LoggedInEvent += LoggedInEventHandler;
	}
	
	void OnDisable(){
		FBMainMenu.LoggedInEvent -= LoggedInEventHandler;
	}
	
	void OnDestroy(){
		FBMainMenu.LoggedInEvent -= LoggedInEventHandler;
	}
	
	void LoggedInEventHandler(bool isLoggedIn){
		if(!LoginText){
			return;
		}
		
		if(isLoggedIn){
			if(IsAskForLives){
				LoginText.text = "Get Lives";
			}
			else if(IsShare){
				LoginText.text = "Share It";
			}
			else{
				LoginText.text = "Disconnect";
			}

            // Logged-in buttons hide themselves unless ShouldBeActive is set, but in the "Menu"
            // scene a button with at least one RefBtn entry stays visible.
            if (gameObject.activeInHierarchy && !ShouldBeActive)
            {
                if (RefBtn.Length <= 0 || Application.loadedLevelName != "Menu")
                {
                     this.gameObject.SetActive(false);
                }
            }

		}
		else{		
			// When logged out, share buttons keep whatever text they already had, and lives
			// buttons always read "Get Lives".
			if(!IsShare){
				LoginText.text = "Connect";
			}

			if(IsAskForLives){
				LoginText.text = "Get Lives";
			}
		}
	}
}
