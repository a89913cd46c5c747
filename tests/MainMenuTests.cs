// The main menu's jobs, driven through the host's commands.
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void StartShowsTheMenuWithTheSceneTextsInEnglish()
	{
		// Language "en" in the prefs picks the English texts.
		using (var game = new TestGame("{\"strings\":{\"Language\":\"en\"}}"))
		{
			string screen = game.Run("show");
			Assert.Contains("btnCampaign: Campaign", screen);
			// The Serbian button is labelled in its own language.
			Assert.Contains("srb: Srpski", screen);
			Assert.Contains("lblEffects: Sound effects", screen);
		}
	}

	[Fact]
	public void MapButtonsShowTheUnlockedMapsAndTheirStars()
	{
		// HumanStars is a JSON string nested inside the prefs JSON, hence the doubly escaped
		// quotes. Three human maps are unlocked.
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"UnlockedMapsHuman\":3},\"strings\":{\"HumanStars\":\"{\\\"level2\\\":2}\"}}"))
		{
			string screen = game.Run("show");
			Assert.Contains("map3: Map 3", screen);
			Assert.DoesNotContain("map4:", screen);
			// Only the newest unlocked map, map3, runs its tween.
			Assert.True(game.Find<dfTweenFloat>("map3").IsPlaying);
			Assert.False(game.Find<dfTweenFloat>("map2").IsPlaying);
			Assert.True(game.Find<dfSprite>("map2/star1").IsVisible);
			Assert.False(game.Find<dfSprite>("map2/star2").IsVisible);
			// The menu writes HumanStars back with every level up to level10, using zero where no
			// stars were earned.
			Assert.Contains("\"level10\":0", PlayerPrefs.GetString("HumanStars"));
		}
	}

	[Fact]
	public void OrcMapsAreTheLevelsInReverseWithTheirStars()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1},\"strings\":{\"HumanStars\":\"{\\\"level1\\\":3}\",\"OrcStars\":\"{\\\"level10\\\":2}\"}}"))
		{
			// Clicking btnOrc switches the side and saves Race as 0.
			game.Run("click btnOrc");
			Assert.Equal(0, PlayerPrefs.GetInt("Race"));
			Assert.True(game.Find<dfSprite>("map1/star3").IsVisible);
			Assert.False(game.Find<dfSprite>("map1/star2").IsVisible);
			// The soldier shop now shows the orcs' first soldier, whose damage is 2.
			Assert.Equal("Damage: 2", game.Text("CharacterShop1/lblDamage"));
			string screen = game.Run("click map1");
			// Orc maps run backwards, so map1 loads Level10 but tells the orcs' story of level 1.
			Assert.Contains("scene: Level10", screen);
			Assert.Contains("lblStory: " + LanguageManager.Instance.GetTextValue("lblOrcTextLevel1"), screen);
		}
	}

	[Fact]
	public void ThePickedLanguageIsShownAndSavedAfterTheMenuLoadsAgain()
	{
		using (var game = new TestGame())
		{
			// Clicking ger saves the code "de" and relabels the menu, both shops and the GUIText
			// play button.
			game.Run("click btnMainMenu", "click ger");
			Assert.Equal("de", PlayerPrefs.GetString("Language"));
			Assert.Equal("Kampagne", game.Text("btnCampaign"));
			Assert.StartsWith("Schaden", game.Text("CharacterShop1/lblDamage"));
			Assert.StartsWith("Schaden", game.Text("TowerShop1/lblDamage"));
			Assert.Equal(LanguageManager.Instance.GetTextValue("lblPlay"), game.Find<GUIText>("txtPlay").text);
			Assert.Equal("Spielen", game.Find<GUIText>("txtPlay").text);
		}
	}

	[Fact]
	public void SoldierUpgradesAreBoughtSavedAndKept()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"Coins\":1000,\"Gems\":20}}"))
		{
			// One coin damage upgrade takes 300 of the 1000 coins, and soldier 2's Max takes all
			// 20 gems.
			game.Run("click CharacterShop1/coisDamageUpdate", "click CharacterShop2/btnMax");
			Assert.Equal(700, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(0, PlayerPrefs.GetInt("Gems"));
			Assert.Equal("Damage: 5", game.Text("CharacterShop1/lblDamage"));
			// Restarting is expected to read the saved upgrades back: damage 5 and 11, and no gem
			// upgrade button for a soldier already at Max.
			using (var again = game.Restart())
			{
				Assert.Equal("Damage: 5", again.Text("CharacterShop1/lblDamage"));
				Assert.Equal("Damage: 11", again.Text("CharacterShop2/lblDamage"));
				Assert.False(again.Find<dfButton>("CharacterShop2/gemsDamageUpdate").IsVisible);
			}
		}
	}

	[Fact]
	public void OnADeviceWithCommaDecimalsTheShopsShowTheStatsOfTheTables()
	{
		// Stat labels use the comma decimal mark both for the tables written at first start and
		// for those read back afterwards.
		TestGame.WithCommaDecimals(() =>
		{
			// The first start writes the default tables, the next reads them back, the side switch writes the orcs'.
			using (var game = new TestGame("{\"ints\":{\"Race\":1}}"))
			{
				Assert.Equal("Speed: 1,2", game.Text("CharacterShop1/lblSpeed"));
				Assert.Equal("Range: 3,5", game.Text("TowerShop2/lblRadius"));
				using (var again = game.Restart())
				{
					Assert.Equal("Speed: 1,2", again.Text("CharacterShop1/lblSpeed"));
					Assert.Equal("Range: 3,5", again.Text("TowerShop2/lblRadius"));
					Assert.Equal("Shot delay: 1,55", again.Text("TowerShop1/lblShootDelay"));
					again.Run("click btnOrc");
					Assert.Equal("Speed: 0,8", again.Text("CharacterShop3/lblSpeed"));
					Assert.Equal("Shot delay: 1,8", again.Text("TowerShop2/lblShootDelay"));
				}
			}
		});
	}

	[Fact]
	public void ASideSwitchShowsTheBuyButtonsOfTheNewSidesLevels()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"Coins\":300,\"Gems\":100}}"))
		{
			// Maxing the human side's first soldier and tower leaves the orc side's levels
			// untouched. After the switch, orc tower 1 can still be upgraded with gems, and orc
			// soldier 1 goes from damage 2 to 3 for the full 300 coins.
			game.Run("click CharacterShop1/btnMax", "click TowerShop1/btnMax", "click btnOrc");
			Assert.True(game.Find<dfButton>("TowerShop1/gemsDamageUpdate").IsVisible);
			game.Run("click CharacterShop1/coisDamageUpdate");
			Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
			Assert.Equal("Damage: 3", game.Text("CharacterShop1/lblDamage"));
		}
	}

	[Fact]
	public void AShortWalletShowsTheWarningAndSpendsNothing()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"Coins\":100,\"Gems\":1}}"))
		{
			// 100 coins do not cover the 300-coin upgrade, and one gem does not cover the Max.
			string screen = game.Run("click CharacterShop1/coisDamageUpdate");
			Assert.Contains("lblWarning: " + LanguageManager.Instance.GetTextValue("lblCoinsWarningDamage"), screen);
			game.Run("click TowerShop2/btnMax");
			Assert.Equal(LanguageManager.Instance.GetTextValue("lblLastMinuteOfferGemsWarning"), game.Text("lblWarning"));
			Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(1, PlayerPrefs.GetInt("Gems"));
			// No soldier level was saved.
			Assert.False(PlayerPrefs.HasKey("HumanSoldier1"));
		}
	}

	[Fact]
	public void TowerUpgradesAreBoughtAndSaved()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":1,\"Coins\":300,\"Gems\":22}}"))
		{
			// The range upgrade takes all 300 coins, and the gem damage upgrade together with
			// tower 2's Max take all 22 gems.
			game.Run("click TowerShop1/coisRadiusUpdate", "click TowerShop3/gemsDamageUpdate", "click TowerShop2/btnMax");
			Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(0, PlayerPrefs.GetInt("Gems"));
			Assert.Equal("Range: 4.2", game.Text("TowerShop1/lblRadius"));
			Assert.Equal("Damage: 9", game.Text("TowerShop3/lblDamage"));
			// Max is saved under TowerMax2, and the tower's stats are saved as JSON in hTower2,
			// with damage stored as a string.
			Assert.Equal("Max", PlayerPrefs.GetString("TowerMax2"));
			Assert.Contains("\"damage\":\"5\"", PlayerPrefs.GetString("hTower2"));
		}
	}

	[Fact]
	public void ThePreviewShowsThePicturesOfThePlayersSide()
	{
		using (var game = new TestGame("{\"ints\":{\"Race\":0}}"))
		{
			// Race 0 shows orc pictures: orc_1 for soldier 1 and th1 for tower 3. Tapping a
			// picture shows its title.
			Assert.Equal("orc_1", game.Find<dfTextureSprite>("textureSoldier1").Texture.name);
			Assert.Equal("th1", game.Find<dfTextureSprite>("textureTower3").Texture.name);
			Assert.Contains("lblTitleContainer: Chieftan", game.Run("click textureSoldier2"));
		}
	}

	[Fact]
	public void SlidersSetAndSaveTheVolumesAndResetPutsThemBack()
	{
		using (var game = new TestGame())
		{
			// Each slider saves its value, and the background slider also sets the main camera's
			// audio volume.
			game.Run("drag sliderBackground 0.8", "drag sliderEffects 0.3");
			Assert.Equal(0.8f, PlayerPrefs.GetFloat("MusicInBackground"));
			Assert.Equal(0.8f, Camera.main.audio.volume);
			Assert.Equal(0.3f, PlayerPrefs.GetFloat("SoundEffects"));
			game.Run("click btnResetBackground");
			// Reset puts the music back at 0.49 in both the prefs and the slider.
			Assert.Equal(0.49f, PlayerPrefs.GetFloat("MusicInBackground"));
			Assert.Equal(0.49f, game.Find<dfSlider>("sliderBackground").Value);
		}
	}

	[Fact]
	public void ALoadLevelByNameButtonLoadsItsScene()
	{
		using (var game = new TestGame())
		{
			Assert.Contains("scene: MainMenu", game.Run("click btnMainMenu"));
		}
	}
}
