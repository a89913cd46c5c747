// The prefabs a level spawns, built as their prefab files would be: the towers of both sides in their
// three tiers with their scaffolds, the three soldiers and the boss of each side with their animation
// clips, the projectile, the progress bars and build-spot markers, and the effects, sounds and textures
// the scripts load from Resources.
using UnityEngine;

public class Prefabs
{
	// Palette slot 1-3, tier 1-3: damage, health, radius, shot delay (tier 1 as the shops list them).
	static readonly float[,] humanTowerStats = { { 30, 800, 4f, 1.55f }, { 11, 600, 3.5f, 1.8f }, { 8, 700, 3f, 1.9f } };
	static readonly float[,] orcTowerStats = { { 12, 800, 4f, 1.55f }, { 8, 600, 3.5f, 1.8f }, { 6, 700, 3f, 1.9f } };
	static readonly string[] humanUnits = { "Footman", "Knight", "Paladin" };
	static readonly string[] orcUnits = { "Grunt", "Chieftain", "Warlord" };
	static readonly string[] humanBossClips = { "knight_Dying", "knight_combat_mode", "knight_specal_attack_A", "knight_swing_mid_left", "knight_swing_mid_right", "knight_Run", "knight_sword_out_01", "knight_salute" };
	static readonly string[] orcBossClips = { "DeathOrcBoss", "idle", "UdaracOrcBoss", "run" };

	public GameObject projectile, unitBar, towerBar, constructionSpot, soldierSpot;
	public GameObject[] skela, humanTowers, orcTowers, humans, orcs;
	public AnimationClip[] humanClip, orcClip;

	public Prefabs()
	{
		projectile = Shot("Projectile", true);
		skela = new[] { EngineHost.CreatePrefab("HumanScaffold"), EngineHost.CreatePrefab("OrcScaffold") };
		humanTowers = Towers("HumanTower", true, humanTowerStats);
		orcTowers = Towers("OrcTower", false, orcTowerStats);

		humanClip = UnitClips("human");
		orcClip = UnitClips("orc");
		humans = new GameObject[4];
		orcs = new GameObject[4];
		for (int i = 0; i < 3; i++)
		{
			humans[i] = Unit(humanUnits[i], true, false);
			orcs[i] = Unit(orcUnits[i], false, false);
		}
		humans[3] = Unit("HumanBoss", true, true);
		orcs[3] = Unit("OrcBoss", false, true);

		unitBar = EngineHost.CreatePrefab("UnitBar");
		unitBar.AddComponent<dfProgressBar>();
		unitBar.AddComponent<dfFollowObject>();
		towerBar = EngineHost.CreatePrefab("TowerBar");
		towerBar.AddComponent<dfProgressBar>();
		towerBar.AddComponent<dfFollowObject>();
		Kit.Ui<dfProgressBar>("Progress", towerBar);
		constructionSpot = Marker("ConstructionSpot", "constructionSpot");
		soldierSpot = Marker("SoldierSpot", "soldierSpot");

		foreach (string effect in new[] { "Prasina", "zemljotres", "magla", "kisa" })
			Resources.Register("Efekti/" + effect, EngineHost.CreatePrefab(effect));
		Resources.Register("Efekti/munja", Shot("munja", false));
		Resources.Register("Efekti/meteor", Shot("meteor", false));
		GameObject sound = EngineHost.CreatePrefab("Sound");
		sound.AddComponent<AudioSource>();
		Resources.Register("Audio/Sound", sound);
		Resources.Register("Texture/texVictory", Ending("texVictory", "victory", true));
		Resources.Register("Texture/texDefeat", Ending("texDefeat", "defeat", false));
	}

	static GameObject Shot(string name, bool followEnemy)
	{
		GameObject shot = EngineHost.CreatePrefab(name);
		shot.AddComponent<Projectile>().followEnemy = followEnemy;
		return shot;
	}

