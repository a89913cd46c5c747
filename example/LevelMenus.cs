// A level's menus and extras, added to the level scene: pause and options, quests, surrender, the bread
// shop, the camera and the decor scripts.
using UnityEngine;

public static partial class Scenes
{
	static void LevelMenus(GameObject root, DfManagerInGame manager)
	{
	}
}
