using System;
using System.IO;
using System.Linq;
using Xunit;

// Jobs 11-23 of ../shared/jobs.md, each run the way a player does: the example in its own process.
public class ScreenJobTests
{
	static readonly string Descending = "tap;" + string.Concat(Enumerable.Repeat("wait 0.3;tap;", 22));

	// Saved data where no free gift is due: the gift was given just now, the next waits 120 s.
	public static string NoGiftDue(params string[] more)
	{
		return GameRun.NewPrefs(new[] { "FreeGiftIndex", "1", "LastFreeGiftTime", DateTime.Now.Ticks.ToString() }.Concat(more).ToArray());
	}

	[Fact]
	public void ScoreScreen_ScoresCoinCountUpAdShareAndQuit()
	{
		string output = GameRun.Play(NoGiftDue("TotalGamesPlayed", "2", "TotalCoins", "10", "BestScore", "30"),
			Descending + "wait 7;show;click ShareScoreButton;key escape;dialog no;key escape;dialog yes;show");

		Assert.Contains("audio: coins-granted\naudio: coins-counting (loop)", output);
		Assert.Contains("ad: showHZInterstitialAd score-menu", output);
		Assert.Contains("label BestScoreLabel: 30", output);
		Assert.Contains("label LastScoreLabel: 18", output);
		Assert.Contains("label TotalCoinsLabel: 13", output);
		Assert.Contains("share: subject= text=New record: 18 steps! Can you beat it?", output);
		Assert.Contains("dialog: answered no", output);
		Assert.EndsWith("dialog: answered yes\nquit: Application.Quit\n", output);
	}

	[Fact]
	public void VideoBanner_ShowsEverySecondGameAndTheRewardCountsUp()
	{
		string prefs = NoGiftDue("GamesPlayedAfterVideo", "1", "TotalCoins", "10");
		string output = GameRun.Play(prefs, "tap;wait 8;show VideoBanner;click VideoBanner;show VideoBanner;send VideoBanner GrantFreeCoins;wait 0.1;show TotalCoinsLabel;wait 3;show TotalCoinsLabel;tap;show");

		Assert.Contains("VideoBanner: shown", output);
		Assert.Contains("ad: isAvailableHZIncentivizedAd free-coins -> false", output);
		Assert.Contains("message: No videos available", output);
		Assert.Contains("VideoBanner: hidden", GameRun.After(output, "click VideoBanner"));
		Assert.DoesNotContain("label \"60\"", GameRun.After(output, "send VideoBanner").Split("> wait 3")[0]);
		Assert.Contains("label \"60\"", GameRun.After(output, "wait 3"));
		Assert.Contains("views: gameplay", GameRun.After(output, "tap"));
		string saved = File.ReadAllText(prefs);
		Assert.Contains("GamesPlayedAfterVideo\t0", saved);
		Assert.Contains("TotalCoins\t60", saved);
	}

	[Fact]
	public void FreeGift_TheFirstBoxGivesTheFreeCharacterLaterBoxesCoins()
	{
		string first = GameRun.NewPrefs();
		string output = GameRun.Play(first, "tap;wait 8;show;tap;wait 0.2;show;tap;wait 2.5;show;show Character1(Clone);tap;wait 0.2;show");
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
		string saved = File.ReadAllText(first);
		Assert.Contains("HaveCharacter01\t1", saved);
		Assert.Contains("SelectedCharacter\t1", saved);
		Assert.Contains("FreeGiftIndex\t1", saved);
		Assert.Contains("label BoxCoinsLabel: 25", later);
		Assert.Contains("label BoxTotalCoinsLabel: 30", later);
	}
}