	/// <summary>The three tiers of each palette slot; each tier's only option swaps to the next tier.</summary>
	GameObject[] Towers(string name, bool human, float[,] stats)
	{
		GameObject[] first = new GameObject[3];
		for (int slot = 0; slot < 3; slot++)
		{
			GameObject next = null;
			for (int tier = 2; tier >= 0; tier--)
			{
				float bonus = 1f + 0.5f * tier;
				UpgOptions option = new UpgOptions
				{
					id = tier * 3 + slot + 1,
					cost = 500 + 100 * slot,
					damage = (int)(stats[slot, 0] * bonus),
					maxhealth = (int)(stats[slot, 1] * bonus),
					radius = stats[slot, 2] + 0.5f * tier,
					shootDelay = stats[slot, 3],
					swapModel = next
				};
				next = Tower(name + (slot + 1) + (tier > 0 ? "Level" + (tier + 1) : ""), human, tier * 3 + slot, option, slot == 2);
			}
			first[slot] = next;
		}
		return first;
	}

	/// <summary>A tower prefab of a palette slot's tier; on the archers' slot, their shot's animation and effect.</summary>
	GameObject Tower(string name, bool human, int towerId, UpgOptions option, bool archers)
	{
		GameObject tower = EngineHost.CreatePrefab(name);
		Tower script = TowerOn(tower, human, new Vector3(2f, 3f, 2f), option);
		script.towerID = towerId;
		if (archers)
		{
			// The archers draw, loose (the effect shows) and the arrow flies when the effect hides.
			script.shotEffect = Kit.Obj("ShotEffect", tower);
			script.shotEffect.SetActive(false);
			script.shootAnim = tower.AddComponent<Animation>();
			Clip(script.shootAnim, "shoot", 0.5f, WrapMode.Once, new[] { "ShowEffect", "HideEffect" }, 0.2f, 0.3f);
		}
		return tower;
	}

	/// <summary>
	/// What every tower and townhall carries: its side's tag, the collider for taps and drops, the renderer,
	/// the upgrade options, the range triggers (layer 2, skipped by the raycasts), the range indicator, and the
	/// Tower script with its projectile, shooting from the top.
	/// </summary>
	public Tower TowerOn(GameObject tower, bool human, Vector3 size, UpgOptions option)
	{
		tower.tag = human ? "humanTower" : "orcTower";
		BoxCollider box = tower.AddComponent<BoxCollider>();
		box.size = size;
		box.center = new Vector3(0f, size.y / 2f, 0f);
		tower.AddComponent<MeshRenderer>();
		tower.AddComponent<Upgrade>().options.Add(option);
		Range(tower, "TowerTriggerIn", option.radius).AddComponent<TowerTriggerIn>();
		Range(tower, "TowerTriggerOut", option.radius + 0.5f).AddComponent<TowerTriggerOut>();
		GameObject indicator = Kit.Obj("RangeIndicator", tower);
		indicator.AddComponent<MeshRenderer>().enabled = false;
		Tower script = tower.AddComponent<Tower>();
		script.humanTower = human;
		script.projectile = projectile;
		script.shotPos = Kit.Obj("ShotPos", tower).transform;
		script.shotPos.localPosition = new Vector3(0f, size.y, 0f);
		return script;
	}

	/// <summary>A trigger sphere on the Ignore Raycast layer, so taps and drops pass through it.</summary>
	public static GameObject Range(GameObject tower, string name, float radius)
	{
		GameObject range = Kit.Obj(name, tower);
		range.layer = 2;
		SphereCollider sphere = range.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = radius;
		return range;
	}

