/*
 * Plays one short game per case in a separate process, each with its own saved-data file and seed
 * 1, and checks which views, ads and saved counters follow it. Game is the script for that: a tap
 * that starts play, eight seconds of waiting, then a bare show whose printed views the asserts
 * read.
 */
using System.IO;
using System.Linq;
using Xunit;

// Rules of the game's flow that need the whole scene: the example in its own process.
public class FlowRuleTests
{
	const string Game = "tap;wait 8;show";

	/// <summary>
	/// The saved data picks the view after the game: 500 coins after 5 games gives the gift, and
	/// 100 coins after 1 game gives the shop. No prior game, 99 coins or every character owned
	/// gives the score views.
	/// </summary>
	[Fact]
	public void AfterAGameTheForksOpenTheGiftThenTheShopBannerThenTheScore()
	{
		string gift = GameRun.Play(GameRun.NewPrefs("TotalCoins", "500", "TotalGamesPlayed", "5"), Game);
		string shop = GameRun.Play(ScreenJobTests.NoGiftDue("TotalCoins", "100", "TotalGamesPlayed", "1"), Game);
		string firstGame = GameRun.Play(ScreenJobTests.NoGiftDue("TotalCoins", "100"), Game);
		string shortOfCoins = GameRun.Play(ScreenJobTests.NoGiftDue("TotalCoins", "99", "TotalGamesPlayed", "1"), Game);
		string allOwned = GameRun.Play(ScreenJobTests.NoGiftDue(ScreenJobTests.AllOwned.Concat(new[] { "TotalCoins", "500", "TotalGamesPlayed", "1" }).ToArray()), Game);

		Assert.Contains("views: surprisebox_viewbanner", gift);
		Assert.Contains("views: shop_viewbanner", shop);
		Assert.Contains("views: score scorebanner dropdown", firstGame);
		Assert.Contains("views: score scorebanner dropdown", shortOfCoins);
		Assert.Contains("views: score scorebanner dropdown", allOwned);
	}

	/// <summary>
	/// TotalGamesPlayed 2 makes this the third game, which must show the interstitial; 3, or
	/// AreAdsRemoved 1, must not.
	/// </summary>
	[Fact]
	public void TheInterstitialComesEveryThirdGameUnlessAdsAreRemoved()
	{
		string third = GameRun.Play(ScreenJobTests.NoGiftDue("TotalGamesPlayed", "2"), Game);
		string fourth = GameRun.Play(ScreenJobTests.NoGiftDue("TotalGamesPlayed", "3"), Game);
		string removed = GameRun.Play(ScreenJobTests.NoGiftDue("TotalGamesPlayed", "2", "AreAdsRemoved", "1"), Game);

		Assert.Contains("ad: showHZInterstitialAd score-menu", third);
		Assert.DoesNotContain("ad: showHZInterstitialAd", fourth);
		Assert.DoesNotContain("ad: showHZInterstitialAd", removed);
	}

	[Fact]
	public void TheVideoBannerCountsGamesOnlyWhileNoVideoIsWaiting()
	{
		string first = ScreenJobTests.NoGiftDue();
		// Appending to the script turns its last show into show VideoBanner.
		string firstOutput = GameRun.Play(first, Game + " VideoBanner");
		string waiting = ScreenJobTests.NoGiftDue("GamesPlayedAfterVideo", "1", "CanSeeNewVideo", "1");
		GameRun.Play(waiting, Game);

		Assert.Contains("VideoBanner: hidden", firstOutput);
		// The process writes its saved data back to the file it was given, so the counters are
		// read from there.
		Assert.Contains("GamesPlayedAfterVideo\t1", File.ReadAllText(first));
		Assert.Contains("GamesPlayedAfterFreeCoins\t1", File.ReadAllText(first));
		Assert.Contains("GamesPlayedAfterVideo\t1", File.ReadAllText(waiting));
		Assert.Contains("TotalGamesPlayed\t1", File.ReadAllText(waiting));
	}

	[Fact]
	public void ANewPlayerOwnsTheFirstCharacterWithSoundOnAndTheRestAtZero()
	{
		string prefs = GameRun.NewPrefs();
		GameRun.Play(prefs, "");
		string saved = File.ReadAllText(prefs);

		Assert.Contains("HaveCharacter00\t1", saved);
		Assert.Contains("IsAudioEnabled\t1", saved);
		Assert.Contains("HaveCharacter01\t0", saved);
		Assert.Contains("TotalCoins\t0", saved);
		Assert.Contains("SelectedCharacter\t0", saved);
		Assert.Contains("Achievement00\t0", saved);
		Assert.Contains("LastFreeGiftTime\t\n", saved);
	}

	[Fact]
	public void TheTutorialShowsOnlyInTheSessionsFirstTwoGames()
	{
		string output = GameRun.Play(ScreenJobTests.NoGiftDue(), "tap;show TapHint;wait 8;tap;show TapHint;wait 10;show;tap;show TapHint;show");
		// Each command is echoed after "> ", so splitting on "> tap" gives the start-up output,
		// then one piece per game beginning at its tap.
		string[] games = output.Split("> tap");

		Assert.Contains("TapHint: shown", games[1]);
		Assert.Contains("TapHint: shown", games[2]);
		Assert.Contains("views: score", games[2]);
		Assert.Contains("TapHint: hidden", games[3]);
		Assert.Contains("views: gameplay", games[3]);
	}
}
