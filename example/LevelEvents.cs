// A level's events, added to the level scene: weather and sky, the summons, the golem, hazards,
// reinforcements and preplaced towers.
using UnityEngine;

public static partial class Scenes
{
	static void LevelEvents(GameObject root, DfManagerInGame manager, Prefabs prefabs)
	{
		// The sky: the ground decal whose brightness day and night fade (the weather effects are
		// registered with the other effects).
		Material decal = new Material((Shader)null);
		decal.name = "decal8";
		manager.decal8Materials = new[] { decal };

		Flyers(manager);
		switch (Application.loadedLevel)
		{
			case 3:
				Reinforcements(prefabs);
				break;
			case 4:
				Hazard("StoneHand", Extra.TypeExtra.StoneHand, "Ruka smash", new Vector3(-3f, 0f, 0f));
				break;
			case 5:
				Golem(prefabs);
				break;
			case 6:
				CapturableTowers(prefabs);
				break;
			case 7:
				Hazard("Worm", Extra.TypeExtra.Worm, "Crv Anim", new Vector3(3f, 0f, 0f));
				break;
			case 8:
				PreplacedTowers(manager, prefabs);
				break;
		}
	}

	/// <summary>
	/// The story's reinforcements (level 3): a generator behind each home; with "Story" 1 the human
	/// one sends humans at the orcs and the orc one orcs at the humans, with "Story" 2 the human one
	/// sends enemy orcs.
	/// </summary>
	static void Reinforcements(Prefabs prefabs)
	{
		Resources.Register("Prefabs/Characters/Human/Reinforce", WithStats(prefabs.Unit("Reinforce", true, false), 1, 20, 1.2f, 100));
		Resources.Register("Prefabs/Characters/Orc/Orc", WithStats(prefabs.Unit("Orc", false, false), 1, 20, 1.2f, 100));
		Resources.Register("Prefabs/Characters/Orc/ReinforceEnemy", WithStats(prefabs.Unit("ReinforceEnemy", false, false), 1, 20, 1.2f, 100));
		GameObject human = Kit.Obj("HumanGenerator");
		human.transform.position = new Vector3(-18f, 0f, 8f);
		human.AddComponent<SoldiersGenearator>().isHuman = true;
		GameObject orc = Kit.Obj("OrcGenerator");
		orc.transform.position = new Vector3(18f, 0f, -8f);
		orc.AddComponent<SoldiersGenearator>().isHuman = false;
	}

	/// <summary>A unit prefab's stats, as its inspector holds them.</summary>
	static GameObject WithStats(GameObject unit, int id, int damage, float speed, float health)
	{
		CharacterPropertis stats = new CharacterPropertis { id = id, damage = damage, speed = speed, health = health };
		if (unit.GetComponent<HumanCharacter>() != null)
			unit.GetComponent<HumanCharacter>().propertis = stats;
		if (unit.GetComponent<OrcCharacter>() != null)
			unit.GetComponent<OrcCharacter>().propertis = stats;
		return unit;
	}

	/// <summary>
	/// A terrain hazard on the road (a root object, as its scripts look it up): units stepping into
	/// its range may start it; its clip drops the smashing part from above onto the road, and at
	/// the impact the clip's event smashes and shakes the ground.
	/// </summary>
	static void Hazard(string name, Extra.TypeExtra type, string clipName, Vector3 position)
	{
		GameObject hazard = Kit.Obj(name);
		Extra extra = hazard.AddComponent<Extra>();
		extra.type = type;
		extra.startParticles = Kit.Obj("StartParticles", hazard).AddComponent<ParticleSystem>();
		extra.endParticles = Kit.Obj("EndParticles", hazard).AddComponent<ParticleSystem>();
		Prefabs.Range(hazard, "TriggerTarget", 3f).AddComponent<ExtraTriggerTarget>();
		GameObject smasher = Kit.Obj("Smasher", hazard);
		smasher.transform.localPosition = new Vector3(0f, 6f, 0f);
		extra.anim = smasher.AddComponent<Animation>();
		smasher.AddComponent<ExtraAnimEvent>();
		AnimationClip clip = Prefabs.Clip(extra.anim, clipName, 2.4f, WrapMode.Once, new[] { "SmashEnemies" }, 1.2f);
		clip.SetCurve("", typeof(Transform), "localPosition.y", new AnimationCurve(new Keyframe(0f, 6f), new Keyframe(1f, 6f),
			new Keyframe(1.2f, 0f), new Keyframe(1.6f, 0f), new Keyframe(2.4f, 6f)));
		Prefabs.Range(smasher, "SmashZone", 2f).AddComponent<ExtraSmashEnemy>();
		hazard.transform.position = position;
	}

