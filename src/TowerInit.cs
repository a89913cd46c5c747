/*
 * Gives each TowerShop in the scene its starting stats for the player's race. Awake treats a saved
 * Race of 1 as human and any other value, including a missing key, as orc. It then reads that
 * race's tower list as JSON from PlayerPrefs. If the key is absent, it builds the default list
 * with InitialHumanTowers or InitialOrcTowers, saves it and parses that instead. Each entry is
 * matched by id to a TowerShop and becomes a new InitTower. Once saved, the list is what later
 * launches read, so editing the default methods does not reach players who already have the key.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using System.Linq;
using System;
using System.Globalization;
using System.Text;

public class TowerInit : MonoBehaviour {

	// Use this for initialization
	public  void Awake(){
		// race
		bool isHumanRace = PlayerPrefs.GetInt("Race") == 1 ? true : false;


		// sort it out if player has no tower list(new player, app reinstall)
		if(isHumanRace){
			if (PlayerPrefs.HasKey ("HumanTowers")) {
				List<System.Object> towerList = Json.Deserialize (PlayerPrefs.GetString ("HumanTowers")) as List<System.Object>;
				foreach (Dictionary<string,object> tower in towerList) {

					int id = Convert.ToInt32 (tower ["id"]);

					// The scene is searched again for every entry, and only active TowerShop
					// objects are found. Each id in the list needs a TowerShop with the same id,
					// since FirstOrDefault yields null when none matches.
					var towers = FindObjectsOfType (typeof(TowerShop))  as TowerShop[];
					if (towers != null) {
						TowerShop tw = towers.Where (cs => cs.id == id).FirstOrDefault ();
						// Values may arrive as strings, as the defaults do, so Convert parses
						// them. Radius and shootDelay use the invariant culture, so "1.55" reads
						// as 1.55 even on a device locale that uses a comma.
						tw.InitTower = new InitTower {
							id = id,
							damage = Convert.ToInt32 (tower ["damage"]),
							maxhealth = Convert.ToInt32 (tower ["maxhealth"]),
							cost = Convert.ToInt32 (tower ["cost"]),
							radius = (float)Convert.ToDouble(tower["radius"], CultureInfo.InvariantCulture),
							shootDelay = (float)Convert.ToDouble(tower["shootDelay"], CultureInfo.InvariantCulture),
						};
					}

				}
			} else {

				// Defaults are saved before parsing, so the next launch takes the branch above.
				// Example: with Race 1 and no key, the entry with id 1 gives TowerShop 1 damage
				// 30, maxhealth 800, cost 500, radius 4 and shootDelay 1.55.
				string InitialTowers = InitialHumanTowers ();
				PlayerPrefs.SetString ("HumanTowers", InitialTowers);
				List<System.Object> towerList = Json.Deserialize (InitialTowers) as List<System.Object>;
				foreach (Dictionary<string,object> tower in towerList) {   

					int id = Convert.ToInt32 (tower ["id"]);

					var towers = FindObjectsOfType (typeof(TowerShop))  as TowerShop[];
					if (towers != null) {
						TowerShop tw = towers.Where (cs => cs.id == id).FirstOrDefault ();
						tw.InitTower = new InitTower {
							id = id,
							damage = Convert.ToInt32 (tower ["damage"]),
							maxhealth = Convert.ToInt32 (tower ["maxhealth"]),
							cost = Convert.ToInt32 (tower ["cost"]),
							radius = (float)Convert.ToDouble(tower["radius"], CultureInfo.InvariantCulture),
							shootDelay = (float)Convert.ToDouble(tower["shootDelay"], CultureInfo.InvariantCulture)
						};
					}

				}
			}
		}else{
			// Mirrors the human branch under the OrcTowers key.
			if (PlayerPrefs.HasKey ("OrcTowers")) {
				List<System.Object> towerList = Json.Deserialize (PlayerPrefs.GetString ("OrcTowers")) as List<System.Object>;
				foreach (Dictionary<string,object> tower in towerList) {

					int id = Convert.ToInt32 (tower ["id"]);

					var towers = FindObjectsOfType (typeof(TowerShop))  as TowerShop[];
					if (towers != null) {
						TowerShop tw = towers.Where (cs => cs.id == id).FirstOrDefault ();
						tw.InitTower = new InitTower {
							id = id,
							damage = Convert.ToInt32 (tower ["damage"]),
							maxhealth = Convert.ToInt32 (tower ["maxhealth"]),
							cost = Convert.ToInt32 (tower ["cost"]),
							radius = (float)Convert.ToDouble(tower["radius"], CultureInfo.InvariantCulture),
							shootDelay = (float)Convert.ToDouble(tower["shootDelay"], CultureInfo.InvariantCulture),
						};
					}

				}
			} else {

				string InitialTowers = InitialOrcTowers ();
				PlayerPrefs.SetString ("OrcTowers", InitialTowers);
				List<System.Object> towerList = Json.Deserialize (InitialTowers) as List<System.Object>;
				foreach (Dictionary<string,object> tower in towerList) {   

					int id = Convert.ToInt32 (tower ["id"]);

					var towers = FindObjectsOfType (typeof(TowerShop))  as TowerShop[];
					if (towers != null) {
						TowerShop tw = towers.Where (cs => cs.id == id).FirstOrDefault ();
						tw.InitTower = new InitTower {
							id = id,
							damage = Convert.ToInt32 (tower ["damage"]),
							maxhealth = Convert.ToInt32 (tower ["maxhealth"]),
							cost = Convert.ToInt32 (tower ["cost"]),
							radius = (float)Convert.ToDouble(tower["radius"], CultureInfo.InvariantCulture),
							shootDelay = (float)Convert.ToDouble(tower["shootDelay"], CultureInfo.InvariantCulture)
						};
					}

				}
		}

		}
	}

	/// <summary>
	/// Builds three dictionaries of strings for ids 1 to 3 and serializes them with MiniJSON. Every
	/// value, numbers included, becomes a JSON string, which the Convert calls in Awake parse back.
	/// </summary>
	public string InitialHumanTowers()
	{
		var humanTowers = new List<object>();
		var tower = new Dictionary<string, string>();
		tower.Add ("id", "1");
		tower.Add ("damage", "30");
		tower.Add ("maxhealth", "800");
		tower.Add ("cost", "500");
		tower.Add ("radius", "4");
		tower.Add ("shootDelay", "1.55");
		humanTowers.Add (tower);

		tower = new Dictionary<string, string>();
		tower.Add ("id", "2");
		tower.Add ("damage", "11");
		tower.Add ("maxhealth", "600");
		tower.Add ("cost", "600");
		tower.Add ("radius", "3.5");
		tower.Add ("shootDelay", "1.8");
		humanTowers.Add (tower);

		tower = new Dictionary<string, string>();
		tower.Add ("id", "3");
		tower.Add ("damage", "8");
		tower.Add ("maxhealth", "700");
		tower.Add ("cost", "700");
		tower.Add ("radius", "3");
		tower.Add ("shootDelay", "1.9");
		humanTowers.Add (tower);
		return Json.Serialize (humanTowers);
	}

	/// <summary>
	/// Has the same shape as InitialHumanTowers. The orc values differ only in damage and in tower
	/// 2's cost.
	/// </summary>
	public string InitialOrcTowers()
	{
		var orcTowers = new List<object>();
		var tower = new Dictionary<string, string>();
		tower.Add ("id", "1");
		tower.Add ("damage", "12");
		tower.Add ("maxhealth", "800");
		tower.Add ("cost", "500");
		tower.Add ("radius", "4");
		tower.Add ("shootDelay", "1.55");
		orcTowers.Add (tower);

		tower = new Dictionary<string, string>();
		tower.Add ("id", "2");
		tower.Add ("damage", "8");
		tower.Add ("maxhealth", "600");
		tower.Add ("cost", "650");
		tower.Add ("radius", "3.5");
		tower.Add ("shootDelay", "1.8");
		orcTowers.Add (tower);

		tower = new Dictionary<string, string>();
		tower.Add ("id", "3");
		tower.Add ("damage", "6");
		tower.Add ("maxhealth", "700");
		tower.Add ("cost", "700");
		tower.Add ("radius", "3");
		tower.Add ("shootDelay", "1.9");
		orcTowers.Add (tower);
		return Json.Serialize (orcTowers);
	}

}
