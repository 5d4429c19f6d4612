/*
 * Rewarded video ads: one instance, reachable through mee and kept across scenes, loads an ad on
 * Start. It shows the ad when asked, or requests another if none is loaded. It pays each reward
 * according to the active menu page, then loads the next ad. The reward handler is subscribed only
 * while the object is enabled.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public static GoogleMobileAdsDemoScript mee;

	public string rewardedAdUnitId = "ca-app-pub-3940256099942544/5224354917";
	public int videoCoins = 100;

	void Awake()
	{
		mee = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnEnable()
	{
		RewardBasedVideoAd.Instance.OnAdRewarded += HandleRewardBasedVideoRewarded;
	}

	void OnDisable()
	{
		RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
	}

	void Start()
	{
		RequestRewardBasedVideo();
	}

	void RequestRewardBasedVideo()
	{
		RewardBasedVideoAd.Instance.LoadAd(rewardedAdUnitId);
	}

	public void ShowRewardBasedVideo()
	{
		if (RewardBasedVideoAd.Instance.IsLoaded())
		{
			RewardBasedVideoAd.Instance.Show();
		}
		else
		{
			print("Reward based video ad is not ready yet");
			RequestRewardBasedVideo();
		}
	}

	void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		// Any other page gives no reward, though the next ad is still requested.
		switch (MenuUnlockElementCheck.myScript.activepage)
		{
			case "earncoins":
				StaticVariables.totalScore += videoCoins;
				PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);
				break;
			case "unlockiteam1":
				int count = PlayerPrefs.GetInt(MyGamePrefs.videocount) - 1;
				PlayerPrefs.SetInt(MyGamePrefs.videocount, count);
				MenuManager._instance.videocount.text = count.ToString();
				// A saved count of 1 becomes 0 and triggers the tattoo unlock.
				if (count == 0)
				{
					MenuUnlockElementCheck.myScript.Videounlocktatoo();
				}
				break;
		}
		RequestRewardBasedVideo();
	}
}
