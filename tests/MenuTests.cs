// A level's menus and extras, driven through the host's commands (the camera through Input, as a finger
// would): quests, pause and surrender, the bread shop, the camera, the decor scripts.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void DifficultyTwoAddsTheQuestOfTwoTowersAtTheTopLevel()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"Difficulty\":2,\"Coins\":450}}"))
		{
			game.StartLevel();
			Assert.Equal("Upgrade 2 towers to the top level", game.Text("lblQuest4"));
			game.Run("click btnBreadShop", "click btnBread3", "click btnLeaveBreadShop");
			// Two towers, both to level 2, then both to the top: the second top level brings the portrait up.
			foreach (int spot in new[] { 1, 2, 1, 2, 1 })
				game.Run("drag btnTower1 HumanSpot" + spot, "wait 3");
			game.Run("drag btnTower1 HumanSpot2", "wait 1");
			Assert.InRange(game.Find<dfTextureSprite>("QuestPicoka").Position.y, -700f, -400f);
			Assert.Equal(2, Object.FindObjectsOfType<Tower>().Count(t => t.name == "HumanTower1Level3(Clone)"));
			// Done, the quest is greyed on the quest panel.
			game.Run("click btnQuests", "wait 1");
			Assert.Equal(0.5f, game.Find<dfLabel>("lblQuest4").Opacity);
		}
	}

	[Fact]
	public void AQuestNotificationComesWhenItsCountIsReached()
	{
		// Map 2's quest is five footmen: four trained and one fallen bring no notification, the fifth does.
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"UnlockedMapsHuman\":2}}"))
		{
			game.StartLevel("map2");
			game.Run(Enumerable.Repeat("drag btnSoldier1 HumanBase/MainTower", 4).Concat(new[] { "wait 2" }).ToArray());
			Object.FindObjectsOfType<HumanCharacter>().First().Hit(10000);
			string fallen = game.Run("wait 2");
			Assert.Contains("lblSoldier1: 3", fallen);
			Assert.DoesNotContain("lblQuote", fallen);
			Assert.Contains("lblQuote: ", game.Run("drag btnSoldier1 HumanBase/MainTower"));
		}
		// Orc map 6's first quest is three towers at the top level: the third brings the notification.
		using (var game = new TestGame("{\"ints\":{\"Race\":0,\"UnlockedMapsOrc\":6,\"Coins\":450}}"))
		{
			game.StartLevel("map6");
			game.Run("click btnBreadShop", "click btnBread3", "click btnLeaveBreadShop");
			string upgrades = game.Run(new[] { 3, 4, 1, 3, 4, 1, 3, 4 }.SelectMany(spot => new[] { "drag btnTower1 OrcSpot" + spot, "wait 3" }).ToArray());
			Assert.DoesNotContain("lblQuote", upgrades);
			Assert.Contains("lblQuote: ", game.Run("drag btnTower1 OrcSpot1", "wait 3"));
		}
	}

	[Fact]
	public void PauseStopsTimeAndASurrenderAskedTwiceGoesBackToTheMenu()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1}}"))
		{
			game.StartLevel();
			string pause = game.Run("click btnPause");
			Assert.Contains("btnResume: Resume", pause);
			Assert.Contains("btnSurrender: Surrender", pause);
			Assert.Equal(0f, Time.timeScale);
			int food = game.Food;
			game.Run("wait 10");
			Assert.Equal(food, game.Food);
			Assert.Contains("btnPause: Pause", game.Run("click btnResume"));
			Assert.Equal(1f, Time.timeScale);
			game.Run("wait 10");
			Assert.True(game.Food > food);

			game.Run("click btnPause");
			Assert.Contains("lblSurrender: Do you really want to surrender?", game.Run("click btnSurrender"));
			Assert.Contains("btnResume: Resume", game.Run("click btnNo"));
			Assert.Equal("Level1", Application.loadedLevelName);
			game.Run("click btnSurrender");
			Assert.Contains("scene: MainMenu", game.Run("click btnYes", "wait 1"));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(1, PlayerPrefs.GetInt("UnlockedMapsHuman"));
		}
	}

	[Fact]
	public void TheBreadShopSellsFoodForSavedCoinsAndRefusesWhenTheyAreTooFew()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"Coins\":500}}"))
		{
			game.StartLevel();
			int food = game.Food;
			string shop = game.Run("click btnBreadShop");
			Assert.Contains("lblTitleGems: Bread shop", shop);
			Assert.Contains("lblCoins: 500", shop);
			Assert.Equal(0f, Time.timeScale);
			string bought = game.Run("click btnBread1", "click btnBread2");
			Assert.Contains("lblInfo: You got 1000 food.", bought);
			Assert.Contains("lblInfo: You got 2000 food.", bought);
			Assert.Contains("lblCoins: 50", bought);
			Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(food + 3000, game.Food);
			Assert.Contains("lblInfo: You dont have enough coins \n to add bread!", game.Run("click btnBread3"));
			Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(food + 3000, game.Food);
			Assert.Contains("lblFood: " + (food + 3000), game.Run("click btnLeaveBreadShop"));
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void TheCameraPansAndZoomsUnderTheFingersAndTapsStillReachTheField()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1}}"))
		{
			game.StartLevel();
			game.Run("drag btnTower1 HumanSpot1", "wait 3");
			// Avoiding clipping, with nothing under the camera, it keeps its zoom.
			CameraControlNew control = game.Find<CameraControlNew>("CameraRig");
			control.avoidClipping = true;
			Assert.Contains(" zoom 12", game.Run("swipe 0 100"));
			control.avoidClipping = false;
			// A finger drawn to the left: the view follows it, the camera moves right, within the level's limits.
			Assert.Contains("camera @ ", game.Run("swipe -200 0"));
			float x = Camera.main.transform.position.x;
			Assert.True(x > 1f);
			// A tap lands where the moved camera shows it: on the tower, whose sale is offered.
			Assert.Contains("lblSell: Sell this tower for food:", game.Run("tap HumanTower1(Clone)"));
			game.Run("click btnNo", "swipe -2000 0");
			Assert.True(Camera.main.transform.position.x > x);
			Assert.True(Camera.main.transform.position.x <= 12f + 7f);
			// Two fingers spread: the camera comes down to its nearest, 8 units; pinched: back to its farthest, 15.
			Assert.Contains(" zoom 8", game.Run("pinch 400"));
			Assert.Contains(" zoom 15", game.Run("pinch -400"));
			Assert.DoesNotContain("camera @ ", game.Run("wait 1"));
		}
	}

	[Fact]
	public void TheDecorScriptsRunOnTheirObjects()
	{
		// Map 3, whose ground's light flickers.
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"UnlockedMapsHuman\":3}}"))
		{
			game.StartLevel("map3");
			game.Run("drag btnTower3 HumanSpot3", "wait 3");
			Material torch = game.Find<Renderer>("Torch").material;
			Assert.Equal(new Vector2(0.25f, 0.25f), torch.GetTextureScale("_MainTex"));
			Vector2 flame = torch.GetTextureOffset("_MainTex");
			game.Run("wait 0.5");
			Assert.NotEqual(flame, torch.GetTextureOffset("_MainTex"));
			Vector2 water = game.Find<Renderer>("River").materials[0].GetTextureOffset("_MainTex");
			Assert.True(water.x < -0.1f && water.y > 0.2f);
			Assert.InRange(game.Find<Renderer>("Ground").lightmapIndex, 0, 2);
			// The smoke plays its 36 frames once, then is gone.
			Assert.InRange(game.Find<SpriteSheet>("Smoke").index, 1, 34);
			game.Run("wait 12");
			Assert.Null(Host.FindObject("Smoke"));
			// Played faster than the frames come, it passes over frame 35 and still ends.
			SpriteSheet fast = new GameObject("FastSmoke").AddComponent<SpriteSheet>();
			fast.gameObject.AddComponent<MeshRenderer>();
			fast._uvTieX = fast._uvTieY = 6;
			fast._fps = 46;
			game.Run("wait 1.2");
			Assert.Null(Host.FindObject("FastSmoke"));

			// The pointer over a tower shows its range; away from it, the range hides.
			Tower archers = game.Find<Tower>("HumanTower3(Clone)");
			Assert.True(archers.rangeInd.renderer.enabled);
			game.Run("tap HumanSpot1");
			Assert.False(archers.rangeInd.renderer.enabled);
			game.Run("tap HumanTower3(Clone)");
			Assert.True(archers.rangeInd.renderer.enabled);
			game.Run("click btnNo");

			// At level 2 the archers reach the orcs' road. The archer turns from the tower's own facing to
			// face away from its target, as the model is built.
			game.Run("drag btnTower3 HumanSpot3", "wait 3");
			archers = game.Find<Tower>("HumanTower3Level2(Clone)");
			Quaternion rest = archers.archerRotation.transform.rotation;
			for (int i = 0; i < 120 && !archers.archerRotation.InFight; i++)
				game.Run("wait 0.5");
			Assert.True(archers.archerRotation.InFight);
			game.Run("wait 1");
			Transform archer = archers.archerRotation.transform;
			Quaternion away = Quaternion.Euler(0f, Quaternion.LookRotation(archers.archerRotation.Enemy.position - archer.position).eulerAngles.y - 180f, 0f);
			Assert.True(Quaternion.Angle(rest, archer.rotation) > 10f);
			Assert.True(Quaternion.Angle(archer.rotation, away) < Quaternion.Angle(rest, away));
		}
	}

	[Fact]
	public void TheRandomNumberOfAFractionalRangeIsAFraction()
	{
		float value = Helpers.RandomNumber(0f, 1f);
		Assert.True(value > 0f && value < 1f);
	}
}
