/*
 * Holds one shared, lazily built object that every script reads and changes through GetInstance.
 * The first access runs the constructor, which copies every saved key from PlayerPrefs into a
 * public field. After that, callers change the fields in memory, and nothing reaches storage until
 * someone calls SaveData, which writes every saved field back and flushes. The run-time links and
 * flags below are never read from or written to PlayerPrefs, so they start at their default values
 * on each launch.
 */
using UnityEngine;

/// <summary>
/// The saved game data, read from PlayerPrefs on first use and written back by SaveData, and the
/// run-time links and flags the scripts share. A new player owns character 0 and has sound on.
/// </summary>
public class GameDataSingleton {

	/// <summary>
	/// Stays null until the first GetInstance call, so no PlayerPrefs read happens before something
	/// asks for the data.
	/// </summary>
	private static GameDataSingleton instance = null;

	//Saved data.
	public int TotalCoins;
	/// <summary>
	/// Raised by AppEventHandler.OnScoreLoaded when the leaderboard reports a higher score, and
	/// saved there at once.
	/// </summary>
	public int BestScore;
	public int LastScore;
	public int LastGameCoins;
	public int TotalGamesPlayed;
	public int GamesPlayedAfterVideo;
	public int CanSeeNewVideo;
	public int GamesPlayedAfterFreeCoins;
	public int CanRecieveFreeCoins;
	/// <summary>
	/// Twelve flag fields, 00 to 11, one PlayerPrefs key each; the CharNNInGamePurchased series
	/// below has only eleven, 01 to 11, with no 00 entry.
	/// </summary>
	public int HaveCharacter00;
	public int HaveCharacter01;
	public int HaveCharacter02;
	public int HaveCharacter03;
	public int HaveCharacter04;
	public int HaveCharacter05;
	public int HaveCharacter06;
	public int HaveCharacter07;
	public int HaveCharacter08;
	public int HaveCharacter09;
	public int HaveCharacter10;
	public int HaveCharacter11;
	public int Char01InGamePurchased;
	public int Char02InGamePurchased;
	public int Char03InGamePurchased;
	public int Char04InGamePurchased;
	public int Char05InGamePurchased;
	public int Char06InGamePurchased;
	public int Char07InGamePurchased;
	public int Char08InGamePurchased;
	public int Char09InGamePurchased;
	public int Char10InGamePurchased;
	public int Char11InGamePurchased;
	public int SelectedCharacter;
	public int IsAudioEnabled;
	public int AreAdsRemoved;
	public int AllCharsUnlocked;
	public int FreeGiftIndex;
	public string LastFreeGiftTime;
	/// <summary>
	/// Kept as bool in memory but stored as the int 1 or 0, because these PlayerPrefs calls only
	/// take int, float and string.
	/// </summary>
	public bool Achievement00;
	public bool Achievement01;
	public bool Achievement02;
	public bool Achievement03;
	public bool Achievement04;

	//Run-time links and flags, not saved.
	public AudioManager audioManager;
	/// <summary>
	/// This class never assigns these links, so each stays null until some other script sets it;
	/// readers such as AppEventHandler dereference them without a check.
	/// </summary>
	public GamePlayLogic gameplayLogic;
	public FreeGiftManager freeGiftManager;
	public ShopView shopView;
	public IncentVideo_Banner videoBanner;
	public Transform Character;
	public int FocusedCharacter;
	public int GamesPlayedSession;
	/// <summary>
	/// Set to true by AppEventHandler.OnSignedIn; not saved, so every launch starts as not signed
	/// in.
	/// </summary>
	public bool GameCenterAuth;
	public bool PlayerBuying;
	/// <summary>
	/// Checked and cleared by AppEventHandler.OnSignedIn, which then shows the leaderboard once the
	/// sign-in answer arrives.
	/// </summary>
	public bool ShouldShowLeaderboard;
	public int PlayerConnectionAttemps;

