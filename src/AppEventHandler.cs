using UnityEngine;

/// <summary>
/// Platform check, the interstitial fetch, and the leaderboard and achievement ids (placeholders).
/// On the always-shown scene object "AppEventHandler" it also receives the phone's answers (store,
/// ad video, sign-in, leaderboard score) and hands them to the game.
/// </summary>
public class AppEventHandler : MonoBehaviour {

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

	// Product ids as ShopView asks for them: ...characterNN, ...unlockall, ...noads.
	public void OnPurchaseCompleted(string productId){
		ShopView shop = GameDataSingleton.GetInstance.shopView;
		if(productId.EndsWith("unlockall"))
			shop.UnlockAllCharacters();
		else if(productId.EndsWith("noads"))
			shop.RemoveAds();
		else if(productId.Contains("character"))
			shop.UnlockCharacter(CharacterNumber(productId));
	}

	public void OnPurchaseRefunded(string productId){
		ShopView shop = GameDataSingleton.GetInstance.shopView;
		if(productId.EndsWith("unlockall"))
			shop.RefundUnlockAllCharacters();
		else if(productId.EndsWith("noads"))
			shop.RefundRemoveAds();
		else if(productId.Contains("character"))
			shop.RefundCharacter(CharacterNumber(productId));
	}

	public void OnIncentivizedAdCompleted(){
		GameDataSingleton.GetInstance.videoBanner.GrantFreeCoins();
	}

	public void OnSignedIn(){
		GameDataSingleton.GetInstance.GameCenterAuth = true;
		if(GameDataSingleton.GetInstance.ShouldShowLeaderboard){
			GameDataSingleton.GetInstance.ShouldShowLeaderboard = false;
			AlleTro.Bridge.showLeaderboard(LeaderboardId);
		}
	}

	// The player's score on the leaderboard; a higher one becomes the saved best.
	public void OnScoreLoaded(int score){
		if(score > GameDataSingleton.GetInstance.BestScore){
			GameDataSingleton.GetInstance.BestScore = score;
			GameDataSingleton.GetInstance.SaveData();
		}
		NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.onscoreloaded));
	}

	private static int CharacterNumber(string productId){
		return int.Parse(productId.Substring(productId.Length - 2));
	}
}
