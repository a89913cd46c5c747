using UnityEngine;

/// <summary>
/// Values shared by the menu and the levels.
/// </summary>
public static class Constants {

	// True while the main menu is up; SplashScreen sets it false once a level has loaded and
	// true again when a scene without DfManagerInGame loads. The game starts in the menu.
	public static bool LEVEL_MAIN = true;

	// Feature level of this build. 1 and up: the AI picks targets by difficulty and blows the
	// trumpet; 2 and up: the boss button and the AI bosses (difficulty 3).
	public const int UPDATE_VERSION = 2;

	// Radius of the ring units take around a main tower; DfManagerInGame sets it per level
	// (0.7 on level 2, 1.5 elsewhere).
	public static float POINT_ON_CIRCLE = 1.5f;

	// Palette slots 1-3 build towers, slots from this one up (4-6) recruit soldiers 0-2.
	public const int CHARACTER_INDEX_ON_GUI = 4;

	// Seconds between AI boss spawns. Integer Random.Range, so 200 to 299; the player's own
	// boss button is ready again after 300.
	public const int BOSS_MIN_WAIT_RANGE = 200;
	public const int BOSS_MAX_WAIT_RANGE = 300;
}