	/// <summary>
	/// Each key matches its field name, and the default applies only when the key has never been
	/// saved. A new saved field needs a matching line here and in SaveData under the same key;
	/// without the SaveData line, it reverts to its default on the next launch.
	/// </summary>
	private GameDataSingleton(){
		TotalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
		BestScore = PlayerPrefs.GetInt("BestScore", 0);
		LastScore = PlayerPrefs.GetInt("LastScore", 0);
		LastGameCoins = PlayerPrefs.GetInt("LastGameCoins", 0);
		TotalGamesPlayed = PlayerPrefs.GetInt("TotalGamesPlayed", 0);
		GamesPlayedAfterVideo = PlayerPrefs.GetInt("GamesPlayedAfterVideo", 0);
		CanSeeNewVideo = PlayerPrefs.GetInt("CanSeeNewVideo", 0);
		GamesPlayedAfterFreeCoins = PlayerPrefs.GetInt("GamesPlayedAfterFreeCoins", 0);
		CanRecieveFreeCoins = PlayerPrefs.GetInt("CanRecieveFreeCoins", 0);
		HaveCharacter00 = PlayerPrefs.GetInt("HaveCharacter00", 1);
		HaveCharacter01 = PlayerPrefs.GetInt("HaveCharacter01", 0);
		HaveCharacter02 = PlayerPrefs.GetInt("HaveCharacter02", 0);
		HaveCharacter03 = PlayerPrefs.GetInt("HaveCharacter03", 0);
		HaveCharacter04 = PlayerPrefs.GetInt("HaveCharacter04", 0);
		HaveCharacter05 = PlayerPrefs.GetInt("HaveCharacter05", 0);
		HaveCharacter06 = PlayerPrefs.GetInt("HaveCharacter06", 0);
		HaveCharacter07 = PlayerPrefs.GetInt("HaveCharacter07", 0);
		HaveCharacter08 = PlayerPrefs.GetInt("HaveCharacter08", 0);
		HaveCharacter09 = PlayerPrefs.GetInt("HaveCharacter09", 0);
		HaveCharacter10 = PlayerPrefs.GetInt("HaveCharacter10", 0);
		HaveCharacter11 = PlayerPrefs.GetInt("HaveCharacter11", 0);
		Char01InGamePurchased = PlayerPrefs.GetInt("Char01InGamePurchased", 0);
		Char02InGamePurchased = PlayerPrefs.GetInt("Char02InGamePurchased", 0);
		Char03InGamePurchased = PlayerPrefs.GetInt("Char03InGamePurchased", 0);
		Char04InGamePurchased = PlayerPrefs.GetInt("Char04InGamePurchased", 0);
		Char05InGamePurchased = PlayerPrefs.GetInt("Char05InGamePurchased", 0);
		Char06InGamePurchased = PlayerPrefs.GetInt("Char06InGamePurchased", 0);
		Char07InGamePurchased = PlayerPrefs.GetInt("Char07InGamePurchased", 0);
		Char08InGamePurchased = PlayerPrefs.GetInt("Char08InGamePurchased", 0);
		Char09InGamePurchased = PlayerPrefs.GetInt("Char09InGamePurchased", 0);
		Char10InGamePurchased = PlayerPrefs.GetInt("Char10InGamePurchased", 0);
		Char11InGamePurchased = PlayerPrefs.GetInt("Char11InGamePurchased", 0);
		SelectedCharacter = PlayerPrefs.GetInt("SelectedCharacter", 0);
		IsAudioEnabled = PlayerPrefs.GetInt("IsAudioEnabled", 1);
		AreAdsRemoved = PlayerPrefs.GetInt("AreAdsRemoved", 0);
		AllCharsUnlocked = PlayerPrefs.GetInt("AllCharsUnlocked", 0);
		FreeGiftIndex = PlayerPrefs.GetInt("FreeGiftIndex", 0);
		LastFreeGiftTime = PlayerPrefs.GetString("LastFreeGiftTime", "");
		// Only a stored 1 reads as true, so any other stored number gives false; for example,
		// SaveData writes true as 1, and that reads back as true.
		Achievement00 = PlayerPrefs.GetInt("Achievement00", 0) == 1;
		Achievement01 = PlayerPrefs.GetInt("Achievement01", 0) == 1;
		Achievement02 = PlayerPrefs.GetInt("Achievement02", 0) == 1;
		Achievement03 = PlayerPrefs.GetInt("Achievement03", 0) == 1;
		Achievement04 = PlayerPrefs.GetInt("Achievement04", 0) == 1;
	}

	/// <summary>
	/// Every caller gets the same object, so a change made through one script is seen at once by
	/// all the others, though not yet in storage.
	/// </summary>
	public static GameDataSingleton GetInstance{
		get{
			if (instance == null)
				instance = new GameDataSingleton();
			return instance;
		}
	}

