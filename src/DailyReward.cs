/*
 * Records whether the daily and rank rewards were already claimed today. Each claim date is a
 * PRealDate.ToYYMMDD string, cached in a static field and persisted in PlayerPrefs under a key
 * specific to the user. IsGainedToday loads the cache lazily and compares it to today's string.
 * UpdateGainDay stores today's string in both the cache and PlayerPrefs.
 */
using UnityEngine;

public class DailyReward {

	public static string daily_lastGainRealDate;
	public static string rank_lastGainRealDate;

	const string KEY_LASTGAINDAY_DAILY = "37_daily";
	const string KEY_LASTGAINDAY_RANK = "37_rank";

	static bool IsNextDay_Daily() {
		string _now = PRealDate.ToYYMMDD ();
		return !daily_lastGainRealDate.Equals (_now);
	}

	static bool IsNextDay_Rank() {
		string _now = PRealDate.ToYYMMDD ();
		return !rank_lastGainRealDate.Equals (_now);
	}


	static string GetKey_LastGainDay_Daily(){
		// Appending userCode gives each user on the device a separate record.
		return KEY_LASTGAINDAY_DAILY + LocalPlayer.ins.userCode;
	}

	static string GetKey_LastGainDay_Rank(){
		return KEY_LASTGAINDAY_RANK + LocalPlayer.ins.userCode;
	}

	public static bool IsGainedToday_Daily(){
		if (string.IsNullOrEmpty (daily_lastGainRealDate)) {
			// Without a stored value the cache becomes "-1". That is non-empty, so PlayerPrefs is
			// read at most once until the field is cleared.
			daily_lastGainRealDate = UnityEngine.PlayerPrefs.GetString (GetKey_LastGainDay_Daily (), "-1");
		}
		// The comparison is exact, so the claim counts as new once the date string changes.
		if (daily_lastGainRealDate.Equals (PRealDate.ToYYMMDD ())) {
			return true;
		}
		return false;
	}

	public static bool IsGainedToday_Rank(){
		if (string.IsNullOrEmpty (rank_lastGainRealDate)) {
			rank_lastGainRealDate = UnityEngine.PlayerPrefs.GetString (GetKey_LastGainDay_Rank (), "-1");
		}
		if (rank_lastGainRealDate.Equals (PRealDate.ToYYMMDD ())) {
			return true;
		}
		return false;
	}

	public static void UpdateGainDay_Daily(){
		daily_lastGainRealDate = PRealDate.ToYYMMDD ();
		UnityEngine.PlayerPrefs.SetString (GetKey_LastGainDay_Daily (), daily_lastGainRealDate);
	}

	public static void UpdateGainDay_Rank(){
		rank_lastGainRealDate = PRealDate.ToYYMMDD ();
		UnityEngine.PlayerPrefs.SetString (GetKey_LastGainDay_Rank (), rank_lastGainRealDate);
	}
}
