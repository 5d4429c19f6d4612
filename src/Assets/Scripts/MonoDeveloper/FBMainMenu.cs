/*
 * A persistent object reacting to FBLoginButton.LoginEvent: a "Disconnect" label calls FB.LogOut
 * and reports at once, otherwise FB.LogIn reports later through OnLoggedIn. OnLoggedIn forwards
 * FB.IsLoggedIn to LoggedInEvent and, when IsShareOnLoggedIn was set, clears it and shares once:
 * the MyFact text if FightingFacts is active, else the level link. The share callbacks store
 * Is_Shared and, on success, call CheckShareDone or ReleaseReward.
 */
using UnityEngine;

public class FBMainMenu : MonoBehaviour
{
	public static FBMainMenu Instance;

	public static bool IsFBPopupOpened;
	public static bool IsShareOnLoggedIn;
	public static bool OpenPopupOnLoggedIn;
	public static bool ShoouldShowScores;
	public static bool Is_Shared;

	public delegate void LoggedIn(bool isLoggedIn);
	public static event LoggedIn LoggedInEvent;

	public string ShareTitle = "I am fighting my way up in FlipOut!";
	public string InviteMessage = "Come and fight with me in FlipOut!";

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnEnable()
	{
		FBLoginButton.LoginEvent += OnLoginEvent;
	}

	void OnDisable()
	{
		FBLoginButton.LoginEvent -= OnLoginEvent;
	}

	void OnLoginEvent()
	{
		if (FBLoginButton.Obj.LoginText.text == "Disconnect")
		{
			FB.LogOut();
			OnLoggedIn(FB.IsLoggedIn);
		}
		else
		{
			FB.LogIn(OnLoggedIn);
		}
	}

	void OnLoggedIn(bool isLoggedIn)
	{
		// Listeners get FB.IsLoggedIn, not the isLoggedIn argument, which this method never reads.
		if (LoggedInEvent != null)
		{
			LoggedInEvent(FB.IsLoggedIn);
		}

		if (FB.IsLoggedIn && IsShareOnLoggedIn)
		{
			IsShareOnLoggedIn = false;
			if (FightingFacts.myScript && FightingFacts.myScript.gameObject.activeInHierarchy)
			{
				ShareFactNew();
			}
			else
			{
				ShareLevelComplete();
			}
		}
	}

	public void ShareLevelComplete()
	{
		FB.ShareLink(ShareTitle, OnLevelCompleteShared);
	}

	void OnLevelCompleteShared(bool shared)
	{
		Is_Shared = shared;
		if (shared && MenuUnlockElementCheck.myScript)
		{
			MenuUnlockElementCheck.myScript.CheckShareDone();
		}
	}

	public void ShareFactNew()
	{
		FB.ShareLink(FightingFacts.myScript.MyFact.text, OnFactShared);
	}

	void OnFactShared(bool shared)
	{
		Is_Shared = shared;
		if (shared)
		{
			FightingFacts.myScript.ReleaseReward();
		}
	}

	public void InviteShare()
	{
		FB.AppRequest(InviteMessage);
	}
}
