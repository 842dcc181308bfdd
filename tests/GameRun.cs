using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

// Runs the example (the game's real start) in its own process, as a fresh start of the game, with
// its own saved-data file and seed, and returns what it printed.
public static class GameRun
{
	public static string NewPrefs(params string[] keyValues)
	{
		string path = Path.Combine(Path.GetTempPath(), "stairs-" + Guid.NewGuid().ToString("N") + ".prefs");
		File.WriteAllLines(path, Enumerable.Range(0, keyValues.Length / 2).Select(i => keyValues[2 * i] + "\t" + keyValues[2 * i + 1]));
		return path;
	}

	public static string Play(string prefs, string commands, int seed = 1)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" --prefs \"" + prefs + "\" --seed " + seed)
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		using (Process process = Process.Start(start))
		{
			process.StandardInput.Write(commands.Replace(";", "\n") + "\n");
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}

	public static string Play(string commands, int seed = 1) { return Play(NewPrefs(), commands, seed); }

	// The store product id that src/ShopView.cs asks for, found by its ending (character03,
	// unlockall, noads).
	public static string ProductId(string ending)
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "src", "ShopView.cs"))) dir = Path.GetDirectoryName(dir);
		return Regex.Match(File.ReadAllText(Path.Combine(dir, "src", "ShopView.cs")), "\"([^\"\\s]+\\." + ending + ")\"").Groups[1].Value;
	}

	// The lines printed after the last command that starts with the given text.
	public static string After(string output, string command)
	{
		int at = output.LastIndexOf("> " + command, StringComparison.Ordinal);
		return at < 0 ? "" : output.Substring(at);
	}
}
