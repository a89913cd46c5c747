// The host's entry: starts the game in its first scene and reads the player's commands from standard input.
using System;

public static class Program
{
	public static void Main()
	{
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
