// The MainMenu scene (build index 0), built as its scene file would be: the camera with the game's
// audio, the managers, and the GUI the menu scripts look up by name, with their inspector fields and
// the buttons bound to the public methods they call.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] languageButtons = { "srb", "eng", "ger", "fra", "ita", "esp" };
	static readonly string[] languageNames = { "Srpski", "English", "Deutsch", "Français", "Italiano", "Español" };

	public static void MainMenu()
	{
		Camera();

		DfManager manager = Kit.Obj("DfManager").AddComponent<DfManager>();
		Kit.Obj("Shop").AddComponent<Shop>();

		GameObject root = Kit.Obj("UI Root");
		root.AddComponent<dfPanel>();

		// Main menu
		dfPanel pnlMainMenu = Kit.Ui<dfPanel>("pnlMainMenu", root);
		Localized(Kit.Button("btnCampaign", pnlMainMenu.gameObject, "Campaign", null));
		Localized(Kit.Button("btnProfile", pnlMainMenu.gameObject, "Profile", null));
		Kit.Button("btnHuman", pnlMainMenu.gameObject, "Humans", () => manager.ChooseSide(true));
		Kit.Button("btnOrc", pnlMainMenu.gameObject, "Orcs", () => manager.ChooseSide(false));

		// Map select: ten buttons, each the map of that number on both sides.
		dfPanel pnlCampaign = Kit.Ui<dfPanel>("pnlCampaign", root);
		Localized(Kit.Ui<dfLabel>("lblTitleCampaign", pnlCampaign.gameObject, "Campaign"));
		for (int n = 1; n <= 10; n++)
		{
			dfButton map = Kit.Ui<dfButton>("map" + n, pnlCampaign.gameObject, "Map " + n);
			// The newest map's pulse, which keeps the button fully seen.
			dfTweenFloat pulse = map.gameObject.AddComponent<dfTweenFloat>();
			pulse.StartValue = pulse.EndValue = 1f;
			UnlockedMap unlocked = map.gameObject.AddComponent<UnlockedMap>();
			unlocked.mapNumberHuman = n;
			unlocked.mapNumberOrc = n;
			Kit.Fill(unlocked);
			foreach (dfSprite star in new[] { unlocked.star1, unlocked.star2, unlocked.star3 })
				star.IsVisible = false;
		}

		// Language picker
		dfPanel pnlLanguage = Kit.Ui<dfPanel>("pnlLanguage", root);
		for (int i = 0; i < languageButtons.Length; i++)
		{
			string language = languageButtons[i];
			Localized(Kit.Button(language, pnlLanguage.gameObject, languageNames[i], () => manager.ChangeLanguage(language)));
		}

		// Options: the two volume sliders and their resets
		dfPanel pnlOptions = Kit.Ui<dfPanel>("pnlOptions", root);
		Localized(Kit.Ui<dfLabel>("lblTitleOptions", pnlOptions.gameObject, "Options"));
		Localized(Kit.Ui<dfLabel>("lblSoundControl", pnlOptions.gameObject, "Sound"));
		Localized(Kit.Ui<dfLabel>("lblBackground", pnlOptions.gameObject, "Music"));
		Localized(Kit.Ui<dfLabel>("lblEffects", pnlOptions.gameObject, "Sound effects"));
		foreach (bool background in new[] { true, false })
		{
			dfSlider slider = Kit.Ui<dfSlider>(background ? "sliderBackground" : "sliderEffects", pnlOptions.gameObject);
			slider.MaxValue = 1f;
			SoundControl control = slider.gameObject.AddComponent<SoundControl>();
			control.background = background;
			Kit.Button(background ? "btnResetBackground" : "btnResetEffects", pnlOptions.gameObject, "Reset", control.ResetBackgroundSound);
		}
		Kit.Obj("btnMainMenu", pnlOptions.gameObject).AddComponent<dfButton>().Text = "Main menu";
		GameObject.Find("btnMainMenu").AddComponent<LoadLevelByName>().LevelName = "MainMenu";

		// Texts and pictures that follow the language through LocalizedGUIText/LocalizedGUITexture
		GameObject title = Kit.Obj("txtPlay", root);
		title.AddComponent<GUIText>();
		title.AddComponent<LocalizedGUIText>().localizedKey = "lblPlay";
		GameObject flag = Kit.Obj("texFlag", root);
		flag.AddComponent<GUITexture>();
		flag.AddComponent<LocalizedGUITexture>().localizedKey = "Texture/flag";

		Shops(root);
		Splash();
		// The story of the chosen map is told on the splash, while its level loads.
		manager.pnlStory = GameObject.Find("pnlStory").GetComponent<dfPanel>();
		manager.lblStory = GameObject.Find("lblStory").GetComponent<dfLabel>();
	}

	/// <summary>The soldier and tower shops with their warning panel, their initialisers and the upgrade preview.</summary>
	static void Shops(GameObject root)
	{
		dfPanel pnlShop = Kit.Ui<dfPanel>("pnlShop", root);
		dfPanel pnlWarning = Kit.Ui<dfPanel>("pnlWarning", root);
		pnlWarning.IsVisible = false;
		dfTweenFloat fade = pnlWarning.gameObject.AddComponent<dfTweenFloat>();
		fade.StartValue = 1f;
		fade.EndValue = 1f;
		dfLabel lblWarning = Kit.Ui<dfLabel>("lblWarning", pnlWarning.gameObject);
		Kit.Button("btnCloseWarning", pnlWarning.gameObject, "OK", pnlWarning.Hide);

		for (int id = 1; id <= 3; id++)
		{
			CharacterShop soldiers = Kit.Obj("CharacterShop" + id, pnlShop.gameObject).AddComponent<CharacterShop>();
			WireShop(soldiers, id, pnlWarning, lblWarning, "CharacterMax", new[] { "coisSpeedUpdate", "PlusSpeedCoins", "gemsSpeedUpdate", "PlusSpeedGems",
				"coisHealthUpdate", "MinusTimeCoins", "gemsHealthUpdate", "MinusTimeGems" }, "tabSpeed", "Speed", "tabHealth", "Health");
			TowerShop towers = Kit.Obj("TowerShop" + id, pnlShop.gameObject).AddComponent<TowerShop>();
			WireShop(towers, id, pnlWarning, lblWarning, "TowerMax", new[] { "coisRadiusUpdate", "PlusRadiusCoins", "gemsRadiusUpdate", "PlusRadiusGems",
				"coisShootUpdate", "MinusShootDelayCoins", "gemsShootUpdate", "MinusShootDelayGems" }, "tabRadius", "Radius", "tabShotDelay", "Shot delay");
		}
		Kit.Obj("CharacterInit", pnlShop.gameObject).AddComponent<CharacterInit>();
		Kit.Obj("TowerInit", pnlShop.gameObject).AddComponent<TowerInit>();

		// The upgrade preview: a coverflow of the three towers, then the three soldiers.
		ShopUpgrade preview = Kit.Obj("ShopUpgrade", pnlShop.gameObject).AddComponent<ShopUpgrade>();
		preview.scroller = Kit.Ui<dfCoverflow>("scroller", preview.gameObject);
		GameObject items = preview.scroller.gameObject;
		preview.textureTower1 = Kit.Ui<dfTextureSprite>("textureTower1", items);
		preview.textureTower2 = Kit.Ui<dfTextureSprite>("textureTower2", items);
		preview.textureTower3 = Kit.Ui<dfTextureSprite>("textureTower3", items);
		preview.textureSoldier1 = Kit.Ui<dfTextureSprite>("textureSoldier1", items);
		preview.textureSoldier2 = Kit.Ui<dfTextureSprite>("textureSoldier2", items);
		preview.textureSoldier3 = Kit.Ui<dfTextureSprite>("textureSoldier3", items);
		preview.lblTitleContainer = Kit.Ui<dfLabel>("lblTitleContainer", preview.gameObject);
	}

	/// <summary>The splash screen: kept across loads, it shows while a level loads and may offer a last-minute tower.</summary>
	static void Splash()
	{
		GameObject holder = Kit.Obj("Splash");
		holder.AddComponent<dfPanel>();
		dfPanel pnlStory = Kit.Ui<dfPanel>("pnlStory", holder);
		pnlStory.IsVisible = false;
		Kit.Ui<dfLabel>("lblStory", pnlStory.gameObject);
		dfTextureSprite splashSprite = Kit.Ui<dfTextureSprite>("SplashScreen", holder);
		splashSprite.Opacity = 0f;
		SplashScreen splash = splashSprite.gameObject.AddComponent<SplashScreen>();
		splash.splash = splashSprite;
		splash.randomSplashScreenTexture = new Texture[] { new Texture2D(1, 1) { name = "splash1" }, new Texture2D(1, 1) { name = "splash2" } };
		Kit.Fill(splash, 6);
		splash.splashText.Opacity = 0f;
		Localized(splash.splashText);
		splash.pnlUpgrades.IsVisible = false;
		splash.pnlGemsWarning.IsVisible = false;
		dfTweenFloat warningFade = splash.pnlGemsWarning.gameObject.AddComponent<dfTweenFloat>();
		warningFade.StartValue = warningFade.EndValue = 1f;
		splash.pnlGemsShop.IsVisible = false;
		Bind(splash.butBack, splash.SplashFromUpgrades);
		Kit.Button("btnLeaveGemsShop", splash.pnlGemsShop.gameObject, "Back", splash.LeaveGemsShop);
		Kit.Button("btnHideWarning", splash.pnlGemsWarning.gameObject, "OK", splash.HideWarning);
		Kit.Button("btnGemsShop", splash.pnlGemsWarning.gameObject, "Gems shop", splash.GemsShopFromLastOffer);
		for (int i = 0; i < splash.pnlSpecialOffers.Length; i++)
		{
			dfPanel offer = splash.pnlSpecialOffers[i];
			offer.transform.parent = splash.pnlUpgrades.transform;
			offer.IsVisible = false;
			TowerShopLastOffer lastOffer = offer.gameObject.AddComponent<TowerShopLastOffer>();
			lastOffer.id = i % 3 + 1;
			lastOffer.pnlWarning = splash.pnlGemsWarning;
			Kit.Fill(lastOffer);
			Kit.Button("btnBuyTower", offer.gameObject, "1 gem", lastOffer.TowerMax);
		}
	}

	/// <summary>The camera, tagged MainCamera, with the game's music and its child source for click effects.</summary>
	static void Camera()
	{
		GameObject camera = Kit.Obj("Main Camera", (Transform)null, "MainCamera");
		camera.transform.position = new Vector3(0f, 30f, 0f);
		camera.AddComponent<Camera>();
		// The menu's music plays from the start (play on awake).
		AudioSource music = camera.AddComponent<AudioSource>();
		music.clip = Resources.Load("Audio/MainMenu") as AudioClip;
		music.loop = true;
		Kit.Obj("SoundEffect", camera).AddComponent<AudioSource>();
		camera.AddComponent<CameraAudio>();
	}

	static void Localized(dfControl control)
	{
		control.gameObject.AddComponent<ChangeLangEvent>();
	}

	static void Bind(dfButton button, System.Action action)
	{
		button.Click += (control, args) => action();
	}

	/// <summary>
	/// A shop of either kind, as its scene names its parts: its panel, its inspector fields (its id, the
	/// warning, then its unset controls), and its buttons bound by name to its public methods: each upgrade
	/// button (a field of the shop) to its purchase, damage and price for both kinds of shop, then the
	/// shop's own two upgrades; Max; the four tabs, of which the middle two (name, text) are the shop's own.
	/// </summary>
	static void WireShop(MonoBehaviour shop, int id, dfPanel pnlWarning, dfLabel lblWarning, string max, string[] ownUpgrades, params string[] ownTabs)
	{
		shop.gameObject.AddComponent<dfPanel>();
		System.Type type = shop.GetType();
		type.GetField("id").SetValue(shop, id);
		type.GetField("pnlWarning").SetValue(shop, pnlWarning);
		type.GetField("lblWarning").SetValue(shop, lblWarning);
		Kit.Fill(shop);
		string[] upgrades = new[] { "coisDamageUpdate", "PlusDamageCoins", "gemsDamageUpdate", "PlusDamageGems",
			"coisPriceUpdate", "MinusPriceCoins", "gemsPriceUpdate", "MinusPriceGems" }.Concat(ownUpgrades).ToArray();
		for (int i = 0; i < upgrades.Length; i += 2)
			Bind((dfButton)type.GetField(upgrades[i]).GetValue(shop), Method(shop, upgrades[i + 1]));
		Kit.Button("btnMax", shop.gameObject, "Max", Method(shop, max));
		string[] tabs = { "tabDamage", "Damage", ownTabs[0], ownTabs[1], ownTabs[2], ownTabs[3], "tabPrice", "Price" };
		string[] shows = { "ShowTabDamage", "ShowTabRadius", "ShowTabShotDelay", "ShowTabPrice" };
		for (int i = 0; i < shows.Length; i++)
			Kit.Button(tabs[2 * i], shop.gameObject, tabs[2 * i + 1], Method(shop, shows[i]));
	}

	static System.Action Method(MonoBehaviour target, string name)
	{
		return (System.Action)System.Delegate.CreateDelegate(typeof(System.Action), target, name);
	}
}