	/// <summary>
	/// The golem event (level 5): the mountain that sinks when the orc townhall falls, the golem
	/// that rises from it and the eagle rider that follows.
	/// </summary>
	static void Golem(Prefabs prefabs)
	{
		GameObject place = Kit.Obj("GolemEvent");
		GolemControl control = Kit.Obj("Mountain", place).AddComponent<GolemControl>();
		place.transform.position = new Vector3(9f, 0f, 16f);
		control.gGolem = GolemPrefab();
		// The rider: a soldier carrying the stats the event gives it, its own clips and bar, which
		// its start does not set up.
		control.eagle = prefabs.Unit("EagleRider", true, false);
		HumanCharacter rider = control.eagle.GetComponent<HumanCharacter>();
		rider.propertis = new CharacterPropertis { id = 1, damage = 199, speed = 0.9f, health = 3000 };
		rider.health = 3000;
		rider.progress = Kit.Ui<dfProgressBar>("RiderBar", control.eagle);
		rider.WalkAnim = prefabs.humanClip[8];
		rider.AttackAnim = prefabs.humanClip[5];
		rider.DefenseAnim = prefabs.humanClip[3];
		rider.DieAnim = prefabs.humanClip[0];
	}

	static GameObject GolemPrefab()
	{
		GameObject golem = EngineHost.CreatePrefab("GolemGiant");
		SphereCollider body = golem.AddComponent<SphereCollider>();
		body.isTrigger = true;
		body.radius = 1f;
		body.center = new Vector3(0f, 1f, 0f);
		golem.AddComponent<NavMeshAgent>();
		GameObject model = Kit.Obj("Model", golem);
		Animation anim = model.AddComponent<Animation>();
		model.AddComponent<CharacterGolemAnimBridge>();
		GolemCharacter character = golem.AddComponent<GolemCharacter>();
		character.anim = anim;
		character.propertis = new CharacterPropertis { id = 4, damage = 199, speed = 0.9f, health = 3000 };
		character.walkAnim = Prefabs.Clip(anim, "golem_walk", 1.5f, WrapMode.Loop);
		character.defenseAnim = Prefabs.Clip(anim, "golem_idle", 2f, WrapMode.Loop);
		character.attackAnim = Prefabs.Clip(anim, "golem_attack", 1.5f, WrapMode.Loop, new[] { "MakeDamage" }, 0.9f);
		character.dieAnim = Prefabs.Clip(anim, "golem_die", 2f, WrapMode.Once);
		return golem;
	}

	/// <summary>
	/// Two capturable towers in mid-field (level 6), named as their script looks them up; the
	/// script that hands them to the player's enemy comes first, so it starts before them.
	/// </summary>
	static void CapturableTowers(Prefabs prefabs)
	{
		WinningTheTower winning = Kit.Obj("WinningTheTower").AddComponent<WinningTheTower>();
		winning.tower1 = CapturableTower("Tower1", new Vector3(2f, 0f, 4f), prefabs);
		winning.tower2 = CapturableTower("Tower2", new Vector3(-2f, 0f, -4f), prefabs);
	}

