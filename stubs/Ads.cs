// Stand-in for the ad, billing, native pop-up and Google+ plugins: no real ads, billing answers unpaid, a rewarded video is watched at once.
using System;
using UnityEngine;
using Prime31;

public class AdsManager : MonoBehaviour
{
	public static AdsManager myScript;
	public static bool GPlusBtnShown;
	public string leaderboardId = "leaderboard_best_score";

	void Awake()
	{
		myScript = this;
		DontDestroyOnLoad(gameObject);
	}

	public static void ShowGPlusBtn()
	{
		GPlusBtnShown = true;
	}

	public static void HideGPlusBtn()
	{
		GPlusBtnShown = false;
	}

	public void MenuAd(int level)
	{
	}

	public void IngameAd(int level)
	{
	}

	public void LevelCompAd(int level)
	{
	}

	public void LevelFailAd(int level)
	{
	}

	public void GP_Authentication()
	{
		PlayGameServices.authenticate();
	}

	public void Check_LB(int best)
	{
		PlayGameServices.submitScore(leaderboardId, best);
	}
}

public class ForAds : MonoBehaviour
{
	public static ForAds _instance;

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Achivement1Call() { PlayGameServices.unlockAchievement("achievement_1"); }
	public void Achivement2Call() { PlayGameServices.unlockAchievement("achievement_2"); }
	public void Achivement3Call() { PlayGameServices.unlockAchievement("achievement_3"); }
	public void Achivement4Call() { PlayGameServices.unlockAchievement("achievement_4"); }
	public void Achivement5Call() { PlayGameServices.unlockAchievement("achievement_5"); }
	public void Achivement6Call() { PlayGameServices.unlockAchievement("achievement_6"); }
	public void Achivement7Call() { PlayGameServices.unlockAchievement("achievement_7"); }
	public void Achivement8Call() { PlayGameServices.unlockAchievement("achievement_8"); }
	public void Achivement9Call() { PlayGameServices.unlockAchievement("achievement_9"); }
	public void Achivement10Call() { PlayGameServices.unlockAchievement("achievement_10"); }

	public void OnQuitYes()
	{
		Application.Quit();
	}
}

public class NativePopUp : MonoBehaviour
{
	public static NativePopUp myScript;
	public int rateShown;
	public int unlockAllOffered;

	void Awake()
	{
		myScript = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Show_Rate1()
	{
		rateShown++;
		Debug.Log("Rate FlipOut?");
	}

	public void UnLockAllLevels()
	{
		unlockAllOffered++;
		Debug.Log("Unlock all levels: not purchased");
	}
}

public class PlusButtonsAPIExample : MonoBehaviour
{
	public static PlusButtonsAPIExample mee;
	public bool buttonsShown = true;

	void Awake()
	{
		mee = this;
	}

	public void HideButtons()
	{
		buttonsShown = false;
	}
}

public static class InAppPurchaseManager
{
	public static string[] allSkus = { "flipout.unlockalllevels", "flipout.coins1000", "flipout.coins5000", "flipout.coins12000", "flipout.coins30000" };
}

namespace GoogleMobileAds.Api
{
	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class RewardBasedVideoAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		public event EventHandler<Reward> OnAdRewarded;
		public string adUnitId;
		bool loaded;

		/// <summary>
		/// Loading succeeds at once with no request or network; the real LoadAd is asynchronous and
		/// also takes an ad request.
		/// </summary>
		public void LoadAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		/// <summary>
		/// The reward fires at once, always 10 "coins"; the real plugin plays a video and raises
		/// OnAdRewarded only after it is watched, with the ad unit's reward.
		/// </summary>
		public void Show()
		{
			loaded = false;
			if (OnAdRewarded != null)
				OnAdRewarded(this, new Reward { Type = "coins", Amount = 10 });
		}
	}
}
