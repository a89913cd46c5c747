// Test helper: starts the game as the host does, with PlayerPrefs in a file of the test's own.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TestGame : IDisposable
{
	/// <summary>The score server's stand-in on 127.0.0.1, which every test's game is pointed at.</summary>
	public static readonly ScoreService Scores = new ScoreService();

	static TestGame()
	{
		Environment.SetEnvironmentVariable("SCORE_SERVICE_URL", Scores.Url);
	}

	public readonly StringWriter Output = new StringWriter();
	public readonly Host Host;
	readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

	/// <summary>A device whose saved PlayerPrefs are those given as JSON, or none.</summary>
	public TestGame(string prefsJson = null)
	{
		EngineHost.Reset();
		Constants.LEVEL_MAIN = true;
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		if (prefsJson != null)
			File.WriteAllText(prefsFile, prefsJson);
		PlayerPrefs.Reload();
		Host = new Host(Output);
		Host.Start();
	}

	/// <summary>The player quits and starts the game again on the same device.</summary>
	public TestGame Restart()
	{
		EngineHost.Reset();
		Constants.LEVEL_MAIN = true;
		return new TestGame(File.ReadAllText(prefsFile));
	}

	/// <summary>Runs the commands and returns what the host printed for them.</summary>
	public string Run(params string[] commands)
	{
		Output.GetStringBuilder().Clear();
		foreach (string command in commands)
			Host.Execute(command);
		return Output.ToString();
	}

	/// <summary>A map (map 1 unless told) through the splash into its level, past the opening dialog; random numbers seeded.</summary>
	public string StartLevel(string map = "map1", int seed = 1)
	{
		UnityEngine.Random.seed = seed;
		return Run("click " + map, "wait 3", "click SplashScreen", "wait 1", "click btnStart");
	}

	/// <summary>Runs the body on a device whose locale writes decimals with a comma (German).</summary>
	public static void WithCommaDecimals(Action body)
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			body();
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	public int Food
	{
		get { return int.Parse(Text("lblFood")); }
	}

	public T Find<T>(string name) where T : Component
	{
		return Host.FindObject(name).GetComponent<T>();
	}

	public string Text(string name)
	{
		return Host.TextOf(Host.FindControl(name));
	}

	public void Dispose()
	{
		Assert.Empty(EngineHost.Exceptions);
		EngineHost.Reset();
		File.Delete(prefsFile);
	}
}
