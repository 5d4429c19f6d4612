/*
 * Works out at startup whether the daily bonus can be claimed, and keeps a streak of consecutive
 * days in PlayerPrefs. Dates are stored and parsed with the invariant culture, so they round-trip
 * the same on any device locale.
 */
using UnityEngine;
using System;
using System.Globalization;
using UnityEngine.UI;

public class DailyBonusScript : MonoBehaviour {
	void Awake()
	{
		if (!PlayerPrefs.HasKey(GlobalVariables._dailyBonusDate))
		{
			GlobalVariables.isDailyBonusAvaliable = true;
			PlayerPrefs.SetString(GlobalVariables._dailyBonusDate, DateTime.Today.ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.SetInt(GlobalVariables._dailyBonusDaysCount, 1);
			PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, 0);
		}
		else
		{
			DateTime currentTime = DateTime.Today;
			DateTime oldTime = DateTime.Parse(PlayerPrefs.GetString(GlobalVariables._dailyBonusDate), CultureInfo.InvariantCulture);
			TimeSpan diffs = currentTime - oldTime;

			int dayCounts = PlayerPrefs.GetInt(GlobalVariables._dailyBonusDaysCount);
			
			// Exactly one day later extends the streak and clears the claim flag. The same day (or
			// an earlier clock) keeps the current claim state. Two or more days later restarts the
			// streak at 1; for example, stored Monday and opened Wednesday gives TotalDays 2.
			if(diffs.TotalDays == 1)
			{
				dayCounts += 1;
				GlobalVariables.isDailyBonusAvaliable = true;
				PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, 0);
			}
			else if(diffs.TotalDays <= 0)
			{
				if( PlayerPrefs.GetInt(GlobalVariables._dailyBonusClaimed)== 0)
				{
					GlobalVariables.isDailyBonusAvaliable = true;
				}
				else
				{
					GlobalVariables.isDailyBonusAvaliable = false;
				}
			}
			else
			{
				PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, 0);
				dayCounts = 1;
				GlobalVariables.isDailyBonusAvaliable = true;
			}
			
			// Today's date is written on every launch, so the next comparison is against the last
			// launch, not the streak's first day.
			PlayerPrefs.SetString(GlobalVariables._dailyBonusDate, currentTime.ToString(CultureInfo.InvariantCulture));
			
			PlayerPrefs.SetInt(GlobalVariables._dailyBonusDaysCount, dayCounts);
		}
	}
}
