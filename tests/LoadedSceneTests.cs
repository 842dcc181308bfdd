/*
 * Loads the example's scene into this test process with Program.Start and drives it with
 * Program.Command and direct calls on its objects. What it prints is read from a StringWriter put
 * in place of Console.Out. Close wipes the scene, the GameDataSingleton instance and every
 * listener on NotificationCenter.defaultCenter, both when a test starts and when it ends. xUnit
 * runs the tests of the "game statics" collection one at a time, which the shared console and
 * statics need.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using Xunit;

// The test's own calls on the game's objects in the scene that the example loads, in this process:
// a store payment (the example never carries one), a game's steps, and the music fades that a
// caller of AudioManager asks for. The game's statics start anew for each test, as in a new run.
[Collection("game statics")]
public class LoadedSceneTests : IDisposable
{
	readonly StringWriter printed = new StringWriter();
	readonly TextWriter console = Console.Out;

	public LoadedSceneTests()
	{
		Console.SetOut(printed);
		Close();
	}

	public void Dispose()
	{
		Close();
		// Close does not touch Host.PrefsFile, so it is reset here before the console goes back.
		Host.PrefsFile = null;
		Console.SetOut(console);
	}

	/// <summary>
	/// Both fields are found by their private names; if one is renamed, GetField returns null and
	/// the call throws. The listeners field must be a dictionary that implements the non-generic
	/// IDictionary.
	/// </summary>
	static void Close()
	{
		Host.UnloadScene();
		typeof(GameDataSingleton).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		((IDictionary)typeof(NotificationCenter).GetField("listeners", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(NotificationCenter.defaultCenter)).Clear();
	}

	static void Commands(string commands)
	{
		// Runs each piece of a semicolon-separated script here, as GameRun's process does with its
		// input lines.
		foreach (string command in commands.Split(';')) Program.Command(command);
	}

	[Fact]
	public void Start_ASceneWhoseCloudThemeHasFewerCloudsThanCloudPointsShowsIt()
	{
		// The callback cuts the first theme's clouds down to its first two.
		Program.Start(GameRun.NewPrefs(), 1, () =>
		{
			Thematic sky = Program.Find("Theme", false).GetComponent<ThematicManager>().thematics[0];
			sky.clouds = new[] { sky.clouds[0], sky.clouds[1] };
		});
		Program.Command("show SkyCloud1(Clone)");

		string output = printed.ToString();
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("audio: wind (loop)", output);
		Assert.Contains("SkyCloud1(Clone): shown", output);
	}

	[Fact]
	public void ShareAndCrossPromotion_OnlyTheAndroidSchemeSetStillChecksThePackage()
	{
		Program.Start(GameRun.NewPrefs(), 1, () => Program.Find("CrossPromoButton", false).GetComponent<NGUIFreeStuffButtons>().SchemeiOSToTest = "");

		Assert.Contains("android: CheckIsPackageInstalled com.example.othergame -> not installed", printed.ToString());
	}

	[Fact]
	public void Move_AQuickSwipeThatLiftsBeforeTimeToReactChangesLane()
	{
		Program.Start(GameRun.NewPrefs(), 1);
		Program.Command("tap");
		// A swipe built frame by frame: the touch starts at the screen centre and moves 60 pixels
		// right each frame, to w/2 + 120, ending on the third. Input is cleared after each step so
		// that no touch is seen twice.
		TouchPhase[] flick = { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended };
		for (int i = 0; i < flick.Length; i++)
		{
			Host.SetTouch(flick[i], new Vector2(Screen.width / 2f + 60 * i, Screen.height / 2f));
			Host.Step();
			Host.ClearInput();
		}
		Commands("wait 0.3;show Character0(Clone)");

		string output = printed.ToString();
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("Character0(Clone): shown position (0.75,", output);
	}

	[Fact]
	public void Store_APurchaseCompletedUnlocksTheCharacterAllCharactersAndRemovesAds()
	{
		string prefs = GameRun.NewPrefs();
		Program.Start(prefs, 1);
		AppEventHandler handler = GameObject.Find("AppEventHandler").GetComponent<AppEventHandler>();

		// Purchases go straight to the handler, with product ids read from src/ShopView.cs by
		// their endings.
		handler.OnPurchaseCompleted(GameRun.ProductId("character03"));
		Commands("click ShopButton;show Sprite 3;show UnlockAllButton");
		handler.OnPurchaseCompleted(GameRun.ProductId("noads"));
		handler.OnPurchaseCompleted(GameRun.ProductId("unlockall"));
		Commands("show Sprite 5;show UnlockAllButton;show RemoveAdsButton");

		string output = printed.ToString();
		// Shop sprites sit 2 units apart, so Sprite 3 is at x 6 and Sprite 5 at x 10.
		// UnlockAllButton stays enabled after character03 alone.
		Assert.Contains("Sprite 3: shown position (6, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) sprite disabled", output);
		Assert.Contains("UnlockAllButton: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) button enabled", output);
		Assert.Contains("Sprite 5: shown position (10, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) sprite disabled", output);
		Assert.Contains("UnlockAllButton: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) button disabled", output);
		Assert.Contains("RemoveAdsButton: shown position (0, 0, 0) scale (1, 1, 1) rotation (0, 0, 0) button disabled", output);
		string saved = File.ReadAllText(prefs);
		Assert.Contains("HaveCharacter03\t1", saved);
		Assert.Contains("HaveCharacter11\t1", saved);
		Assert.Contains("AllCharsUnlocked\t1", saved);
		Assert.Contains("AreAdsRemoved\t1", saved);
	}

	[Fact]
	public void GameOver_ASignedInGameOf50StepsUnlocksTheFirstAchievementOnce()
	{
		string prefs = ScreenJobTests.NoGiftDue();
		Program.Start(prefs, 1);
		Program.Command("send AppEventHandler OnSignedIn");
		for (int game = 0; game < 2; game++)
		{
			Program.Command("tap");
			// Each step the hero reaches, as CharController posts it.
			for (int step = 0; step < 50; step++) NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.onincreasescore));
			Program.Command("wait 12");
		}

		string output = printed.ToString();
		Assert.Equal(2, Regex.Matches(output, "audio: lose").Count);
		// Both games reach 50 steps, yet the unlock and the score report must each come only once.
		Assert.Single(Regex.Matches(output, "achievement: unlock achievement_50_steps"));
		Assert.Single(Regex.Matches(output, "leaderboard: reportScore 50 leaderboard_best_score"));
		Assert.DoesNotContain("achievement_100_steps", output);
		Assert.Contains("Achievement00\t1", File.ReadAllText(prefs));
	}

	/// <summary>
	/// A path point is blocked when it holds an object other than a DynamicEnemy; an empty point,
	/// or one with a walker, is open.
	/// </summary>
	static bool Blocked(PathPoint pp)
	{
		return pp.currentObject != null && pp.currentObject.GetComponent<DynamicEnemy>() == null;
	}

	[Fact]
	public void Stairs_ThePatternsLeaveAWayDownThroughEveryDifficulty()
	{
		Program.Start(GameRun.NewPrefs(), 1);
		Program.Command("wait 0.1");
		CognitiveFlow flow = GameObject.Find("Stairs").GetComponent<CognitiveFlow>();
		List<StairStep> steps = flow.GetComponent<StairsController>().stairStepsList;
		StairStep bottom = steps[20];
		StairStep top = steps[2];

		// The lane each recycled step blocks, in the order the flow fills them, easy to hard.
		string lanes = "";
		// Each round fills the pair, codes the bottom step as X (both lanes blocked), L, R or -
		// (none), then empties both for the next fill. After 300 rounds the flow must be at hard,
		// and adjacent rounds may not block opposite lanes: "L-R" passes, "LR" fails.
		for (int i = 0; i < 300; i++)
		{
			flow.SetObjectsToStair(bottom, top);
			lanes += Blocked(bottom.leftPP) ? (Blocked(bottom.rightPP) ? "X" : "L") : Blocked(bottom.rightPP) ? "R" : "-";
			bottom.RemoveObjectsReference();
			top.RemoveObjectsReference();
		}

		Assert.Equal(CogPatternFolder.PatternDifficulty.hard, flow.currentPatternFolder.difficulty);
		Assert.DoesNotContain("LR", lanes);
		Assert.DoesNotContain("RL", lanes);
		Assert.DoesNotContain("X", lanes);
	}

	[Fact]
	public void ScreenEffects_TheMusicFadesOutAndBackIn()
	{
		Program.Start(GameRun.NewPrefs(), 1);
		AudioManager audio = GameDataSingleton.GetInstance.audioManager;

		// After StopMusic(false), the music must be playing at volume 0.5 at 0.25 s and be
		// stopped, with volume 0 and listener 0, at 0.75 s.
		audio.StopMusic(false);
		Commands("wait 0.25;show Audio;wait 0.5;show Audio");
		audio.PlayMusic(false);
		Commands("wait 1.5;show Audio");
		// Music paused with a fade, then played at once, comes back at its volume.
		audio.PauseMusic(false);
		Commands("wait 0.6");
		audio.PlayMusic(true);
		Commands("show Audio");

		string output = printed.ToString();
		// Text before the first "> wait 0.5" holds only the show after wait 0.25; After keeps
		// everything from the last matching command to the end.
		Assert.Contains("audio music playing volume 0.5 listener 1", output.Split("> wait 0.5")[0]);
		Assert.Contains("audio music stopped volume 0 listener 0", GameRun.After(output, "wait 0.5"));
		Assert.Contains("audio: music (loop)", GameRun.After(output, "wait 0.5"));
		Assert.Contains("audio music playing volume 0.5 listener 1", GameRun.After(output, "wait 1.5"));
		Assert.Contains("audio music playing volume 1 listener 1", GameRun.After(output, "show Audio"));
	}
}
