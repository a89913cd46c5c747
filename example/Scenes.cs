// The scenes of the build, by name and build index, as the game's build settings list them.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("MainMenu", 0, MainMenu);
		for (int level = 1; level <= 10; level++)
			EngineHost.RegisterScene("Level" + level, level, Level);
	}
}