	/// <summary>
	/// Overwrites every saved key with the current field values, including the ones that did not
	/// change. Callers such as OnScoreLoaded change a field first and then call this.
	/// </summary>
	public void SaveData(){
		PlayerPrefs.SetInt("TotalCoins", TotalCoins);
		PlayerPrefs.SetInt("BestScore", BestScore);
		PlayerPrefs.SetInt("LastScore", LastScore);
		PlayerPrefs.SetInt("LastGameCoins", LastGameCoins);
		PlayerPrefs.SetInt("TotalGamesPlayed", TotalGamesPlayed);
		PlayerPrefs.SetInt("GamesPlayedAfterVideo", GamesPlayedAfterVideo);
		PlayerPrefs.SetInt("CanSeeNewVideo", CanSeeNewVideo);
		PlayerPrefs.SetInt("GamesPlayedAfterFreeCoins", GamesPlayedAfterFreeCoins);
		PlayerPrefs.SetInt("CanRecieveFreeCoins", CanRecieveFreeCoins);
		PlayerPrefs.SetInt("HaveCharacter00", HaveCharacter00);
		PlayerPrefs.SetInt("HaveCharacter01", HaveCharacter01);
		PlayerPrefs.SetInt("HaveCharacter02", HaveCharacter02);
		PlayerPrefs.SetInt("HaveCharacter03", HaveCharacter03);
		PlayerPrefs.SetInt("HaveCharacter04", HaveCharacter04);
		PlayerPrefs.SetInt("HaveCharacter05", HaveCharacter05);
		PlayerPrefs.SetInt("HaveCharacter06", HaveCharacter06);
		PlayerPrefs.SetInt("HaveCharacter07", HaveCharacter07);
		PlayerPrefs.SetInt("HaveCharacter08", HaveCharacter08);
		PlayerPrefs.SetInt("HaveCharacter09", HaveCharacter09);
		PlayerPrefs.SetInt("HaveCharacter10", HaveCharacter10);
		PlayerPrefs.SetInt("HaveCharacter11", HaveCharacter11);
		PlayerPrefs.SetInt("Char01InGamePurchased", Char01InGamePurchased);
		PlayerPrefs.SetInt("Char02InGamePurchased", Char02InGamePurchased);
		PlayerPrefs.SetInt("Char03InGamePurchased", Char03InGamePurchased);
		PlayerPrefs.SetInt("Char04InGamePurchased", Char04InGamePurchased);
		PlayerPrefs.SetInt("Char05InGamePurchased", Char05InGamePurchased);
		PlayerPrefs.SetInt("Char06InGamePurchased", Char06InGamePurchased);
		PlayerPrefs.SetInt("Char07InGamePurchased", Char07InGamePurchased);
		PlayerPrefs.SetInt("Char08InGamePurchased", Char08InGamePurchased);
		PlayerPrefs.SetInt("Char09InGamePurchased", Char09InGamePurchased);
		PlayerPrefs.SetInt("Char10InGamePurchased", Char10InGamePurchased);
		PlayerPrefs.SetInt("Char11InGamePurchased", Char11InGamePurchased);
		PlayerPrefs.SetInt("SelectedCharacter", SelectedCharacter);
		PlayerPrefs.SetInt("IsAudioEnabled", IsAudioEnabled);
		PlayerPrefs.SetInt("AreAdsRemoved", AreAdsRemoved);
		PlayerPrefs.SetInt("AllCharsUnlocked", AllCharsUnlocked);
		PlayerPrefs.SetInt("FreeGiftIndex", FreeGiftIndex);
		PlayerPrefs.SetString("LastFreeGiftTime", LastFreeGiftTime);
		// Writes true as 1 and false as 0, the same encoding the constructor's == 1 test expects.
		PlayerPrefs.SetInt("Achievement00", Achievement00 ? 1 : 0);
		PlayerPrefs.SetInt("Achievement01", Achievement01 ? 1 : 0);
		PlayerPrefs.SetInt("Achievement02", Achievement02 ? 1 : 0);
		PlayerPrefs.SetInt("Achievement03", Achievement03 ? 1 : 0);
		PlayerPrefs.SetInt("Achievement04", Achievement04 ? 1 : 0);
		// Flushes the values set above to storage; before this call, they exist only in the
		// PlayerPrefs cache.
		PlayerPrefs.Save();
	}
}
