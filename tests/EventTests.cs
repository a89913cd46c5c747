// A match's events, driven through the host's commands: weather and sky, the summons of the player
// and of the AI, the golem, the terrain hazards, the story's reinforcements and the preplaced and
// capturable towers.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EventTests
{
	static DfManagerInGame Manager
	{
		get { return Object.FindObjectOfType<DfManagerInGame>(); }
	}

	static bool Active(string name)
	{
		return EngineHost.AllObjects.Any(g => g.name == name && g.activeInHierarchy);
	}

	static IEnumerable<T> Live<T>() where T : Component
	{
		return Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy && c.tag != "Untagged");
	}

	[Fact]
	public void WeatherAndSkyChangeOnTheirTimers()
	{
		using (var game = new TestGame())
		{
			// With this seed the first event of the weather's timer is fog, after about two minutes.
			game.StartLevel("map1", 2);
			game.Run("drag btnTower1 HumanSpot3", "wait 3", "drag btnTower1 HumanSpot4", "wait 3", "drag btnTower1 HumanSpot1");
			SphereCollider range = game.Find<Tower>("HumanTower1(Clone)").transform.Find("TowerTriggerIn").GetComponent<SphereCollider>();
			Assert.True(Manager.Day);
			string said = "";
			for (int second = 0; second < 400 && !said.Contains("lblAnouncement:"); second += 5)
			{
				said = game.Run("wait 5");
				if (second % 20 == 0)
					game.Run("drag btnSoldier1 HumanBase/MainTower");
			}
			// Night fell after 80 seconds; the fog shortens the towers' range and slows the orcs.
			Assert.False(Manager.Day);
			Assert.Contains("lblAnouncement: Fog!", said);
			Assert.Equal(2.5f, range.radius);
			Assert.NotEmpty(Live<OrcCharacter>());
			Assert.All(Live<OrcCharacter>(), o => Assert.True(o.NavMesh.speed < 0.9f));
		}
	}

	[Fact]
	public void TheTrumpetSendsTheEagleAndTheBossButtonTheBoss()
	{
		using (var game = new TestGame())
		{
			game.StartLevel();
			game.Run("wait 30", "click btnTrumpet");
			Assert.True(Active("WhiteEagle(Clone)"));
			Assert.False(game.Find<dfButton>("btnTrumpet").IsEnabled);
			game.Run("wait 45");
			Assert.True(Manager.EnemyWasKilled >= 2);
			Assert.False(Active("WhiteEagle(Clone)"));
			// It cools down: a click does nothing until 150 seconds after the call.
			game.Run("click btnTrumpet");
			Assert.False(Active("WhiteEagle(Clone)"));
			game.Run("drag btnTower1 HumanSpot3", "wait 3", "drag btnTower1 HumanSpot4", "wait 95");
			Assert.False(game.Find<dfButton>("btnTrumpet").IsEnabled);
			game.Run("wait 10");
			Assert.True(game.Find<dfButton>("btnTrumpet").IsEnabled);

			game.Run("click btnBoss", "wait 3");
			Assert.True(Active("HumanBoss(Clone)"));
			Assert.False(game.Find<dfButton>("btnBoss").IsEnabled);
		}
	}

	[Fact]
	public void OnDifficultyThreeTheAISendsItsDragonAndBossesWithoutFreezing()
	{
		using (var game = new TestGame("{\"ints\":{\"Difficulty\":3}}"))
		{
			game.StartLevel();
			game.Run("drag btnTower1 HumanSpot3", "wait 3", "drag btnTower1 HumanSpot4");
			// A flyer in the air when the AI's first wait ends (here a flyer's flag held up for the
			// whole wait): the AI waits for it instead of looping on the spot.
			Manager.isAITrumpetActive = true;
			game.Run("wait 150");
			Manager.isAITrumpetActive = false;
			game.Run("wait 1");
			Assert.True(Active("Dragon(Clone)"));
			Assert.False(game.Find<FlyBird>("Dragon(Clone)").Health <= 0);
			bool boss = false;
			for (int second = 0; second < 200 && !boss; second += 10)
			{
				game.Run("wait 10");
				boss = Active("OrcBoss(Clone)");
			}
			Assert.True(boss);
		}
	}

	[Fact]
	public void TheAIsDragonSummonedAgainStillStrikesTheHumans()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1}}"))
		{
			game.StartLevel();
			game.Run(Enumerable.Repeat("drag btnSoldier1 HumanBase/MainTower", 3).ToArray());
			// The AI's dragon falls and is summoned again: the same dragon, enabled again from its pool.
			Manager.TrumpetAI();
			game.Run("wait 1");
			game.Find<FlyBird>("Dragon(Clone)").KillMe();
			Manager.TrumpetAI();
			game.Run("wait 30");
			Assert.True(Live<HumanCharacter>().Count() <= 1);
		}
	}

	[Fact]
	public void EachBossGoesForTheTowerNearestIt()
	{
		// The AI's orc boss (called as the AI calls it) goes for the nearer of the player's two towers,
		// the nearer one built first; so does the AI's knight when the player leads the orcs.
		foreach (int race in new[] { 1, 2 })
			using (var game = new TestGame("{\"ints\":{\"Race\":" + race + "}}"))
			{
				game.StartLevel();
				string side = race == 1 ? "HumanSpot" : "OrcSpot";
				game.Run("drag btnTower1 " + side + "3", "wait 3", "drag btnTower1 " + side + "1", "wait 3");
				PositionHandler units = Object.FindObjectOfType<PositionHandler>();
				Manager.ai.myHome.CreateSoldier(race == 1 ? units.orcs[3] : units.humans[3], 3);
				game.Run("wait 7");
				Vector3 destination = race == 1 ? Live<OrcBossCharacter>().First().NavMesh.destination : Live<HumanBossCharacter>().First().NavMesh.destination;
				Assert.True(Vector3.Distance(destination, GameObject.Find(side + "3").transform.position) < 1f);
			}
		// The player's orc boss goes for the nearer of the two towers in mid-field.
		using (var game = new TestGame("{\"ints\":{\"Race\":2,\"UnlockedMapsOrc\":5}}"))
		{
			game.StartLevel("map5");
			game.Run("click btnBoss", "wait 3");
			Assert.True(Vector3.Distance(Live<OrcBossCharacter>().First().NavMesh.destination, GameObject.Find("Tower1").transform.position) < 1f);
		}
	}

	[Fact]
	public void AnEnemyFallingAsTheMatchEndsIsPaidForOnce()
	{
		// On each side an enemy soldier and the enemy's boss fall, and while they fall the enemy
		// townhall falls: 500 food for it and 25 for each enemy, the fallen ones paid once.
		foreach (int race in new[] { 1, 2 })
			using (var game = new TestGame("{\"ints\":{\"Race\":" + race + "}}"))
			{
				game.StartLevel();
				game.Run("wait 30");
				PositionHandler units = Object.FindObjectOfType<PositionHandler>();
				Manager.ai.myHome.CreateSoldier(race == 1 ? units.orcs[3] : units.humans[3], 3);
				game.Run("wait 3");
				int enemies = race == 1 ? Live<OrcCharacter>().Count() + Live<OrcBossCharacter>().Count() : Live<HumanCharacter>().Count() + Live<HumanBossCharacter>().Count();
				int food = game.Food;
				if (race == 1)
				{
					Live<OrcCharacter>().First().Hit(10000);
					Live<OrcBossCharacter>().First().Hit(10000);
				}
				else
				{
					Live<HumanCharacter>().First().Hit(10000);
					Live<HumanBossCharacter>().First().Hit(10000);
				}
				game.Find<Tower>(race == 1 ? "OrcBase/MainTower" : "HumanBase/MainTower").Hit(1000);
				Assert.Equal(food + 500 + 25 * enemies, game.Food);
			}
	}

	[Fact]
	public void OnLevelFiveTheFallenOrcTownhallBringsTheGolemAndItsDeathWins()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"UnlockedMapsHuman\":5}}"))
		{
			game.StartLevel("map5");
			game.Run("wait 30");
			Transform mountain = GameObject.Find("Mountain").transform;
			// The townhall falls (as under the soldiers' blows, which other tests show).
			game.Find<Tower>("OrcBase/MainTower").Hit(1000);
			Assert.Contains("lblAnouncement: Golem is about to attack our main tower", game.Run("wait 2"));
			Assert.Empty(Live<OrcCharacter>());
			Assert.Equal(-4.5f, mountain.position.y);
			GolemCharacter golem = game.Find<GolemCharacter>("Golem");
			Assert.Equal("orc", golem.tag);
			Assert.Same(golem.transform, Manager.orcHome);
			float x = golem.transform.position.x;
			game.Run("wait 10");
			Assert.True(golem.transform.position.x < x - 5f);
			Assert.DoesNotContain("victory: Victory", game.Run("wait 3"));
			// The eagle rider, 10 s after the golem, comes down and fights it.
			HumanCharacter rider = game.Find<HumanCharacter>("EagleRider(Clone)");
			game.Run("wait 30");
			Assert.True(Vector3.Distance(rider.transform.position, golem.transform.position) < 3f);
			Assert.True(rider.HealthBar < 3000);
			golem.Hit(3000);
			Assert.Contains("victory: Victory", game.Run("wait 3"));
		}
	}

	[Fact]
	public void TheGolemLeavesAnOrcThatHasFallenAlreadyAsItIs()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"UnlockedMapsHuman\":5}}"))
		{
			game.StartLevel("map5");
			game.Run("wait 30");
			OrcCharacter[] orcs = Live<OrcCharacter>().ToArray();
			Assert.True(orcs.Length >= 2);
			// One orc falls; while its body lies there, the townhall falls (500 food) and the golem comes:
			// each orc still standing falls and pays its 25 food, the fallen one nothing more.
			orcs[0].Hit(10000);
			int food = game.Food;
			game.Find<Tower>("OrcBase/MainTower").Hit(1000);
			Assert.Equal(food + 500 + 25 * (orcs.Length - 1), game.Food);
		}
	}

	[Fact]
	public void AUnitSteppingOntoTheStoneHandMayBringItDownWithAnEarthquake()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"UnlockedMapsHuman\":4}}"))
		{
			game.StartLevel("map4");
			game.Run(Enumerable.Repeat("drag btnSoldier1 HumanBase/MainTower", 8).ToArray());
			game.Run("wait 3", "click btnAttack");
			Transform smasher = GameObject.Find("Smasher").transform;
			string said = "";
			float lowest = smasher.position.y;
			for (int second = 0; second < 60 && !said.Contains("lblAnouncement: Earthquake!"); second++)
			{
				said = game.Run("wait 1");
				lowest = System.Math.Min(lowest, smasher.position.y);
			}
			Assert.Contains("lblAnouncement: Earthquake!", said);
			Assert.True(lowest < 3f);
			game.Run("wait 3");
			Assert.True(Live<HumanCharacter>().Count() < 8);
			Assert.Equal(6f, smasher.position.y);
		}
	}

	[Fact]
	public void TheStorySendsReinforcements()
	{
		foreach (int story in new[] { 1, 2 })
			using (var game = new TestGame("{\"ints\":{\"Race\":1,\"UnlockedMapsHuman\":3,\"Story\":" + story + "}}"))
			{
				game.StartLevel("map3");
				string name = story == 1 ? "Reinforce(Clone)" : "ReinforceEnemy(Clone)";
				for (int second = 0; second < 150 && !Active(name); second += 5)
					game.Run("wait 5");
				GameObject unit = Host.FindObject(name);
				Assert.Equal(story == 1 ? "human" : "orc", unit.tag);
				// Near its generator behind the human home, it marches on its enemy's home.
				Assert.True(unit.transform.position.z > 5f);
				float before = Vector3.Distance(unit.transform.position, story == 1 ? Manager.orcHome.position : Manager.humanHome.position);
				game.Run("wait 3");
				Assert.True(Vector3.Distance(unit.transform.position, story == 1 ? Manager.orcHome.position : Manager.humanHome.position) < before);
			}
	}

	[Fact]
	public void PreplacedTowersStandAtTheStartAndCapturableOnesChangeSides()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"UnlockedMapsHuman\":8}}"))
		{
			game.StartLevel("map8");
			Tower human = game.Find<Tower>("HumanTower1(Clone)"), orc = game.Find<Tower>("OrcTower1(Clone)");
			Assert.Equal(new Vector3(-12f, 0f, 0f), human.transform.position);
			Assert.True(human.built && orc.built);
			Assert.Contains(human, Manager.allAliveTowers);
			Assert.Contains(orc, Manager.ai.listTower);
			Assert.Equal(human.towerID, game.Find<CSlotId>("HumanSpot5").PositionId);
		}
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"UnlockedMapsHuman\":6}}"))
		{
			game.StartLevel("map6");
			Tower tower = game.Find<Tower>("Tower2");
			Assert.Equal("orcTower", tower.tag);
			Assert.False(tower.humanTower);
			game.Run(Enumerable.Repeat("drag btnSoldier1 HumanBase/MainTower", 12).ToArray());
			game.Run("wait 3", "click btnAttack");
			for (int second = 0; second < 90 && tower.tag == "orcTower"; second += 2)
				game.Run("wait 2");
			Assert.Equal("humanTower", tower.tag);
			Assert.True(tower.humanTower);
			Assert.Contains(tower, Manager.allAliveTowers);
		}
	}
}
