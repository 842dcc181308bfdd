/*
 * Plays scripted sessions of the example in a separate process through GameRun.Play and checks the
 * lines it prints: audio cues, views, labels and the position lines that show writes for named
 * objects. Runs use seed 1 unless a test passes another, and a test that reads saved data hands in
 * its own prefs file. Y takes the vertical coordinate from such a line.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Jobs 1-10 of ../shared/jobs.md, each run the way a player does: the example in its own process.
public class PlayJobTests
{
	// A tap to start, then a tap every 0.3 s: coins come up from the bottom, then a static enemy
	// blocks the lane (seed 1).
	internal static readonly string Descending = "tap;" + string.Concat(Enumerable.Repeat("wait 0.3;tap;", 22));

	static float Y(string output, string name)
	{
		// From "StairStep(Clone): shown position (0, 8.07, 0)" it captures 8.07. The last match
		// wins, InvariantCulture keeps the dot as the decimal point, and a name that is never
		// printed makes the index -1 and throws.
		MatchCollection m = Regex.Matches(output, Regex.Escape(name) + @": \w+ position \([-\d.]+, ([-\d.]+)");
		return float.Parse(m[m.Count - 1].Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void Start_TheMenuShowsTheCoinsAndTheSceneLives()
	{
		// Over the 1.2 s wait, CloudPoint0 must move 0.6 units, from x -5 to -4.4, and the
		// character must drop from y 3 to -3.8.
		string output = GameRun.Play(GameRun.NewPrefs("TotalCoins", "42"), "show CloudPoint0;show Character0(Clone);wait 1.2;show;show Fade;show CloudPoint0;show Character0(Clone)");

		Assert.Contains("audio: music (loop)", output);
		Assert.Contains("audio: wind (loop)", output);
		Assert.Contains("views: mainmenu dropdown crosspromo", output);
		Assert.Contains("label MenuCoinsLabel: 42", output);
		Assert.Matches(@"Fade: shown .* alpha 0\b", output);
		Assert.Contains("CloudPoint0: shown position (-5, 5, 0)", output);
		Assert.Contains("CloudPoint0: shown position (-4.4, 5, 0)", output);
		Assert.Contains("Character0(Clone): shown position (-0.75, 3, 0)", output);
		Assert.Contains("Character0(Clone): shown position (-0.75, -3.8, 0)", output);
	}

	[Fact]
	public void Play_ATapStartsTheGameWithTheTutorial()
	{
		string output = GameRun.Play("tap;show;show TapHint;tap;tap;tap;show TapHint;show SlideLeftHint;swipe right;show SlideLeftHint;show SlideRightHint;swipe left;show SlideRightHint");

		Assert.Contains("views: gameplay", output);
		Assert.Contains("TapHint: shown", output);
		Assert.Contains("TapHint: hidden", output);
		Assert.Contains("SlideLeftHint: shown", output);
		// After starts at the last swipe right, so these hints are read only from what came after
		// it.
		Assert.Contains("SlideLeftHint: hidden", GameRun.After(output, "swipe right"));
		Assert.Contains("SlideRightHint: shown", GameRun.After(output, "swipe right"));
		Assert.Contains("SlideRightHint: hidden", GameRun.After(output, "swipe left"));
	}

	[Fact]
	public void Move_TapsStepSwipesChangeLaneAndAMoveWaitsForTheCurrentOne()
	{
		// The first tap only starts play, so the second gives score 1, and the last two taps bring
		// it to 3.
		string output = GameRun.Play("tap;tap;wait 0.3;show ScoreLabel;swipe right;wait 0.3;show Character0(Clone);swipe right;wait 0.3;show Character0(Clone);tap;tap;wait 0.5;show ScoreLabel");

		Assert.Contains("ScoreLabel: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) label \"1\"", output);
		// The echoed commands must follow one another with no line between them, and the second
		// swipe right also ends at x 0.75, at y 3.32.
		Assert.Matches(@"> swipe right\n> wait 0.3\n> show Character0\(Clone\)\nCharacter0\(Clone\): shown position \(0.75,", output);
		Assert.Matches(@"> swipe right\n> wait 0.3\n> show Character0\(Clone\)\nCharacter0\(Clone\): shown position \(0.75, 3.32", output);
		Assert.Contains("label \"3\"", GameRun.After(output, "show ScoreLabel"));
	}

	[Fact]
	public void Coins_SteppingOntoACoinCollectsIt()
	{
		string output = GameRun.Play(Descending + "show");

		Assert.Contains("audio: coin", output);
		Assert.Contains("label CoinsPickedLabel: 3", output);
	}

	[Fact]
	public void Blocked_AStaticEnemyStopsTheMoveAndShakesTheCamera()
	{
		string output = GameRun.Play(Descending + "show GameplayCamera;show ScoreLabel;wait 1;show GameplayCamera;tap;show ScoreLabel");

		Assert.Contains("audio: shake", output);
		// The camera must be offset to (0.2, 0.1) after the block and back at (0, 0) a second
		// later. The score 18 printed twice means the extra tap added nothing.
		Assert.Contains("GameplayCamera: shown position (0.2, 0.1, -10)", output);
		Assert.Contains("GameplayCamera: shown position (0, 0, -10)", GameRun.After(output, "wait 1"));
		Assert.Equal(2, Regex.Matches(output, "label \"18\"").Count);
	}

	[Fact]
	public void Enemies_AWalkerComesDownTheLaneAndKillsThePlayer()
	{
		// With seed 2, the walker must move from y 6.2 to 5.2 in a second, the spot where the
		// character then stands.
		string output = GameRun.Play("tap;swipe right;wait 1;show DynamicEnemy(Clone);wait 1;show DynamicEnemy(Clone);show Character0(Clone);show Ghost", 2);

		Assert.Contains("DynamicEnemy(Clone): shown position (0.75, 6.2, 0)", output);
		Assert.Contains("audio: lose", output);
		Assert.Contains("DynamicEnemy(Clone): shown position (0.75, 5.2, 0)", output);
		Assert.Contains("Character0(Clone): shown position (0.75, 5.2, 0)", output);
		Assert.Matches(@"Ghost: shown .* renderer enabled", output);
	}

	[Fact]
	public void EndlessStairs_StepsGoRoundAndThePatternsFillThem()
	{
		string output = GameRun.Play("tap;show StairStep(Clone);wait 1.2;show StairStep(Clone);wait 2;show Coin(Clone)");

		Assert.Contains("StairStep(Clone): shown position (0, 8.07, 0)", output);
		// After 1.2 s, the last printed StairStep(Clone) must be below y -11.
		Assert.True(Y(GameRun.After(output, "wait 1.2"), "StairStep(Clone)") < -11);
		Assert.Contains("Coin(Clone): shown", output);
	}

	[Fact]
	public void FallingOut_AboveTheTopOrBelowTheBottomTheCharacterDies()
	{
		// One run waits until the character is above y 8 and dies within the next second; the
		// other taps 40 times with no waits.
		string carried = GameRun.Play("tap;wait 5;show Character0(Clone);wait 1");
		string prefs = GameRun.NewPrefs();
		string ran = GameRun.Play(prefs, "tap;" + string.Concat(Enumerable.Repeat("tap;show ScoreLabel;", 40)));
		// This is the output from the first lose sound on; with no death, IndexOf gives -1 and
		// Substring throws.
		string afterDeath = ran.Substring(ran.IndexOf("audio: lose"));

		Assert.True(Y(carried, "Character0(Clone)") > 8);
		Assert.Contains("audio: lose", GameRun.After(carried, "wait 1"));
		Assert.DoesNotContain("audio: step", afterDeath);
		Assert.DoesNotContain("audio: coin", afterDeath);
		Assert.Contains("label \"" + Regex.Match(System.IO.File.ReadAllText(prefs), @"LastScore\t(\d+)").Groups[1].Value + "\"", afterDeath);
	}

	[Fact]
	public void BestScore_TheMarkerStandsOnTheRecordStepAndANewBestPlaysTheEffect()
	{
		// minScoreToRecord is 18; best 18 puts the marker on step 19, the steps 17 to 21 empty.
		string steps = "tap;" + string.Concat(Enumerable.Repeat("wait 0.3;tap;", 19)) + "wait 0.2;show ScoreLabel;show StepMarker(Clone);show Character0(Clone);wait 0.5;show RecordBanner";
		string record = GameRun.Play(GameRun.NewPrefs("BestScore", "18"), steps);
		string low = GameRun.Play(GameRun.NewPrefs("BestScore", "5"), steps);

		Assert.Contains("label \"19\"", record);
		// The character must end 0 to 0.2 units above the marker, and the single record sound
		// comes after the last tap.
		Assert.InRange(Y(record, "Character0(Clone)") - Y(record, "StepMarker(Clone)"), 0, 0.2f);
		Assert.DoesNotContain("audio: shake", record);
		Assert.Single(Regex.Matches(record, "audio: record"));
		Assert.Contains("audio: record", GameRun.After(record, "tap"));
		Assert.Contains("RecordBanner: shown position (0, 5, 0)", record);
		// With best 5, the marker must be at the origin and no record sound may play.
		Assert.Contains("StepMarker(Clone): shown position (0, 0, 0)", low);
		Assert.DoesNotContain("audio: record", low);
	}

	[Fact]
	public void GameOver_TheResultIsSavedAndTheNextViewOpens()
	{
		string prefs = GameRun.NewPrefs("BestScore", "1", "TotalCoins", "7");
		// The first tap starts play and the next two give the saved score 2. The gameplay views
		// are still open after 8 s, and the gift banner follows the 1.5 s wait.
		string output = GameRun.Play(prefs, "tap;tap;tap;wait 8;show Ghost;show;wait 1.5;show;show Character0(Clone);show Ghost");
		string saved = System.IO.File.ReadAllText(prefs);

		Assert.Matches(@"Ghost: shown position \(-0.52, 9.93, 0\) .* renderer enabled", output);
		Assert.Contains("views: gameplay", GameRun.After(output, "wait 8"));
		Assert.Contains("views: surprisebox_viewbanner", GameRun.After(output, "wait 1.5"));
		Assert.Contains("LastScore\t2", saved);
		Assert.Contains("BestScore\t2", saved);
		// Coins stay at 7. This run never sends OnSignedIn, unlike LoadedSceneTests, and no
		// leaderboard line is allowed.
		Assert.Contains("TotalCoins\t7", saved);
		Assert.Contains("TotalGamesPlayed\t1", saved);
		Assert.DoesNotContain("leaderboard:", output);
		Assert.Contains("Character0(Clone): shown position (-0.75, 1.46, 0)", output);
		Assert.Matches(@"Ghost: shown .* renderer disabled", GameRun.After(output, "wait 1.5"));
	}
}
