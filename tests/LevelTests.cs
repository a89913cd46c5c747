// A level's jobs, driven through the host's commands: from the map button through the splash to the
// end of the match and back to the menu.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test seeds an optional PlayerPrefs file in the ints/floats/strings layout and drives the
/// game with text commands through Run. It then checks the screen text Run returns, the saved prefs
/// or the objects in the scene.
/// </summary>
public class LevelTests
{
	[Fact]
	public void TheSplashLoadsTheLevelAndAClickStartsIt()
	{
		using (var game = new TestGame())
		{
			// Clicking map1 opens Level1. After three seconds the splash has finished loading, so
			// its slider stands at 1 and it asks for a tap.
			string splash = game.Run("click map1", "wait 3");
			Assert.Contains("scene: Level1", splash);
			Assert.Contains("splashText: Tap to continue", splash);
			Assert.Equal(1f, game.Find<dfSlider>("slider").Value);
			string level = game.Run("click SplashScreen", "wait 1");
			Assert.Contains("lblFood: 1842", level);
			Assert.Contains("lblHumanText: The orcs have crossed our border!", level);
			// The level waits paused, with timeScale at 0, until btnStart is clicked. By then the
			// splash object is already gone.
			Assert.Equal(0f, Time.timeScale);
			Assert.Null(GameObject.Find("Splash"));
			game.Run("click btnStart", "wait 10");
			Assert.Equal(1f, Time.timeScale);
			// Ten seconds of play are expected to add food twice at 42 each, so 1842 + 84 = 1926.
			Assert.Equal(1842 + 2 * 42, game.Food);
		}
	}

