// The host's entry: starts the game in its first scene and reads the player's commands from standard input.
using System;

public static class Program
{
	public static void Main()
	{
		// The score server is a stand-in on this machine unless the setting points elsewhere.
		if (Environment.GetEnvironmentVariable("SCORE_SERVICE_URL") == null)
			Environment.SetEnvironmentVariable("SCORE_SERVICE_URL", new ScoreService().Url);
		Host host = new Host(Console.Out);
		host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!host.Execute(line))
				break;
		}
	}
}
