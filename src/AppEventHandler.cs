using UnityEngine;

/// <summary>
/// Platform check, the interstitial fetch, and the leaderboard and achievement ids (placeholders).
/// </summary>
public static class AppEventHandler {

	public static string LeaderboardId = "leaderboard_best_score";

	public static string[] Achievements = {
		"achievement_50_steps",
		"achievement_100_steps",
		"achievement_300_steps",
		"achievement_500_steps",
		"achievement_800_steps"
	};

	public static bool isiOSorAndroid{
		get{
			return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		}
	}

	public static void FecthAd(){
		AlleTro.Bridge.fetchHZInterstitialAd("score-menu");
	}
}