	[Fact]
	public void OneGemOnTheSplashGivesAFullyUpgradedTowerType()
	{
		// One gem and 900 coins are seeded. The three upgrades below are paid from the coins,
		// which leaves the gem for the offer.
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"UnlockedMapsHuman\":2,\"Gems\":1,\"Coins\":900}}"))
		{
			// Every tower type has one damage level bought; the offer's full upgrade replaces it.
			game.Run("click TowerShop1/coisDamageUpdate", "click TowerShop2/coisDamageUpdate", "click TowerShop3/coisDamageUpdate");
			Assert.Contains("btnBuyTower: 1 gem", game.Run("click map2", "wait 3"));
			Assert.Contains("splashText: Tap to continue", game.Run("click btnBuyTower"));
			// The single gem is spent on the offer.
			Assert.Equal(0, PlayerPrefs.GetInt("Gems"));
			TowerShopLastOffer offer = Object.FindObjectsOfType<TowerShopLastOffer>().First(o => o.GetComponent<dfPanel>().IsVisible);
			// The offered tower's price label reads 400, 500 or 600 for tower 1, 2 or 3. For
			// example, offer 2 gives 400 + 100 × 1 = 500.
			Assert.Equal((400 + 100 * (offer.id - 1)).ToString(), game.Text("lblPriceTower" + offer.id));
			game.Run("click SplashScreen", "wait 1", "click btnStart", "drag btnTower" + offer.id + " HumanSpot1", "wait 3");
			Tower tower = game.Find<Tower>("HumanTower" + offer.id + "(Clone)");
			// The expected damage is the type's base from this table plus 5. For offer 2 that is
			// 11 + 5 = 16.
			Assert.Equal(new[] { 30, 11, 8 }[offer.id - 1] + 5, tower.upgrade.options[0].damage);
		}
	}

	[Fact]
	public void TheOfferBoughtAfterTheLevelLoadsClicksOnTheLevelsCamera()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"UnlockedMapsHuman\":2,\"Gems\":1}}"))
		{
			Assert.Contains("scene: Level2", game.Run("click map2", "wait 3"));
			game.Run("click btnBuyTower");
			// The click of buying the offer is expected to play on the SoundEffect source under
			// Level2's Main Camera.
			Assert.Equal("Click", game.Find<AudioSource>("Main Camera/SoundEffect").clip.name);
		}
	}

	[Fact]
	public void WithoutGemsTheOfferShowsTheWarningAndTheGemsShop()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"UnlockedMapsHuman\":2}}"))
		{
			game.Run("click map2", "wait 3");
			// Without gems, the offer shows the warning with a Gems shop button. Opening the shop
			// hides the warning panel.
			Assert.Contains("btnGemsShop: Gems shop", game.Run("click btnBuyTower"));
			Assert.Contains("btnLeaveGemsShop: Back", game.Run("click btnGemsShop"));
			Assert.False(game.Find<dfPanel>("pnlGemsWarning").IsVisible);
		}
	}

	[Fact]
	public void PaletteButtonsDisableThemselvesWhileFoodIsShort()
	{
		using (var game = new TestGame())
		{
			game.StartLevel();
			game.Run("drag btnTower3 HumanSpot1", "wait 3", "drag btnTower3 HumanSpot2");
			// Two copies of tower 3 at 700 each leave 1842 - 1400 = 442 food. That is below tower
			// 1's price of 500, so its button greys out, but it still covers soldier 1 at 100.
			Assert.Equal(1842 - 700 - 700, game.Food);
			Assert.False(game.Find<dfSlicedSprite>("btnTower1").IsEnabled);
			Assert.True(game.Find<dfSlicedSprite>("btnSoldier1").IsEnabled);
			game.Run("wait 60");
			// At 42 food every five seconds, a minute adds 504 food, giving 946, which is enough
			// for tower 1 again.
			Assert.True(game.Find<dfSlicedSprite>("btnTower1").IsEnabled);
		}
	}

	[Fact]
	public void TowersAreBuiltUpgradedAndSold()
	{
		using (var game = new TestGame())
		{
			game.StartLevel();
			game.Run("drag btnTower1 HumanSpot1", "wait 3");
			// The tower stands on HumanSpot1's place, (-15, 0, 3.5), within 0.01.
			Assert.True(Vector3.Distance(new Vector3(-15f, 0f, 3.5f), game.Find<Tower>("HumanTower1(Clone)").transform.position) < 0.01f);
			// Tower 1 costs 500, so 1842 - 500 = 1342.
			Assert.Equal(1342, game.Food);
			int food = game.Food;
			// A different type dropped on an occupied spot is refused and costs nothing. The same
			// type upgrades the tower for another 500.
			game.Run("drag btnTower2 HumanSpot1");
			Assert.Equal(food, game.Food);
			game.Run("drag btnTower1 HumanSpot1");
			Assert.Equal(food - 500, game.Food);
			game.Run("wait 3");
			Assert.NotNull(Host.FindObject("HumanTower1Level2(Clone)"));
			food = game.Food;
			// Tapping the spot offers to sell the upgraded tower for 250.
			Assert.Contains("lblSell: Sell this tower for food:\n250", game.Run("tap HumanSpot1"));
			game.Run("click btnYes");
			Assert.Equal(food + 250, game.Food);
			game.Run("wait 3");
			Assert.Null(Host.FindObject("HumanTower1Level2(Clone)"));
			// Selling removes the tower and frees the slot, setting its PositionId back to -1.
			Assert.Equal(-1, game.Find<CSlotId>("HumanSpot1").PositionId);
		}
	}

	[Fact]
	public void AnOrcTowerRisingFromItsUpgradeIsNotUpgradedAgain()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":0,\"Coins\":450}}"))
		{
			game.StartLevel();
			game.Run("drag btnTower1 OrcSpot1", "wait 3", "drag btnTower1 OrcSpot1");
			int food = game.Food;
			// A third drag while the second level is still rising must not count as another
			// upgrade. Food stays the same, and three seconds later there is a Level2 tower but no
			// Level3.
			game.Run("drag btnTower1 OrcSpot1");
			Assert.Equal(food, game.Food);
			game.Run("wait 3");
			Assert.NotNull(Host.FindObject("OrcTower1Level2(Clone)"));
			Assert.Null(Host.FindObject("OrcTower1Level3(Clone)"));
			// The second tier's tower goes back to the pool; the next upgrade to it rises in that same tower.
			game.Run("drag btnTower1 OrcSpot1", "wait 3", "click btnBreadShop", "click btnBread3", "click btnLeaveBreadShop");
			game.Run("drag btnTower1 OrcSpot4", "wait 3", "drag btnTower1 OrcSpot4");
			food = game.Food;
			game.Run("drag btnTower1 OrcSpot4");
			Assert.Equal(food, game.Food);
		}
	}

	[Fact]
	public void SoldiersAreRecruitedAtHomeAndSentToAttack()
	{
		using (var game = new TestGame())
		{
			game.StartLevel();
			// The count label for soldier 1 goes up to 1 with the first recruit.
			Assert.Contains("lblSoldier1: 1", game.Run("drag btnSoldier1 HumanBase/MainTower"));
			game.Run("drag btnSoldier2 HumanBase/MainTower", "wait 3");
			// Soldier 1 costs 100 and soldier 2 costs 175.
			Assert.Equal(1842 - 100 - 175, game.Food);
			HumanCharacter footman = game.Find<HumanCharacter>("Footman(Clone)");
			// Recruits wait at home, near (-22, 0, 0).
			Assert.True(Vector3.Distance(footman.transform.position, new Vector3(-22f, 0f, 0f)) < 2f);
			// The first btnAttack click sends the soldiers out past x = -18 within five seconds. A
			// second click calls them home within ten.
			game.Run("click btnAttack", "wait 5");
			Assert.True(footman.transform.position.x > -18f);
			game.Run("click btnAttack", "wait 10");
			Assert.True(Vector3.Distance(footman.transform.position, new Vector3(-22f, 0f, 0f)) < 3f);
		}
	}

	[Fact]
	public void OnADeviceWithCommaDecimalsSoldiersWalkAtTheirTablesSpeed()
	{
		TestGame.WithCommaDecimals(() =>
		{
			using (var game = new TestGame("{\"ints\":{\"Race\":1}}"))
			{
				game.StartLevel();
				game.Run("drag btnSoldier1 HumanBase/MainTower", "wait 3");
				// Soldiers on both sides are expected to move at 1.2, compared to three decimal
				// places, even with comma decimals.
				Assert.Equal(1.2f, game.Find<HumanCharacter>("Footman(Clone)").NavMesh.speed, 3);
				Assert.Equal(1.2f, game.Find<OrcCharacter>("Grunt(Clone)").NavMesh.speed, 3);
			}
		});
	}

	[Fact]
	public void NoMoreThanTwentySoldiersOfAKind()
	{
		using (var game = new TestGame())
		{
			game.StartLevel();
			// A minute of income first, 1842 + 12 × 42 = 2346 food, covers all 22 recruits at 100
			// each (2200). That way only the cap of 20, not a lack of food, stops the last two.
			game.Run("wait 60");
			game.Run(Enumerable.Repeat("drag btnSoldier1 HumanBase/MainTower", 22).ToArray());
			Assert.Equal("20", game.Text("pnlUI/lblSoldier1"));
		}
	}

	[Fact]
	public void UnitsFightTowersShootAndTheDeadGiveFood()
	{
		using (var game = new TestGame())
		{
			game.StartLevel();
			game.Run("drag btnTower1 HumanSpot3", "wait 3");
			game.Run(Enumerable.Repeat("drag btnSoldier1 HumanBase/MainTower", 5).ToArray());
			game.Run("wait 40");
			GameObject grunt = Host.FindObject("Grunt(Clone)");
			// With the army attacking, tapping a grunt makes it the destination of at least one
			// human soldier.
			game.Run("click btnAttack", "tap Grunt(Clone)");
			Assert.Contains(Object.FindObjectsOfType<HumanCharacter>(), h => h.mydestination == grunt);
			int before = game.Food;
			game.Run("wait 60");
			DfManagerInGame manager = Object.FindObjectOfType<DfManagerInGame>();
			Assert.True(manager.EnemyWasKilled > 0);
			// Food over the minute must cover at least twelve incomes of 42 plus 25 for each
			// killed enemy.
			Assert.True(game.Food >= before + 12 * 42 + 25 * manager.EnemyWasKilled);
			Assert.Contains(EngineHost.AllObjects, g => g.name == "Projectile(Clone)");
		}
	}

	[Fact]
	public void TheAISendsWavesAndBuildsAndUpgradesItsTowers()
	{
		using (var game = new TestGame())
		{
			game.StartLevel();
			// Three towers are built, and 34 seconds later at least one orc has come below x = 10.
			game.Run("drag btnTower1 HumanSpot3", "wait 3", "drag btnTower1 HumanSpot4", "wait 3", "drag btnTower1 HumanSpot1", "wait 34");
			Assert.Contains(Object.FindObjectsOfType<OrcCharacter>(), o => o.transform.position.x < 10f);
			game.Run("wait 120");
			Assert.NotNull(Host.FindObject("OrcTower1(Clone)"));
			// The test waits up to 64 rounds of ten seconds, recruiting a soldier each round,
			// until the AI has upgraded its first tower.
			for (int i = 0; i < 64 && Host.FindObject("OrcTower1Level2(Clone)") == null; i++)
				game.Run("wait 10", "drag btnSoldier1 HumanBase/MainTower");
			Assert.NotNull(Host.FindObject("OrcTower1Level2(Clone)"));
			// The AI's list of its live towers holds each of its towers once.
			AIHandler ai = Object.FindObjectOfType<DfManagerInGame>().ai;
			Assert.Equal(ai.listTower.Distinct().Count(), ai.listTower.Count);
		}
	}

	[Fact]
	public void TheAIBuildsItsTowersWhenTheSceneGivesItsTowerSlots()
	{
		using (var game = new TestGame())
		{
			// The scene fills the AI's tower array in the inspector, one place for each of its build spots.
			game.Run("click map1", "wait 3");
			// This is set before the level starts, so the AI begins with four empty tower slots.
			game.Find<AIHandler>("AIHandler").aiTowers = new Tower[4];
			game.Run("click SplashScreen", "wait 1", "click btnStart", "wait 160");
			// The AI's own towers are those that are neither human towers nor the townhall.
			Assert.NotNull(Object.FindObjectsOfType<Tower>().FirstOrDefault(t => !t.humanTower && !t.townhall));
		}
	}

	[Fact]
	public void OnDifficultyTwoTheAIsWaveGoesForThePlayersTowerNearestToIt()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"Difficulty\":2}}"))
		{
			// Two towers as far from the orcs' home; the wave takes the one nearest to any orc, whichever orc that is.
			game.StartLevel("map1", 3);
			game.Run("drag btnTower1 HumanSpot3", "wait 3", "drag btnTower1 HumanSpot4");
			DfManagerInGame manager = Object.FindObjectOfType<DfManagerInGame>();
			Transform target = null, nearest = null;
			// At the first target change while the AI attacks, the handler records that target. It
			// also records the player's live tower with the smallest distance to any orc-tagged
			// object at that moment.
			manager.ai.onDefenceAttackChanged += t =>
			{
				if (!manager.ai.Attack || target != null)
					return;
				target = t;
				GameObject[] orcs = GameObject.FindGameObjectsWithTag("orc");
				nearest = manager.allAliveTowers.OrderBy(tw => orcs.Min(o => Vector3.Distance(o.transform.position, tw.transform.position))).First().transform;
			};
			game.Run("wait 40");
			Assert.NotNull(target);
			Assert.Same(nearest, target);
		}
	}

	[Fact]
	public void VictoryPaysUnlocksTheNextMapAndShowsItsStarInTheMenu()
	{
		// Logged in, the victory also sends the kills to the score server (its stand-in here), in the
		// request's body, where the stand-in reads them.
		using (var game = new TestGame("{\"ints\":{\"LoggedIn\":1},\"strings\":{\"playerName\":\"ana\",\"userEmail\":\"ana@example.org\"}}"))
		{
			game.StartLevel("map1", 5);
			game.Run("drag btnTower1 HumanSpot1");
			// Tower 1 at 500 and twelve soldiers at 100 use 1700 of the 1842 food.
			game.Run(Enumerable.Repeat("drag btnSoldier1 HumanBase/MainTower", 12).ToArray());
			string end = game.Run("wait 5", "click btnAttack", "wait 90");
			// Winning the first map pays 100 coins, unlocks map 2 and saves one star for level1 in
			// the HumanStars JSON.
			Assert.Contains("lblVictory: Victory! Your reward: 100 coins! Well done, commander!", end);
			Assert.Contains("victory: Victory", end);
			Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(2, PlayerPrefs.GetInt("UnlockedMapsHuman"));
			Assert.Contains("\"level1\":1", PlayerPrefs.GetString("HumanStars"));
			// TestGame.Scores must hold a positive score for the logged-in player's name and
			// email.
			Assert.True(TestGame.Scores.ScoreOf("ana", "ana@example.org") > 0);
			string menu = game.Run("click btnContinue", "wait 1");
			Assert.Contains("scene: MainMenu", menu);
			Assert.Contains("map2: Map 2", menu);
			Assert.True(game.Find<dfSprite>("map1/star2").IsVisible);
		}
	}

	[Fact]
	public void DefeatShowsAndLeavesTheProgressAsItWas()
	{
		// On difficulty 2 the AI's soldiers go for the tower nearest them; here only the townhall stands.
		using (var game = new TestGame("{\"ints\":{\"Difficulty\":2}}"))
		{
			game.StartLevel("map1", 2);
			// With no player actions, 300 seconds are expected to end in defeat.
			string end = game.Run("wait 300");
			Assert.Contains("defeat: Defeat", end);
			// The townhall shot back before it fell.
			Assert.Contains(EngineHost.AllObjects, g => g.name == "Projectile(Clone)");
			// The in-game panel hides at the end, and UnlockedMapsHuman stays at 1, so the menu
			// lists no map 2.
			Assert.False(game.Find<dfPanel>("pnlUI").IsVisible);
			Assert.Equal(1, PlayerPrefs.GetInt("UnlockedMapsHuman"));
			string menu = game.Run("click btnContinue", "wait 1");
			Assert.Contains("scene: MainMenu", menu);
			Assert.DoesNotContain("map2:", menu);
		}
	}
}
