using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Main-menu manager: the player's side, the stars of the map buttons, the story of the chosen
/// map and the language picker.
/// </summary>
public class DfManager : MonoBehaviour {

	public delegate void OnLanguageChanged();
	// Raised after the language is switched; ChangeLangEvent, CharacterShop and TowerShop
	// redraw their texts.
	public event OnLanguageChanged onlanguage;

	// "level1".."level10" of the current side, as saved in "HumanStars"/"OrcStars".
	public Dictionary<string, object> stars;

	public dfPanel pnlStory;
	public dfLabel lblStory;
	SplashScreen splash;

	// The player's side: PlayerPrefs "Race", 1 = human.
	public bool Human {
		get { return PlayerPrefs.GetInt("Race") == 1; }
	}

	void Awake(){
		// No side yet: human. Saved through DfManagerInGame.Human, which the upgrade preview reads.
		DfManagerInGame.Human = !PlayerPrefs.HasKey("Race") || Human;
		LoadStars();
	}

	// Buttons "Humans"/"Orcs": the maps and the shops then show that side.
	public void ChooseSide(bool human){
		DfManagerInGame.Human = human;
		LoadStars();
		foreach(UnlockedMap map in FindObjectsOfType(typeof(UnlockedMap)) as UnlockedMap[]){
			map.CheckMap();
		}
		// The shops' setters only hide buy buttons: they are shown again before the side is loaded.
		foreach(CharacterShop shop in FindObjectsOfType(typeof(CharacterShop)) as CharacterShop[]){
			shop.ResetShopButton();
		}
		foreach(TowerShop shop in FindObjectsOfType(typeof(TowerShop)) as TowerShop[]){
			shop.ResetShopButton();
		}
		foreach(CharacterInit soldiers in FindObjectsOfType(typeof(CharacterInit)) as CharacterInit[]){
			soldiers.Awake();
		}
		foreach(TowerInit towers in FindObjectsOfType(typeof(TowerInit)) as TowerInit[]){
			towers.Awake();
		}
	}

	// Both records get every "levelN" entry, because DfManagerInGame.SaveStars only raises
	// entries that exist.
	void LoadStars(){
		Dictionary<string, object> humanStars = CreateStars("HumanStars");
		Dictionary<string, object> orcStars = CreateStars("OrcStars");
		stars = Human ? humanStars : orcStars;
	}

	Dictionary<string, object> CreateStars(string key){
		Dictionary<string, object> record = null;
		if(PlayerPrefs.HasKey(key)){
			record = MiniJSON.Json.Deserialize(PlayerPrefs.GetString(key)) as Dictionary<string, object>;
		}
		if(record == null){
			record = new Dictionary<string, object>();
		}
		bool changed = false;
		for(int i = 1; i <= 10; i++){
			if(!record.ContainsKey("level" + i)){
				record.Add("level" + i, 0);
				changed = true;
			}
		}
		if(changed){
			PlayerPrefs.SetString(key, MiniJSON.Json.Serialize(record));
		}
		return record;
	}

	/// <summary>
	/// A map button was clicked: shows that map's story and loads its level behind the splash.
	/// Orc map n is level 11-n. "Story" is left as it is: nothing in the menu chooses it.
	/// </summary>
	public void SetMapStory(int map){
		int level = Human ? map : 11 - map;
		lblStory.Text = LanguageManager.Instance.GetTextValue(StoryKey(map));
		pnlStory.IsVisible = true;

		if(splash == null){
			splash = FindObjectOfType(typeof(SplashScreen)) as SplashScreen;
		}
		splash.StartSplash(level);
	}

	// The keys of the level's opening dialog (DfManagerInGame.Dialog): human map n is
	// "lblHumanTextLevel"+n (3 and 9 are told in parts), orc map n "lblOrcTextLevel"+n.
	string StoryKey(int map){
		if(!Human){
			return "lblOrcTextLevel" + map;
		}
		switch(map){
			case 3:
				return PlayerPrefs.GetInt("Story") == 0 ? "lblHumanTextLevel3a" : "lblHumanTextLevel3b";
			case 9:
				return "lblHumanTextLevel9a";
		}
		return "lblHumanTextLevel" + map;
	}

	/// <summary>
	/// Language picker: the buttons srb, eng, ger, fra, ita and esp pass their names; a language
	/// code passes through as it is.
	/// </summary>
	public void ChangeLanguage(string language){
		string code = language;
		switch(language){
			case "srb": code = "sr"; break;
			case "eng": code = "en"; break;
			case "ger": code = "de"; break;
			case "fra": code = "fr"; break;
			case "ita": code = "it"; break;
			case "esp": code = "es"; break;
		}
		LanguageManager.Instance.ChangeLanguage(code);
		PlayerPrefs.SetString("Language", code);
		if(onlanguage != null){
			onlanguage();
		}
	}
}
