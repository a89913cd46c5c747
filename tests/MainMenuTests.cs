// The main menu's jobs, driven through the host's commands.
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void StartShowsTheMenuWithTheSceneTextsInEnglish()
	{
		using (var game = new TestGame("{\"strings\":{\"Language\":\"en\"}}"))
		{
			string screen = game.Run("show");
			Assert.Contains("btnCampaign: Campaign", screen);
			Assert.Contains("map1: Map 1", screen);
			Assert.DoesNotContain("map2:", screen);
			Assert.NotNull(Object.FindObjectOfType(typeof(Shop)));
			Assert.NotNull(Object.FindObjectOfType(typeof(CameraAudio)));
		}
	}

	[Fact]
	public void BuyingASoldierUpgradeSpendsCoinsAndIsSaved()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"Coins\":1000,\"Gems\":0}}"))
		{
			game.Run("click CharacterShop1/coisDamageUpdate");
			Assert.Equal(700, PlayerPrefs.GetInt("Coins"));
			Assert.Contains("\"damage\":\"1\"", PlayerPrefs.GetString("HumanSoldier1"));
			Assert.Equal("Damage: 5", game.Text("CharacterShop1/lblDamage"));
		}
	}
}
