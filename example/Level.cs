// The level scenes (build indexes 1-10), one plain layout for all ten, built as their scene files would
// be: the camera rig, the manager with its placement and AI scripts, the two homes, the build spots of
// each side, and the HUD the scripts look up, with its buttons bound to the public methods they call.
// The battlefield runs along x: the human home at x = -22, the orc home at x = 22, build spots between.
using UnityEngine;

public static partial class Scenes
{
	static readonly Vector3[] buildSpots = { new Vector3(15f, 0f, 3.5f), new Vector3(15f, 0f, -3.5f), new Vector3(8f, 0f, 3.5f), new Vector3(8f, 0f, -3.5f) };

	public static void Level()
	{
		Prefabs prefabs = new Prefabs();
		LevelCamera();

		GameObject root = Kit.Obj("UI Root", (Transform)null, "gui");
		root.AddComponent<dfPanel>();
		Kit.Ui<dfPanel>("CameraControl", root);
		// The construction panel and the sell dialog fade in; announcements fade out.
		Kit.Ui<dfPanel>("pnlConstruction", root).gameObject.AddComponent<dfTweenFloat>().EndValue = 1f;
		dfTextureSprite questPicoka = Kit.Ui<dfTextureSprite>("QuestPicoka", root);
		Kit.Ui<dfLabel>("lblQuote", questPicoka.gameObject);

		GameObject managerObject = Kit.Obj("GameManager");
		DfManagerInGame manager = managerObject.AddComponent<DfManagerInGame>();
		PositionHandler handler = managerObject.AddComponent<PositionHandler>();
		manager.ai = Kit.Obj("AIHandler").AddComponent<AIHandler>();
		manager.questPicoka = questPicoka;
		manager.dustGO = Resources.Load("Efekti/Prasina") as GameObject;
		// The portrait's two tweens, up and down; the manager sets their positions for the player's side.
		questPicoka.gameObject.AddComponent<dfTweenVector3>();
		questPicoka.gameObject.AddComponent<dfTweenVector3>();
		manager.progressBars = new[] { prefabs.unitBar, prefabs.towerBar };
		manager.humanClip = prefabs.humanClip;
		manager.orcClip = prefabs.orcClip;
		manager.constructionSpot = prefabs.constructionSpot;
		manager.soldierSpot = prefabs.soldierSpot;
		manager.pnlCameraControl = GameObject.Find("CameraControl");
		handler.skela = prefabs.skela;
		handler.humanPrefabTowers = prefabs.humanTowers;
		handler.orcPrefabTowers = prefabs.orcTowers;
		handler.humans = prefabs.humans;
		handler.orcs = prefabs.orcs;

		manager.humanHome = Home("HumanBase", true, new Vector3(-22f, 0f, 0f), prefabs);
		manager.orcHome = Home("OrcBase", false, new Vector3(22f, 0f, 0f), prefabs);
		GameObject spots = Kit.Obj("ConstructionSpots");
		spots.AddComponent<ConstructionSpots>();
		for (int i = 0; i < buildSpots.Length; i++)
		{
			BuildSpot("HumanSpot" + (i + 1), "humanTeren", new Vector3(-buildSpots[i].x, 0f, buildSpots[i].z), spots);
			BuildSpot("OrcSpot" + (i + 1), "orcTeren", buildSpots[i], spots);
		}

		Hud(root, manager);
		LevelEvents(root, manager, prefabs);
		LevelMenus(root, manager);
		Kit.Fill(manager);
		// The scene leaves the portrait's tweens empty: the manager takes them from the portrait.
		manager.picokaShow = manager.picokaHide = null;
	}

	/// <summary>The rig the camera control pans (tagged for the earthquake), looking down, with the camera 12 units back along it (its zoom), its music and effects.</summary>
	static void LevelCamera()
	{
		GameObject rig = Kit.Obj("CameraRig", (Transform)null, "cameraControl");
		rig.transform.position = new Vector3(0f, 30f, 0f);
		GameObject camera = Kit.Obj("Main Camera", rig, "MainCamera");
		camera.transform.localPosition = new Vector3(0f, 0f, -12f);
		rig.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		Kit.Obj("SoundEffect", camera).AddComponent<AudioSource>();
		camera.AddComponent<CameraAudio>();
		rig.AddComponent<CameraControlNew>();
	}

