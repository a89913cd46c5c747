// A level's menus and extras, added to the level scene: pause and options, quests, surrender, the bread
// shop, the camera and the decor scripts.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static void LevelMenus(GameObject root, DfManagerInGame manager)
	{
		// The HUD's menu buttons.
		GameObject hud = manager.pnlUI.gameObject;
		Kit.Button("btnPause", hud, "Pause", manager.OptionsFromUi);
		Kit.Button("btnQuests", hud, "Quests", manager.QuestFromUi);
		Kit.Button("btnBreadShop", hud, "Bread shop", manager.BreadShopFromUi);

		PauseMenu(manager);
		BreadShop(manager);
		QuestPortrait(manager);
		Decor(manager);
	}

	/// <summary>Pause (the volume sliders, resume, surrender) and the surrender question, whose yes goes back to the main menu.</summary>
	static void PauseMenu(DfManagerInGame manager)
	{
		GameObject pause = manager.pnlPause.gameObject;
		Localized(Kit.Ui<dfLabel>("lblTitlePause", pause, "Paused"));
		Localized(Kit.Ui<dfLabel>("lblSoundControl", pause, "Sound"));
		Localized(Kit.Ui<dfLabel>("lblBackground", pause, "Music"));
		Localized(Kit.Ui<dfLabel>("lblEffects", pause, "Sound effects"));
		foreach (bool background in new[] { true, false })
		{
			dfSlider slider = Kit.Ui<dfSlider>(background ? "sliderBackground" : "sliderEffects", pause);
			slider.MaxValue = 1f;
			SoundControl control = slider.gameObject.AddComponent<SoundControl>();
			control.background = background;
			Localized(Kit.Button(background ? "btnResetBackground" : "btnResetEffects", pause, "Reset", control.ResetBackgroundSound));
		}
		Localized(Kit.Button("btnResume", pause, "Resume", manager.UiFromOptions));
		Localized(Kit.Button("btnSurrender", pause, "Surrender", manager.ConfirmFromPause));

		GameObject confirmation = manager.pnlConfirmation.gameObject;
		Localized(Kit.Ui<dfLabel>("lblSurrender", confirmation, "Do you really want to surrender?"));
		Localized(Kit.Button("btnYes", confirmation, "Yes", manager.BackToMain));
		Localized(Kit.Button("btnNo", confirmation, "No", manager.PauseFromConfirm));
	}

	/// <summary>The bread shop: three packs of food for saved coins, the coins left, and the way back; its message shows on lblInfo.</summary>
	static void BreadShop(DfManagerInGame manager)
	{
		GameObject bread = manager.pnlBread.gameObject;
		GameObject shop = Kit.Ui<dfPanel>("pnlBreadShop", bread).gameObject;
		Localized(Kit.Ui<dfLabel>("lblTitleGems", shop, "Bread shop"));
		ShopBread seller = shop.AddComponent<ShopBread>();
		seller.shopCoins = Kit.Ui<dfLabel>("lblCoins", shop);
		Kit.Button("btnBread1", shop, "1000 food: 150 coins", seller.AddBread1);
		Kit.Button("btnBread2", shop, "2000 food: 300 coins", seller.AddBread2);
		Kit.Button("btnBread3", shop, "3000 food: 450 coins", seller.AddBread3);
		Kit.Button("btnLeaveBreadShop", bread, "Back", manager.UiFromBreadShop);
		// The message shows at once and fades out.
		dfTweenFloat fade = manager.lblInfo.GetComponent<dfTweenFloat>();
		fade.StartValue = 1f;
		fade.EndValue = 0f;
		fade.Length = 3f;
	}

	/// <summary>
	/// The quest portrait's first tween brings it up, and the second takes it back down when the first
	/// ends. The quest panel fades in and out by its own tween, set by the manager.
	/// </summary>
	static void QuestPortrait(DfManagerInGame manager)
	{
		dfTweenVector3[] tweens = manager.questPicoka.GetComponents<dfTweenVector3>();
		tweens[0].TweenCompleted += tween => tweens[1].Play();
	}

	/// <summary>
	/// Scenery that only animates: a looping torch flame, smoke played once, the flowing river and, on
	/// map 3, the ground's baked light; on the tower prefabs, the range indicator shown while the pointer
	/// is over a tower, and the archers who turn to their target.
	/// </summary>
	static void Decor(DfManagerInGame manager)
	{
		GameObject scenery = Kit.Obj("Scenery");
		GameObject torch = Kit.Obj("Torch", scenery);
		torch.transform.position = new Vector3(-20f, 0f, 6f);
		torch.AddComponent<MeshRenderer>();
		torch.AddComponent<SpriteLoop>()._fps = 8;

		GameObject smoke = Kit.Obj("Smoke", scenery);
		smoke.transform.position = new Vector3(20f, 0f, 6f);
		smoke.AddComponent<MeshRenderer>();
		SpriteSheet sheet = smoke.AddComponent<SpriteSheet>();
		sheet._uvTieX = sheet._uvTieY = 6;
		sheet._fps = 3;

		GameObject river = Kit.Obj("River", scenery);
		river.transform.position = new Vector3(0f, -0.1f, -10f);
		river.AddComponent<MeshFilter>();
		river.AddComponent<MeshRenderer>().materials = new[] { new Material((Shader)null) { name = "Water" } };
		river.AddComponent<skriptaReka>();

		// Map 3 keeps its own light (no day and night): its ground flickers between the scene's three lightmaps.
		if (Application.loadedLevel == 3)
		{
			LightmapSettings.lightmaps = new[] { new LightmapData(), new LightmapData(), new LightmapData() };
			GameObject ground = Kit.Obj("Ground", scenery);
			ground.transform.position = new Vector3(0f, -0.2f, 0f);
			ground.AddComponent<MeshRenderer>();
			ground.AddComponent<BrisiLajtmapu>();
		}

		PositionHandler handler = manager.GetComponent<PositionHandler>();
		foreach (GameObject first in handler.humanPrefabTowers.Concat(handler.orcPrefabTowers))
			for (GameObject tier = first; tier != null; tier = tier.GetComponent<Upgrade>().options[0].swapModel)
				TowerDecor(tier.GetComponent<Tower>());
		TowerDecor(manager.humanHome.GetComponent<Tower>());
		TowerDecor(manager.orcHome.GetComponent<Tower>());
	}

	/// <summary>A tower's range indicator; on an archer tower, the archer who turns, carrying the point the arrows leave from.</summary>
	static void TowerDecor(Tower tower)
	{
		tower.rangeInd = tower.transform.Find("RangeIndicator").gameObject;
		if (tower.shootAnim == null)
			return;
		tower.archerRotation = Kit.Obj("Archer", tower.gameObject).AddComponent<ArcherRotation>();
		tower.shotPos.parent = tower.archerRotation.transform;
	}
}
