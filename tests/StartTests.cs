using Xunit;

public class StartTests
{
	[Fact]
	public void TheSceneLoadsOnTheMainMenuWithTheSavedCoinsAndItsSounds()
	{
		string output = GameRun.Play(GameRun.NewPrefs("TotalCoins", "42"), "wait 1.2;show;show Fade");

		Assert.Contains("audio: music (loop)", output);
		Assert.Contains("audio: wind (loop)", output);
		Assert.Contains("views: mainmenu dropdown crosspromo", output);
		Assert.Contains("label MenuCoinsLabel: 42", output);
		Assert.Contains("Fade: shown", output);
		Assert.Matches(@"Fade: .* alpha 0\b", output);
	}
}