	/// <summary>A side's home: the townhall ("MainTower", as the units look it up) that recruits its soldiers.</summary>
	static Transform Home(string name, bool human, Vector3 position, Prefabs prefabs)
	{
		GameObject holder = Kit.Obj(name);
		GameObject home = Kit.Obj("MainTower", holder);
		Tower tower = prefabs.TowerOn(home, human, new Vector3(2.5f, 4f, 2.5f), new UpgOptions { id = 10, damage = 15, maxhealth = 1000, radius = 5f, shootDelay = 1.5f });
		tower.townhall = true;
		tower.built = true;
		tower.maxHealth = 1000;
		home.AddComponent<HomeControl>().human = human;
		holder.transform.position = position;
		return home.transform;
	}

	static GameObject BuildSpot(string name, string tag, Vector3 position, GameObject spots)
	{
		GameObject spot = Kit.Obj(name, spots, tag);
		spot.transform.position = position;
		spot.AddComponent<MeshRenderer>();
		spot.AddComponent<BoxCollider>().size = new Vector3(2f, 0.2f, 2f);
		spot.AddComponent<CSlotId>();
		return spot;
	}

	/// <summary>The match's HUD and dialogs, with the buttons bound to the manager's public methods.</summary>
	static void Hud(GameObject root, DfManagerInGame manager)
	{
		dfPanel pnlUI = Kit.Ui<dfPanel>("pnlUI", root);
		manager.pnlUI = pnlUI;
		manager.lblAnouncement = Kit.Ui<dfLabel>("lblAnouncement", pnlUI.gameObject);
		dfTweenFloat announce = manager.lblAnouncement.gameObject.AddComponent<dfTweenFloat>();
		announce.StartValue = 1f;
		announce.Length = 5f;
		dfPanel pnlFood = Kit.Ui<dfPanel>("pnlFood", pnlUI.gameObject);
		Kit.Ui<dfSprite>("sprFood", pnlFood.gameObject);
		manager.lblFood = Kit.Ui<dfLabel>("lblFood", pnlFood.gameObject);
		manager.lblSoldier1 = Kit.Ui<dfLabel>("lblSoldier1", pnlUI.gameObject, "0");
		manager.lblSoldier2 = Kit.Ui<dfLabel>("lblSoldier2", pnlUI.gameObject, "0");
		manager.lblSoldier3 = Kit.Ui<dfLabel>("lblSoldier3", pnlUI.gameObject, "0");
		manager.btnAttack = Kit.Ui<dfSprite>("btnAttack", pnlUI.gameObject);
		manager.btnAttack.SpriteName = "defence";
		manager.btnAttack.Click += (control, args) => manager.DefenceAttack();
		manager.btnBoss = Kit.Button("btnBoss", pnlUI.gameObject, "Boss", manager.OrcBoss);
		manager.pnlTrumpet = Kit.Ui<dfPanel>("pnlTrumpet", pnlUI.gameObject);
		manager.btnTrumpet = Kit.Ui<dfButton>("btnTrumpet", manager.pnlTrumpet.gameObject, "Trumpet");
		manager.lblInfo = Kit.Ui<dfLabel>("lblInfo", root);
		manager.lblInfo.gameObject.AddComponent<dfTweenFloat>();

		// The palette: towers 1-3 and soldiers 4-6, each with its price on the bar.
		dfPanel pnlPalette = Kit.Ui<dfPanel>("pnlPalette", pnlUI.gameObject);
		for (int item = 1; item <= 6; item++)
		{
			string name = item <= 3 ? "btnTower" + item : "btnSoldier" + (item - 3);
			TowerEvents events = Kit.Ui<dfSlicedSprite>(name, pnlPalette.gameObject).gameObject.AddComponent<TowerEvents>();
			events.seletcItem = item;
			events.tower = item <= 3;
			events.labelOnBar = Kit.Ui<dfLabel>("lblPrice" + name.Substring(3), events.gameObject);
		}

		dfPanel pnlQuest = Kit.Ui<dfPanel>("pnlQuest", root);
		pnlQuest.Opacity = 0f;
		pnlQuest.gameObject.AddComponent<dfTweenFloat>();
		manager.pnlQuest = pnlQuest;
		manager.lblQuest1 = Kit.Ui<dfLabel>("lblQuest1", pnlQuest.gameObject);
		manager.lblQuest2 = Kit.Ui<dfLabel>("lblQuest2", pnlQuest.gameObject);
		manager.lblQuest3 = Kit.Ui<dfLabel>("lblQuest3", pnlQuest.gameObject);
		manager.lblQuest4 = Kit.Ui<dfLabel>("lblQuest4", pnlQuest.gameObject);
		manager.lblQuest5 = Kit.Ui<dfLabel>("lblQuest5", pnlQuest.gameObject);

		// Selling a tower: the question with its refund, yes and no.
		dfPanel pnlSell = Kit.Ui<dfPanel>("pnlSell", root);
		pnlSell.IsVisible = false;
		pnlSell.gameObject.AddComponent<dfTweenFloat>().EndValue = 1f;
		manager.pnlSell = pnlSell;
		manager.lblSell = Kit.Ui<dfLabel>("lblSell", pnlSell.gameObject);
		Localized(Kit.Button("btnYes", pnlSell.gameObject, "Yes", manager.SellTower));
		Localized(Kit.Button("btnNo", pnlSell.gameObject, "No", manager.UiFromSell));

		// The opening dialog of the level; continuing starts the time.
		dfPanel pnlStartDialog = Kit.Ui<dfPanel>("pnlStartDialog", root);
		pnlStartDialog.IsVisible = false;
		manager.pnlStartDialog = pnlStartDialog;
		manager.pnlHumanDialog = Kit.Ui<dfPanel>("pnlHumanDialog", pnlStartDialog.gameObject);
		manager.lblHumanText = Kit.Ui<dfLabel>("lblHumanText", manager.pnlHumanDialog.gameObject);
		manager.pnlOrcDialog = Kit.Ui<dfPanel>("pnlOrcDialog", pnlStartDialog.gameObject);
		manager.lblOrcText = Kit.Ui<dfLabel>("lblOrcText", manager.pnlOrcDialog.gameObject);
		Kit.Button("btnStart", pnlStartDialog.gameObject, "Start", manager.StartGame);
		manager.pnlCantClickOnHud = Kit.Ui<dfPanel>("pnlCantClickOnHud", root);

		// The end of the match: the picture is added here, with the verdict and the way back.
		dfWebSprite gameOver = Kit.Ui<dfWebSprite>("GameOver", root);
		gameOver.IsVisible = false;
		gameOver.Opacity = 0f;
		gameOver.gameObject.AddComponent<dfTweenFloat>().EndValue = 1f;
		manager.lblVictory = Kit.Ui<dfLabel>("lblVictory", gameOver.gameObject);
		manager.btnShare = Kit.Ui<dfButton>("btnShare", gameOver.gameObject, "Share");
		manager.btnInvite = Kit.Ui<dfButton>("btnInvite", gameOver.gameObject, "Invite friends");
		manager.btnFb = Kit.Ui<dfButton>("btnFb", gameOver.gameObject, "Facebook");
		Kit.Button("btnContinue", gameOver.gameObject, "Continue", manager.BackToMain);

		manager.pnlPause = Hidden("pnlPause", root);
		manager.pnlConfirmation = Hidden("pnlConfirmation", root);
		manager.pnlBread = Hidden("pnlBread", root);
		manager.pnlAllyDialog = Hidden("pnlAllyDialog", root);
	}

	static dfPanel Hidden(string name, GameObject parent)
	{
		dfPanel panel = Kit.Ui<dfPanel>(name, parent);
		panel.IsVisible = false;
		return panel;
	}
}