	/// <summary>A soldier or boss: trigger body, agent, and the model child whose animation events strike through the bridge.</summary>
	public GameObject Unit(string name, bool human, bool boss)
	{
		GameObject unit = EngineHost.CreatePrefab(name);
		SphereCollider body = unit.AddComponent<SphereCollider>();
		body.isTrigger = true;
		body.center = new Vector3(0f, 0.5f, 0f);
		unit.AddComponent<NavMeshAgent>();
		GameObject model = Kit.Obj("Model", unit);
		Animation anim = model.AddComponent<Animation>();
		if (human)
			model.AddComponent<CharacterHumanAnimBridge>();
		else
			model.AddComponent<CharacterOrcAnimBridge>();
		if (!boss)
		{
			if (human)
				unit.AddComponent<HumanCharacter>().anim = anim;
			else
				unit.AddComponent<OrcCharacter>().anim = anim;
			return unit;
		}
		// The boss clips are loaded from Resources by name and played from the model's own list.
		string folder = human ? "Prefabs/Characters/HumanBossAnimacije/" : "Prefabs/Characters/OrcBossAnimacije/";
		foreach (string clipName in human ? humanBossClips : orcBossClips)
		{
			bool attack = clipName.Contains("attack") || clipName.Contains("swing") || clipName.Contains("Udarac");
			bool once = clipName.Contains("Dying") || clipName.Contains("Death") || clipName.Contains("sword_out") || clipName.Contains("salute");
			Resources.Register(folder + clipName, Clip(anim, clipName, attack ? 1.2f : 1f, once ? WrapMode.Once : WrapMode.Loop, attack ? new[] { "MakeDamage" } : null, 0.6f));
		}
		if (human)
			unit.AddComponent<HumanBossCharacter>().anim = anim;
		else
			unit.AddComponent<OrcBossCharacter>().anim = anim;
		return unit;
	}

	/// <summary>A side's eleven clips as the characters index them: 0-2 die, 3-4 defend, 5-7 attack (striking halfway), 8-10 walk.</summary>
	static AnimationClip[] UnitClips(string side)
	{
		AnimationClip[] clips = new AnimationClip[11];
		for (int i = 0; i < 11; i++)
		{
			if (i < 3)
				clips[i] = Clip(null, side + "_die" + (i + 1), 1.5f, WrapMode.Once);
			else if (i < 5)
				clips[i] = Clip(null, side + "_defend" + (i - 2), 2f, WrapMode.Loop);
			else if (i < 8)
				clips[i] = Clip(null, side + "_attack" + (i - 4), 1f, WrapMode.Loop, new[] { "MakeDamage" }, 0.5f);
			else
				clips[i] = Clip(null, side + "_walk" + (i - 7), 1f, WrapMode.Loop);
		}
		return clips;
	}

	/// <summary>A clip with its events (a method name at each time), added to anim under its name when given, as the models' clip assets are.</summary>
	public static AnimationClip Clip(Animation anim, string name, float length, WrapMode wrap, string[] events = null, params float[] times)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length, wrapMode = wrap };
		if (events != null)
			for (int i = 0; i < events.Length; i++)
				clip.AddEvent(new AnimationEvent { functionName = events[i], time = times[i] });
		if (anim != null)
			anim.AddClip(clip, name);
		return clip;
	}

	static GameObject Marker(string name, string tag)
	{
		GameObject marker = EngineHost.CreatePrefab(name);
		marker.tag = tag;
		marker.AddComponent<dfSprite>().IsVisible = false;
		marker.AddComponent<dfFollowObject>();
		return marker;
	}

	/// <summary>The victory or defeat picture with its title, and the victory's three stars, hidden until earned.</summary>
	static GameObject Ending(string name, string title, bool stars)
	{
		GameObject ending = EngineHost.CreatePrefab(name);
		ending.AddComponent<dfTextureSprite>();
		Kit.Ui<dfLabel>(title, ending, stars ? "Victory" : "Defeat").gameObject.AddComponent<ChangeLangEvent>();
		if (stars)
			for (int i = 1; i <= 3; i++)
				Kit.Ui<dfSprite>(i.ToString(), ending).IsVisible = false;
		return ending;
	}
}