	static GameObject CapturableTower(string name, Vector3 position, Prefabs prefabs)
	{
		GameObject go = Kit.Obj(name);
		Tower tower = prefabs.TowerOn(go, false, new Vector3(2f, 3f, 2f), new UpgOptions { id = 1, damage = 20, maxhealth = 600, radius = 4f, shootDelay = 1.6f });
		tower.winningTheTower = true;
		tower.built = true;
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// A build spot of each side that starts with a tower on it (level 8): the spot's marker is
	/// hidden and its collider off while the tower stands, as after a build.
	/// </summary>
	static void PreplacedTowers(DfManagerInGame manager, Prefabs prefabs)
	{
		GameObject spots = GameObject.Find("ConstructionSpots");
		PreplacedSpot("HumanSpot5", "humanTeren", new Vector3(-12f, 0f, 0f), prefabs.humanTowers[0], manager, spots);
		PreplacedSpot("OrcSpot5", "orcTeren", new Vector3(12f, 0f, 0f), prefabs.orcTowers[0], manager, spots);
	}

	static void PreplacedSpot(string name, string tag, Vector3 position, GameObject tower, DfManagerInGame manager, GameObject spots)
	{
		GameObject spot = BuildSpot(name, tag, position, spots);
		spot.GetComponent<BoxCollider>().enabled = false;
		InitialBuildTower initial = spot.AddComponent<InitialBuildTower>();
		initial.instalObject = tower;
		// Its place among its side's spots (the fifth), as the AI counts them.
		initial.towerId = 4;
		initial.aiHand = manager.ai;
	}

	/// <summary>
	/// The summoned flyers: the eagle flies from behind the human home to far beyond the orc home, the
	/// dragon the other way (room to turn back onto its course after a fight), low enough for their
	/// ranges to reach the ground; the trumpet button calls the player's.
	/// </summary>
	static void Flyers(DfManagerInGame manager)
	{
		Kit.Obj("EagleStart").transform.position = new Vector3(-30f, 3f, 0f);
		Kit.Obj("EagleFinish").transform.position = new Vector3(40f, 3f, 0f);
		Kit.Obj("DragonStart").transform.position = new Vector3(30f, 3f, 0f);
		Kit.Obj("DragonFinish").transform.position = new Vector3(-40f, 3f, 0f);
		Resources.Register("Prefabs/Characters/Human/WhiteEagle", Flyer("WhiteEagle", "eagle", false));
		Resources.Register("Prefabs/Characters/Orc/Dragon", Flyer("Dragon", "dragon", true));
		manager.btnTrumpet.Click += (control, args) => manager.Trumpet();
	}

	/// <summary>
	/// A flyer: its body (tagged with its side), the model whose attack strikes through EagleAnim,
	/// and under the model the spotting range and the smaller striking range.
	/// </summary>
	static GameObject Flyer(string name, string tag, bool dragon)
	{
		GameObject flyer = EngineHost.CreatePrefab(name);
		flyer.tag = tag;
		flyer.layer = 2;
		SphereCollider body = flyer.AddComponent<SphereCollider>();
		body.isTrigger = true;
		FlyBird bird = flyer.AddComponent<FlyBird>();
		GameObject model = Kit.Obj("Model", flyer);
		bird.anim = model.AddComponent<Animation>();
		model.AddComponent<EagleAnim>();
		string prefix = name.ToLowerInvariant() + "_";
		bird.flyAnim = Prefabs.Clip(bird.anim, prefix + "fly", 1f, WrapMode.Loop);
		bird.defenseAnim = Prefabs.Clip(bird.anim, prefix + "defense", 1f, WrapMode.Loop);
		bird.attackAnim = Prefabs.Clip(bird.anim, prefix + "attack", 1f, WrapMode.Loop, new[] { "MakeDamage" }, 0.5f);
		bird.dieAnim = Prefabs.Clip(bird.anim, prefix + "die", 1f, WrapMode.Once);
		bird.head = Kit.Obj("Head", model).transform;
		if (dragon)
			bird.dragonBreath = Kit.Obj("DragonBreath", bird.head).AddComponent<ParticleSystem>();
		Prefabs.Range(model, "colliderLarge", 6f).AddComponent<BirdCollider>();
		Prefabs.Range(model, "colliderSmall", 3f).AddComponent<BirdColliderSmall>();
		return flyer;
	}
}
