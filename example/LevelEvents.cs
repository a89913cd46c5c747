// A level's events, added to the level scene: weather and sky, the summons, the golem, hazards,
// reinforcements and preplaced towers.
using UnityEngine;

public static partial class Scenes
{
	static void LevelEvents(GameObject root, DfManagerInGame manager, Prefabs prefabs)
	{
	}
}
