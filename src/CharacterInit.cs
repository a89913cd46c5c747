/*
 * Loads per-unit combat stats for the player's chosen race and pushes them onto the matching shop
 * entries in the scene. Awake reads the race from PlayerPrefs, then reads that race's soldier
 * list, a JSON array of objects with id, damage, price, speed and health. On first run the list is
 * missing, so InitialHumanSoldier or InitialOrcSoldier builds it, it is saved under the race key,
 * and then it is applied the same way. Each entry becomes a CharacterPropertis assigned to the
 * CharacterShop whose id matches.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;

public class CharacterInit : MonoBehaviour
{
	// Use this for initialization
	public void Awake ()
	{
		// Only a stored value of 1 selects humans; any other value, including the 0 returned when
		// the Race key was never set, takes the orc branch.
		bool isHumanRace = PlayerPrefs.GetInt ("Race") == 1 ? true : false;
		
		if (isHumanRace) {
			// Once saved, this stored list takes precedence over the defaults below, so changing
			// the default numbers does not alter an existing save.
			if (PlayerPrefs.HasKey ("HumanSoldiers")) {
				var characters = Json.Deserialize (PlayerPrefs.GetString ("HumanSoldiers")) as List<object>;
			
				foreach (var item in characters) {
					var dictCha = item as Dictionary<string, object>;

					int id = System.Convert.ToInt32 (dictCha ["id"]);

					// FindObjectsOfType returns only active loaded objects, so shop entries that
					// are inactive during Awake are not matched.
					var characterShop = FindObjectsOfType (typeof(CharacterShop)) as CharacterShop[];
					if (characterShop != null) {
						CharacterShop shopItem = characterShop.Where (cs => cs.id == id).FirstOrDefault ();

						var charProp = new CharacterPropertis ();
						charProp.id = id;
						charProp.damage = System.Convert.ToInt32 (dictCha ["damage"]);
						charProp.price = System.Convert.ToInt32 (dictCha ["price"]);
						// Speed is parsed with the invariant culture, so a stored "1.2" reads as
						// 1.2 whatever the device's decimal separator is.
						charProp.speed = (float)System.Convert.ToDouble (dictCha ["speed"], CultureInfo.InvariantCulture);
						charProp.health = (float)System.Convert.ToDouble (dictCha ["health"]);

						shopItem.CharacterInit = charProp;
					}
				}
			} else {
				// First run for humans: the defaults are written before they are applied, so later
				// loads take the saved branch.
				string defaultSettings = InitialHumanSoldier ();
			
				PlayerPrefs.SetString ("HumanSoldiers", defaultSettings);

				var characters = Json.Deserialize (defaultSettings) as List<object>;
			
				foreach (var item in characters) {
					var dictCha = item as Dictionary<string, object>;

					int id = System.Convert.ToInt32 (dictCha ["id"]);

					var characterShop = FindObjectsOfType (typeof(CharacterShop)) as CharacterShop[];
					if (characterShop != null) {
						CharacterShop shopItem = characterShop.Where (cs => cs.id == id).FirstOrDefault ();

						var charProp = new CharacterPropertis ();
						charProp.id = id;
						charProp.damage = System.Convert.ToInt32 (dictCha ["damage"]);
						charProp.price = System.Convert.ToInt32 (dictCha ["price"]);
						charProp.speed = (float)System.Convert.ToDouble (dictCha ["speed"], CultureInfo.InvariantCulture);
						charProp.health = (float)System.Convert.ToDouble (dictCha ["health"]);

						shopItem.CharacterInit = charProp;
					}
				}
			}
		} else {
			// Same loading steps as the human branch, reading the orc list instead.
			if (PlayerPrefs.HasKey ("OrcSoldiers")) {
				var characters = Json.Deserialize (PlayerPrefs.GetString ("OrcSoldiers")) as List<object>;
			
				foreach (var item in characters) {
					var dictCha = item as Dictionary<string, object>;

					int id = System.Convert.ToInt32 (dictCha ["id"]);

					var characterShop = FindObjectsOfType (typeof(CharacterShop)) as CharacterShop[];
					if (characterShop != null) {
						CharacterShop shopItem = characterShop.Where (c => c.id == id).FirstOrDefault ();

						var charProp = new CharacterPropertis ();
						charProp.id = id;
						charProp.damage = System.Convert.ToInt32 (dictCha ["damage"]);
						charProp.price = System.Convert.ToInt32 (dictCha ["price"]);
						charProp.speed = (float)System.Convert.ToDouble (dictCha ["speed"], CultureInfo.InvariantCulture);
						charProp.health = (float)System.Convert.ToDouble (dictCha ["health"]);

						shopItem.CharacterInit = charProp;
					}
				}
			} else {
				// First run for orcs: seed and save the defaults, then apply them.
				string defaultSettings = InitialOrcSoldier ();
			
				PlayerPrefs.SetString ("OrcSoldiers", defaultSettings);

				var characters = Json.Deserialize (defaultSettings) as List<object>;
			
				foreach (var item in characters) {
					var dictCha = item as Dictionary<string, object>;

					int id = System.Convert.ToInt32 (dictCha ["id"]);

					var characterShop = FindObjectsOfType (typeof(CharacterShop)) as CharacterShop[];
					if (characterShop != null) {
						CharacterShop shopItem = characterShop.Where (c => c.id == id).FirstOrDefault ();

						var charProp = new CharacterPropertis ();
						charProp.id = id;
						charProp.damage = System.Convert.ToInt32 (dictCha ["damage"]);
						charProp.price = System.Convert.ToInt32 (dictCha ["price"]);
						charProp.speed = (float)System.Convert.ToDouble (dictCha ["speed"], CultureInfo.InvariantCulture);
						charProp.health = (float)System.Convert.ToDouble (dictCha ["health"]);

						shopItem.CharacterInit = charProp;
					}
				}
			}
		}

	}

	/// <summary>
	/// Builds the default human list as three entries with ids 1 to 3. Every value is stored as a
	/// string, so the JSON holds strings and Awake relies on Convert to parse them; for example, id
	/// 2 yields damage 6, price 175, speed 1 and health 150.
	/// </summary>
	public string InitialHumanSoldier ()
	{
		var jsonValues = new List<object> ();

		var soldier = new Dictionary<string, string> ();

		soldier.Add ("damage", "4");
		soldier.Add ("price", "100");
		soldier.Add ("speed", "1.2");
		soldier.Add ("health", "100");
		soldier.Add ("id", "1");

		jsonValues.Add (soldier);

		soldier = new Dictionary<string, string> ();

		soldier.Add ("damage", "6");
		soldier.Add ("price", "175");
		soldier.Add ("speed", "1");
		soldier.Add ("health", "150");
		soldier.Add ("id", "2");

		jsonValues.Add (soldier);

		soldier = new Dictionary<string, string> ();

		soldier.Add ("damage", "10");
		soldier.Add ("price", "250");
		soldier.Add ("speed", "0.8");
		soldier.Add ("health", "200");
		soldier.Add ("id", "3");

		jsonValues.Add (soldier);

		return Json.Serialize (jsonValues);

	}

	/// <summary>
	/// Builds the default orc list in the same shape; it differs from the human list only in the
	/// first entry (damage 2, price 60) and in the second entry's price of 200.
	/// </summary>
	public string InitialOrcSoldier ()
	{
		var jsonValues = new List<object> ();

		var soldier = new Dictionary<string, string> ();

		soldier.Add ("damage", "2");
		soldier.Add ("price", "60");
		soldier.Add ("speed", "1.2");
		soldier.Add ("health", "100");
		soldier.Add ("id", "1");

		jsonValues.Add (soldier);

		soldier = new Dictionary<string, string> ();

		soldier.Add ("damage", "6");
		soldier.Add ("price", "200");
		soldier.Add ("speed", "1");
		soldier.Add ("health", "150");
		soldier.Add ("id", "2");

		jsonValues.Add (soldier);

		soldier = new Dictionary<string, string> ();

		soldier.Add ("damage", "10");
		soldier.Add ("price", "250");
		soldier.Add ("speed", "0.8");
		soldier.Add ("health", "200");
		soldier.Add ("id", "3");

		jsonValues.Add (soldier);

		return Json.Serialize (jsonValues);

	}

}
