/*
 * Plays the game from outside through GameRun. Each test makes a saved-data file with NewPrefs,
 * runs a semicolon-separated script of player actions and harness commands (tap, click, drag,
 * wait, key, dialog, show, send) with Play, and checks the text the run prints and the file it
 * leaves. The output echoes each command on a line starting with "> ", so tests use After or Split
 * on those lines to look only at what one step produced. Running Play twice on the same file
 * checks that a second run starts from what the first saved. The file holds a key, a tab and the
 * value for each entry.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// Jobs 11-23 of ../shared/jobs.md, each run the way a player does: the example in its own process.
public class ScreenJobTests
{
	// Saved data where no free gift is due: the gift was given just now, the next waits 120 s.
	public static string NoGiftDue(params string[] more)
	{
		// The given pairs are appended after the gift pair. With index 1 and the time set to now,
		// no gift box interrupts a short run.
		return GameRun.NewPrefs(new[] { "FreeGiftIndex", "1", "LastFreeGiftTime", DateTime.Now.Ticks.ToString() }.Concat(more).ToArray());
	}

	// Saved-data pairs in which every character is owned.
	public static readonly string[] AllOwned = Enumerable.Range(1, 11).SelectMany(i => new[] { "HaveCharacter" + i.ToString("00"), "1" }).ToArray();

	[Fact]
	public void ScoreScreen_ScoresCoinCountUpAdShareLeaderboardScoreAndQuit()
	{
		// Before the run: two games played, 10 coins and a best score of 30. The Descending script
		// scores 18 and picks up 3 coins, so the score screen shows 18, keeps 30 as best and
		// counts the coins up to 13.
		string prefs = NoGiftDue("TotalGamesPlayed", "2", "TotalCoins", "10", "BestScore", "30");
		string output = GameRun.Play(prefs, PlayJobTests.Descending + "wait 7;show;click ShareScoreButton;"
			+ "send AppEventHandler OnScoreLoaded 40;send AppEventHandler OnScoreLoaded 5;show BestScoreLabel;key escape;dialog no;key escape;dialog yes;show");

		Assert.Contains("audio: coins-granted\naudio: coins-counting (loop)", output);
		Assert.Contains("ad: showHZInterstitialAd score-menu", output);
		Assert.Contains("label BestScoreLabel: 30", output);
		Assert.Contains("label LastScoreLabel: 18", output);
		Assert.Contains("label TotalCoinsLabel: 13", output);
		Assert.Contains("share: subject= text=New record: 18 steps! Can you beat it?", output);
		// A leaderboard score of 40 beats the saved 30, so it is shown and saved. The later 5 does
		// not lower it, and the label still reads 40.
		Assert.Contains("BestScoreLabel: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) label \"40\"", output);
		Assert.Contains("BestScore\t40", File.ReadAllText(prefs));
		// Escape asks whether to quit. No keeps the game running; yes quits, and nothing is
		// printed after it.
		Assert.Contains("dialog: answered no", output);
		Assert.EndsWith("dialog: answered yes\nquit: Application.Quit\n", output);
	}

	[Fact]
	public void VideoBanner_ShowsEverySecondGameAndTheRewardCountsUp()
	{
		// One game played since the last video. This game makes the second, so the banner shows on
		// the score screen.
		string prefs = NoGiftDue("GamesPlayedAfterVideo", "1", "TotalCoins", "10");
		string output = GameRun.Play(prefs, "tap;wait 8;show VideoBanner;click VideoBanner;show VideoBanner;send AppEventHandler OnIncentivizedAdCompleted;wait 0.1;show TotalCoinsLabel;wait 3;show TotalCoinsLabel;tap;show");

		Assert.Contains("VideoBanner: shown", output);
		// With no video available, clicking the banner shows a message and hides the banner.
		Assert.Contains("ad: isAvailableHZIncentivizedAd free-coins -> false", output);
		Assert.Contains("message: No videos available", output);
		Assert.Contains("VideoBanner: hidden", GameRun.After(output, "click VideoBanner"));
		// The 50-coin reward counts up rather than appearing at once: 60 is not shown 0.1 s after
		// the completion event, only after 3 s. The saved count of games since a video goes back
		// to 0.
		Assert.DoesNotContain("label \"60\"", GameRun.After(output, "send AppEventHandler").Split("> wait 3")[0]);
		Assert.Contains("label \"60\"", GameRun.After(output, "wait 3"));
		Assert.Contains("views: gameplay", GameRun.After(output, "tap"));
		string saved = File.ReadAllText(prefs);
		Assert.Contains("GamesPlayedAfterVideo\t0", saved);
		Assert.Contains("TotalCoins\t60", saved);
	}

	[Fact]
	public void FreeGift_TheFirstBoxGivesTheFreeCharacterLaterBoxesCoins()
	{
		// First run with fresh saved data. After the game, a tap opens the box, which gives
		// character 1, and the score view follows once the box is left.
		string first = GameRun.NewPrefs();
		string output = GameRun.Play(first, "tap;wait 8;show;tap;wait 0.2;show;tap;wait 2.5;show;show Character1(Clone);tap;wait 0.2;show");
		// 200 s ago is past the 120 s wait for gift index 1, so the second run gets a coin box.
		string twoMinutesAgo = (DateTime.Now.Ticks - TimeSpan.FromSeconds(200).Ticks).ToString();
		string later = GameRun.Play(GameRun.NewPrefs("FreeGiftIndex", "1", "LastFreeGiftTime", twoMinutesAgo, "TotalCoins", "5"),
			"tap;wait 8;tap;wait 0.2;show;tap;wait 3;show", 3);

		Assert.Contains("views: surprisebox_viewbanner", output);
		Assert.Contains("label TapLabel: Tap to open", output);
		Assert.Contains("audio: box-open", output);
		Assert.Contains("audio: birds (loop) after 0.5 s", output);
		Assert.Contains("label ContinueLabel: Tap to continue", output);
		Assert.Contains("Character1(Clone): shown", output);
		Assert.Contains("views: score", GameRun.After(output, "show"));
		// Opening the first box owns and selects character 1 and moves the gift index to 1.
		string saved = File.ReadAllText(first);
		Assert.Contains("HaveCharacter01\t1", saved);
		Assert.Contains("SelectedCharacter\t1", saved);
		Assert.Contains("FreeGiftIndex\t1", saved);
		// The box gives 25 coins on top of the saved 5, making 30.
		Assert.Contains("label BoxCoinsLabel: 25", later);
		Assert.Contains("label BoxTotalCoinsLabel: 30", later);
	}
}

/// <summary>
/// Shop jobs: the carousel, buying with coins, selecting, store purchases and refunds, and leaving
/// the shop.
/// </summary>
public class ShopJobTests
{
	[Fact]
	public void Shop_TheCarouselFocusesACharacterAndTheButtonsFollow()
	{
		// The run starts with 120 coins. Each drag of -160 moves the carousel focus to the next
		// character, from Hero 0 to Hero 1 and then Hero 2.
		string output = GameRun.Play(GameRun.NewPrefs("TotalCoins", "120"),
			"click ShopButton;wait 0.3;show;show SelectedMark;show Sprite 0;drag -160;wait 0.5;show;show Character 1;show Character 0;show Sprite 0;show Sprite 1;show CoinPurchaseButton;drag -160;wait 0.5;show CoinPurchaseButton;show CoinPriceLabel");

		Assert.Contains("views: shop", output);
		Assert.Contains("label CharacterName: Hero 0", output);
		Assert.Contains("SelectedMark: shown", output);
		// Owned characters show a disabled sprite. Unowned ones show it enabled in black, colour
		// (0, 0, 0, 1).
		Assert.Matches(@"Sprite 0: shown position \(0, -?0\.\d+, 0\) .* sprite disabled", output);
		Assert.Contains("label CharacterName: Hero 1", output.Split("> drag -160")[1]);
		// The money price label appears only once an unowned hero is focused.
		Assert.DoesNotContain("MoneyPriceLabel", output.Split("> drag -160")[0]);
		Assert.Contains("label MoneyPriceLabel: 0.99", output.Split("> drag -160")[1]);
		// The focused character sits at x = 0 at scale 1.5, and its neighbour one step left sits
		// at x = -2 at scale 1.
		Assert.Contains("Character 1: shown position (0, 0, 0) scale (1.5, 1.5, 1.5)", output);
		Assert.Contains("Character 0: shown position (-2, 0, 0) scale (1, 1, 1)", output);
		// Hero 0, left while below its rest height, is back at rest.
		Assert.Contains("Sprite 0: shown position (-2, 0, 0)", output);
		Assert.Matches(@"Sprite 1: shown .* rotation \(0, 0, [1-9][\d.]+\) sprite enabled colour \(0, 0, 0, 1\)", output);
		// Hero 1 is affordable with 120 coins, so coin buying is enabled. Hero 2 costs 150, more
		// than 120, so it is disabled.
		Assert.Contains("CoinPurchaseButton: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) button enabled", output);
		Assert.Contains("CoinPurchaseButton: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) button disabled", output);
		Assert.Contains("label \"150\"", output);
	}

	[Fact]
	public void BuyWithCoins_TakesThePriceOnlyWhenAffordable()
	{
		// Every character but 02 is owned, with 180 coins. Two drags focus Hero 2, whose coin
		// price is 150.
		string prefs = GameRun.NewPrefs("TotalCoins", "180", "HaveCharacter01", "1", "HaveCharacter03", "1", "HaveCharacter04", "1", "HaveCharacter05", "1",
			"HaveCharacter06", "1", "HaveCharacter07", "1", "HaveCharacter08", "1", "HaveCharacter09", "1", "HaveCharacter10", "1", "HaveCharacter11", "1");
		string output = GameRun.Play(prefs, "click ShopButton;drag -320;wait 0.5;show UnlockAllButton;click CoinPurchaseButton;show ShopCoinsLabel;show Sprite 2;show SelectButton;show UnlockAllButton;click CoinPurchaseButton");
		string shortOfCoins = GameRun.Play(GameRun.NewPrefs("TotalCoins", "120"), "click ShopButton;drag -320;wait 0.5;click CoinPurchaseButton;show ShopCoinsLabel;show Sprite 2");

		Assert.Contains("UnlockAllButton: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) button enabled", output);
		// The purchase leaves 180 - 150 = 30 coins and owns Hero 2, so its sprite turns off and
		// Select appears. With every character owned, Unlock All is disabled.
		Assert.Contains("audio: unlock", output);
		Assert.Contains("label \"30\"", output);
		Assert.Contains("sprite disabled", GameRun.After(output, "show Sprite 2"));
		Assert.Contains("SelectButton: shown", output);
		Assert.Contains("UnlockAllButton: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) button disabled", output);
		// The coin button is gone once the hero is owned, so the harness refuses the second click.
		Assert.Contains("error: CoinPurchaseButton is not shown", output);
		string saved = File.ReadAllText(prefs);
		Assert.Contains("TotalCoins\t30", saved);
		Assert.Contains("HaveCharacter02\t1", saved);
		Assert.Contains("Char02InGamePurchased\t1", saved);
		// With 120 coins the same click does nothing: no sound, coins unchanged, and Hero 2 still
		// unowned.
		Assert.DoesNotContain("audio: unlock", shortOfCoins);
		Assert.Contains("label \"120\"", shortOfCoins);
		Assert.Contains("sprite enabled", GameRun.After(shortOfCoins, "show Sprite 2"));
	}

	[Fact]
	public void Select_TheFocusedOwnedCharacterPlaysAndItsThemeShows()
	{
		// Character 1 is owned. One drag focuses it and Select picks it, and back in the menu its
		// model replaces character 0 and its theme starts after 0.5 s.
		string prefs = GameRun.NewPrefs("HaveCharacter01", "1");
		string output = GameRun.Play(prefs, "click ShopButton;drag -160;wait 0.5;click SelectButton;show SelectedMark;key escape;show Character1(Clone);show Character0(Clone);tap;wait 0.5;show Character1(Clone)");

		Assert.Contains("audio: birds (loop) after 0.5 s", output);
		Assert.Contains("SelectedMark: shown", output);
		Assert.Contains("Character1(Clone): shown", output);
		Assert.Contains("Character0(Clone): hidden", output);
		Assert.Contains("SelectedCharacter\t1", File.ReadAllText(prefs));
	}

	[Fact]
	public void Store_RequestsGoOutPaymentsAreRefusedAndRefundsChangeTheShop()
	{
		// Characters 1 and 2 are owned. Three drags focus Hero 3, and each paid button sends a
		// store request naming its product.
		string prefs = GameRun.NewPrefs("HaveCharacter01", "1", "HaveCharacter02", "1");
		string output = GameRun.Play(prefs, "click ShopButton;drag -480;wait 0.5;click MoneyPurchaseButton;click UnlockAllButton;click RemoveAdsButton;"
			+ "send AppEventHandler OnPurchaseCompleted " + GameRun.ProductId("character03") + ";send Shop UnlockCharacter 3;show Sprite 3;key escape;"
			+ "send AppEventHandler OnPurchaseRefunded " + GameRun.ProductId("character02") + ";click ShopButton;show Sprite 2;show Sprite 1");
		string next = GameRun.Play(prefs, "click ShopButton;show Sprite 2");
		// Every character owned, with unlock-all and ad removal both bought.
		string allOwned = GameRun.NewPrefs(ScreenJobTests.AllOwned.Concat(new[] { "AllCharsUnlocked", "1", "AreAdsRemoved", "1" }).ToArray());
		string refunds = GameRun.Play(allOwned, "click ShopButton;drag -480;wait 0.5;send AppEventHandler OnPurchaseRefunded " + GameRun.ProductId("unlockall") + ";send AppEventHandler OnPurchaseRefunded " + GameRun.ProductId("noads") + ";"
			+ "show UnlockAllButton;show RemoveAdsButton;show Sprite 3;show Sprite 4;show SelectButton;show MoneyPurchaseButton");

		Assert.Matches(@"store: buyProduct \S+\.character03\n", output);
		Assert.Matches(@"store: buyProduct \S+\.unlockall\n", output);
		Assert.Matches(@"store: buyProduct \S+\.noads\n", output);
		// The completion and unlock messages are refused because the phone never sends them, so
		// Hero 3 stays unowned.
		Assert.Contains("error: the phone sends no OnPurchaseCompleted to AppEventHandler", output);
		Assert.Contains("error: the phone sends no UnlockCharacter to Shop", output);
		Assert.Matches(@"Sprite 3: shown .* sprite enabled colour \(0, 0, 0, 1\)", output);
		// Refunding character 02 makes Hero 2 unowned again while Hero 1 stays owned. The next run
		// on the same file still shows it unowned.
		Assert.Matches(@"Sprite 2: shown .* sprite enabled colour \(0, 0, 0, 1\)", GameRun.After(output, "show Sprite 2"));
		Assert.Matches(@"Sprite 1: shown .* sprite disabled", output);
		Assert.Contains("sprite enabled", next);
		// Refunding unlock-all and no-ads re-enables both buttons and makes heroes 3 and 4 unowned
		// again, although the file had them owned. It also switches the focused hero's buttons
		// from Select to buying, and the file records all three changes.
		Assert.Contains("UnlockAllButton: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) button enabled", refunds);
		Assert.Contains("RemoveAdsButton: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) button enabled", refunds);
		// The shop shown on hero 3 follows the refund of unlock all.
		Assert.Matches(@"Sprite 3: shown .* sprite enabled colour \(0, 0, 0, 1\)", refunds);
		Assert.Matches(@"Sprite 4: shown .* sprite enabled colour \(0, 0, 0, 1\)", refunds);
		Assert.Contains("SelectButton: hidden", refunds);
		Assert.Contains("MoneyPurchaseButton: shown", refunds);
		string saved = File.ReadAllText(allOwned);
		Assert.Contains("AreAdsRemoved\t0", saved);
		Assert.Contains("AllCharsUnlocked\t0", saved);
		Assert.Contains("HaveCharacter05\t0", saved);
	}

	[Fact]
	public void Back_EscapeOrTheBackButtonReturnsToTheViewBefore()
	{
		// Escape from the shop and the Back button both return to the main menu with its dropdown
		// and cross-promotion views.
		string output = GameRun.Play("click ShopButton;show;key escape;show;click ShopButton;click BackButton;show");

		Assert.Contains("views: shop", output);
		Assert.Contains("views: mainmenu dropdown crosspromo", GameRun.After(output, "key escape").Split("> click ShopButton")[0]);
		Assert.Contains("views: mainmenu dropdown crosspromo", GameRun.After(output, "click BackButton"));
	}
}

/// <summary>
/// Menu jobs: options and sound, sharing, saved data across runs, screen effects and the camera
/// strip.
/// </summary>
public class MenuJobTests
{
	[Fact]
	public void Options_TheMenuOpensTheSoundSwitchHoldsAndTheServicesAreAsked()
	{
		// First run with fresh saved data; the second run uses the same file.
		string prefs = GameRun.NewPrefs();
		// The sound button stays at scale 0 until the options menu opens. Muting stops the music
		// and sets the listener volume to 0.
		string output = GameRun.Play(prefs, "show SoundButton;click OptionsButton;wait 0.5;show SoundButton;click SoundButton;show Audio;show SoundOff;click RestoreButton;click RateButton;"
			+ "click LeaderboardButton;dialog no;click LeaderboardButton;dialog yes;send AppEventHandler OnSignedIn;click LeaderboardButton;click OptionsButton;wait 0.5;show SoundButton");
		string next = GameRun.Play(prefs, "show Audio;show SoundOn;click OptionsButton;click ShopButton;key escape;click OptionsButton;wait 0.5;show SoundButton;click SoundButton;show Audio;show SoundOn");

		Assert.Contains("SoundButton: shown position (0, 0, 0) scale (0, 0, 0)", output);
		Assert.Contains("SoundButton: shown position (0, 0, 0) scale (1, 1, 1)", output);
		Assert.Contains("audio music stopped volume 1 listener 0", output);
		Assert.Contains("SoundOff: shown", output);
		Assert.Contains("store: restorePurchases", output);
		Assert.Contains("rate: asks for a rating", output);
		// The leaderboard first asks to sign in. No does nothing and yes starts sign-in; the board
		// opens once the signed-in event arrives, and on every click after.
		Assert.Contains("dialog: Leaderboard:", output);
		Assert.Contains("dialog: answered yes\nsignin: initGameCenterManager", output);
		Assert.DoesNotContain("signin:", output.Split("dialog: answered no")[0]);
		Assert.DoesNotContain("leaderboard: show", output.Split("> send AppEventHandler OnSignedIn")[0]);
		Assert.Contains("> send AppEventHandler OnSignedIn\nleaderboard: show leaderboard_best_score\n> click LeaderboardButton\nleaderboard: show leaderboard_best_score", output);
		// Clicking Options again closes the menu, back to scale 0.
		Assert.Contains("SoundButton: shown position (0, 0, 0) scale (0, 0, 0)", GameRun.After(output, "click OptionsButton"));
		// The mute is saved: the second run starts muted with the listener at 0, and unmuting
		// plays the music with the listener at 1.
		Assert.Contains("audio: music (loop) (muted)", next);
		Assert.Contains("listener 0", next.Split("> click")[0]);
		Assert.Contains("SoundOn: hidden", next);
		// The menu left while it opened opens again.
		Assert.Contains("SoundButton: shown position (0, 0, 0) scale (1, 1, 1)", next);
		Assert.Contains("audio music playing volume 1 listener 1", next);
		Assert.Contains("SoundOn: shown", next);
	}

	[Fact]
	public void ShareAndCrossPromotion_SendTheMessageAndOpenTheWebAddress()
	{
		// Share posts one of two messages. Cross promotion checks whether the other game is
		// installed before opening its store page.
		string output = GameRun.Play("click ShareButton;click CrossPromoButton");

		Assert.Contains("android: CheckIsPackageInstalled com.example.othergame -> not installed", output);
		// Either message may come, so the pattern accepts both.
		Assert.Matches(@"share: subject= text=(Come and run down the endless stairs with me!|How far down can you go\? Try the endless stairs!)", output);
		Assert.Contains("url: https://play.example.com/store/apps/details?id=com.example.othergame", output);
	}

	[Fact]
	public void SavedData_ASecondRunStartsWithWhatTheFirstSaved()
	{
		// The run starts with 300 coins and ads removed. It refunds the ad removal, buys Hero 1
		// for 100 coins, selects it, mutes the sound and plays a four-tap game that ends within 11
		// s.
		string prefs = GameRun.NewPrefs("TotalCoins", "300", "AreAdsRemoved", "1");
		GameRun.Play(prefs, "send AppEventHandler OnPurchaseRefunded " + GameRun.ProductId("noads") + ";click ShopButton;drag -160;wait 0.5;click CoinPurchaseButton;click SelectButton;key escape;click OptionsButton;wait 0.5;click SoundButton;click OptionsButton;wait 0.5;tap;tap;tap;tap;wait 11");
		string output = GameRun.Play(prefs, "show;show Character1(Clone);show SoundOff;click ShopButton;wait 0.5;show RemoveAdsButton;show Sprite 1");

		// The second run starts with 200 coins, Hero 1 on the menu with its birds theme muted, ad
		// removal for sale again, Hero 1 still owned and a best score of 3 from that game.
		Assert.Contains("label MenuCoinsLabel: 200", output);
		Assert.Contains("Character1(Clone): shown", output);
		Assert.Contains("audio: birds (loop) (muted)", output);
		Assert.Contains("SoundOff: shown", output);
		Assert.Contains("RemoveAdsButton: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) button enabled", output);
		Assert.Contains("sprite disabled", GameRun.After(output, "show Sprite 1"));
		Assert.Contains("BestScore\t3", File.ReadAllText(prefs));
	}

	[Fact]
	public void ScreenEffects_TweensRotationShineSortingAndSounds()
	{
		// The tweens are timed by waiting between shows. 0.05 s after a click the Share button is
		// mid-press at scale 1.13, and it is back at 1 by 0.35 s.
		string output = GameRun.Play("click ShareButton;wait 0.05;show ShareButton;wait 0.3;show ShareButton;show OptionsButton;wait 1;show OptionsButton;show Shine;wait 2.5;show Shine;"
			+ "show Character0(Clone);tap;tap;show Audio: step;wait 0.3;show Audio: step");

		Assert.Contains("ShareButton: shown position (0, 0, 0) scale (1.13, 1.13, 1)", output);
		Assert.Contains("ShareButton: shown position (0, 0, 0) scale (1, 1, 1)", output);
		// The Options button turns steadily: 11 degrees at 0.35 s and 41 degrees a second later,
		// about 30 degrees a second.
		Assert.Contains("OptionsButton: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 11)", output);
		Assert.Contains("OptionsButton: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 41)", output);
		// The shine moves from (-3, 4) to an x above 2 within 2.5 s.
		Assert.Contains("Shine: shown position (-3, 4, 0)", output);
		Assert.Contains("Shine: shown position (2.", output);
		// After two taps the character is in the left lane at x = -0.75, below y = -3, with a
		// sorting order in the thirties.
		Assert.Matches(@"Character0\(Clone\): shown position \(-0.75, -3.\d+, 0\) .* order 3\d\b", output);
		// A step sound exists right after the taps and is gone 0.3 s later.
		Assert.Contains("Audio: step: shown", output);
		Assert.Contains("error: no object Audio: step", output);
	}

	[Fact]
	public void CameraStrip_MovesBothCamerasUpAndBack()
	{
		// The strip message lifts the bottom of both camera viewports to 0.1. An all-zero strip
		// puts both back to the full (0, 0, 1, 1).
		string output = GameRun.Play("send GameplayCamera ChangeCameraRect 0,0,720,128;show GameplayCamera;show UICamera;send GameplayCamera ChangeCameraRect 0,0,0,0;show GameplayCamera;show UICamera");

		Assert.Contains("GameplayCamera: shown position (0, 0, -10) scale (1, 1, 1) rotation (0, 0, 0) rect (0, 0.1, 1, 1)", output);
		Assert.Contains("UICamera: shown position (0, 0, -10) scale (1, 1, 1) rotation (0, 0, 0) rect (0, 0.1, 1, 1)", output);
		Assert.Contains("rect (0, 0, 1, 1)", GameRun.After(output, "send GameplayCamera ChangeCameraRect 0,0,0,0"));
		Assert.DoesNotContain("rect (0, 0.1", GameRun.After(output, "send GameplayCamera ChangeCameraRect 0,0,0,0"));
	}
}
