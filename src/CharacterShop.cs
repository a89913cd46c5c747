/*
 * Runs the upgrade panel for one soldier. It loads the soldier's four upgrade levels (damage,
 * price, speed, health) from PlayerPrefs, shows them on labels, progress bars and cost buttons,
 * and lets the player buy one more level with coins or gems. Assigning CharacterInit is the entry
 * point: it picks a race-specific key, reads the saved JSON and pushes each level through its
 * property setter, which redraws that stat's row. The per-stat purchase methods check the balance
 * on Shop, take the cost, raise a level through the same setter and call SaveChanges to write the
 * JSON back. RefreshValues repeats the setters' UI work after a language change, and
 * ResetShopButton brings back buttons the setters hid.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using MiniJSON;

/// <summary>
/// MonoBehaviour for the panel. The scene must contain a DfManager, a Shop and a CameraAudio for
/// Start and the purchase methods to work.
/// </summary>
public class CharacterShop : MonoBehaviour {
	
	/// <summary>
	/// Inspector value used only to build the "CharacterMax" PlayerPrefs key in CharacterMax. It is
	/// separate from characterInit.id, which builds the save key.
	/// </summary>
	public int id;
	public dfTabContainer tabContainer;
	/// <summary>
	/// True when PlayerPrefs "Race" is 1. It selects the "HumanSoldier" key prefix over the
	/// "OrcSoldier" prefix when loading and saving.
	/// </summary>
	bool isHuman;
	
	/// <summary>
	/// Holds the coin and gem balances that every purchase method reads and lowers. Start fills it
	/// by a scene search.
	/// </summary>
	public Shop shop;
	public Shop Shop{
		get{ return shop;}
		set{ shop = value;}
	}
	
	/// <summary>
	/// Plays the "Click" effect at the start of each purchase method, so it must be set before any
	/// button is pressed.
	/// </summary>
	public CameraAudio camAudio;
	public CameraAudio CamAudio{
		get{ return camAudio;}
		set{ camAudio = value;}
	}
	
	/// <summary>
	/// Warning panel, and the label on it, that a purchase fills with a localized message when the
	/// balance is too low.
	/// </summary>
	public dfPanel pnlWarning;
	public dfLabel lblWarning;
	/// <summary>
	/// Base stats of the soldier. Each setter adds to or subtracts from these values to build the
	/// number it displays.
	/// </summary>
	CharacterPropertis characterInit;
	/// <summary>
	/// Holds upgrade levels rather than stats: damage and price are whole levels 0 to 5, and speed
	/// and health are whole numbers kept in floats. The four properties below read and write this
	/// object.
	/// </summary>
	CharacterPropertis characterUpdate;
	
	/// <summary>
	/// Assigning a soldier loads its saved levels, or level 0 for every stat if nothing is saved,
	/// and redraws all four rows. The setter reads the race itself, so it does not depend on Start
	/// having run first.
	/// </summary>
	public CharacterPropertis CharacterInit{
		get{ return characterInit;}
		set{ 
			characterInit = value; 
			// A fresh object is made on every assignment, so levels from the previously shown
			// soldier never carry over.
			characterUpdate = new CharacterPropertis();
			// The race is read again here and not taken from Start. This way the save key matches
			// the current PlayerPrefs value even if the assignment happens before Start.
			isHuman = PlayerPrefs.GetInt("Race") == 1 ? true : false;
			
			if(isHuman){
				if(PlayerPrefs.HasKey("HumanSoldier"+characterInit.id.ToString())){
					Dictionary<string,object> data = Json.Deserialize(PlayerPrefs.GetString("HumanSoldier"+characterInit.id.ToString())) as Dictionary<string,object>;
					// Only the id is copied straight into characterUpdate. The four levels go
					// through their properties so that each one also updates its labels, bars and
					// buttons.
					characterUpdate.id = Convert.ToInt32(data["id"]);
					Damage = Convert.ToInt32(data["damage"]);
					Price = Convert.ToInt32(data["price"]);
					Speed = (float)Convert.ToDouble(data["speed"]);
					Health = (float)Convert.ToDouble(data["health"]);
				}else{
					// With no save, all stats start at level 0. The setters then show the base
					// values from characterInit and the level-0 costs.
					Damage = 0;
					Price = 0;
					Speed = 0.0f;
					Health = 0.0f;
				}
			}else{
				// Orc branch. It mirrors the human branch and differs only in the "OrcSoldier" key
				// prefix.
				if(PlayerPrefs.HasKey("OrcSoldier"+characterInit.id.ToString())){
					Dictionary<string,object> data = Json.Deserialize(PlayerPrefs.GetString("OrcSoldier"+characterInit.id.ToString())) as Dictionary<string,object>;
					characterUpdate.id = Convert.ToInt32(data["id"]);
					Damage = Convert.ToInt32(data["damage"]);
					Price = Convert.ToInt32(data["price"]);
					Speed = (float)Convert.ToDouble(data["speed"]);
					Health = (float)Convert.ToDouble(data["health"]);
				}else{
					Damage = 0;
					Price = 0;
					Speed = 0.0f;
					Health = 0.0f;
				}
			}
		
			
		}
	}
	
	/// <summary>
	/// The value labels show the effective stat: the base from characterInit plus or minus the
	/// level bonus.
	/// </summary>
	public dfLabel lblDamage;
	public dfLabel lblPrice;
	public dfLabel lblSpeed;
	public dfLabel lblHealth;
	
	/// <summary>
	/// The progress bars show the raw level, 0 to 5. ShowTab* methods also tint them grey to mark
	/// the selected tab.
	/// </summary>
	public dfProgressBar proDamageLevel;
	public dfProgressBar proPriceLevel;
	public dfProgressBar proSpeedLevel;
	public dfProgressBar proHealthLevel;
	
	/// <summary>
	/// Each stat has a coin button, a gem button and a description label. The setters rewrite the
	/// button text to the next cost and hide a button once it no longer applies.
	/// </summary>
	public dfButton coisDamageUpdate;
	public dfButton gemsDamageUpdate;
	public dfLabel lblDamageUpdate;
	
	public dfButton coisPriceUpdate;
	public dfButton gemsPriceUpdate;
	public dfLabel lblPriceUpdate;
	
	public dfButton coisSpeedUpdate;
	public dfButton gemsSpeedUpdate;
	public dfLabel lblSpeedUpdate;
	
	public dfButton coisHealthUpdate;
	public dfButton gemsHealthUpdate;
	public dfLabel lblHealthUpdate;
	
	/// <summary>
	/// Must run before any purchase, because the purchase methods call Shop and CamAudio.
	/// </summary>
	public void Start () {
		
		DfManager dfManager = GameObject.FindObjectOfType<DfManager>();
		
		// Subscribes RefreshValues so that all four rows are rebuilt with newly translated text
		// when the language changes.
		dfManager.onlanguage += new DfManager.OnLanguageChanged(RefreshValues);
		
		// Non-generic FindObjectOfType followed by a cast with as, so a missing Shop leaves this
		// null rather than throwing.
		Shop = GameObject.FindObjectOfType(typeof(Shop)) as Shop;
		CamAudio= GameObject.FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
		
		isHuman = PlayerPrefs.GetInt("Race") == 1 ? true : false;
		
	}
	
	/// <summary>
	/// The level is stored as given, then the damage row is redrawn. Displayed damage is base +
	/// level; for example, a base of 10 at level 3 shows 13. A level outside 0..5 matches no case,
	/// so the label shows 0 while the bar still takes the value.
	/// </summary>
	public int Damage{
		get{ return characterUpdate.damage;}
		set{
			characterUpdate.damage = value;
			
			int valueLabel = 0;
			
			// The coin and gem button texts here must match the priceToPay tables in
			// PlusDamageCoins and PlusDamageGems, since those tables decide what is actually
			// charged.
			switch(value){
			case 0:
				valueLabel = characterInit.damage;
				
				if(coisDamageUpdate != null)
					coisDamageUpdate.Text = "300";
				
				if(gemsDamageUpdate != null)
					gemsDamageUpdate.Text = "2";
				
				if(lblDamageUpdate != null)
					lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageDescriptionFootman")+"  \n + 1";
				
				break;
			case 1:
				valueLabel = characterInit.damage+1;
				
				if(coisDamageUpdate != null)
					coisDamageUpdate.Text = "700";
				
				if(gemsDamageUpdate != null)
					gemsDamageUpdate.Text = "5";
				
				if(lblDamageUpdate != null)
					lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageDescriptionFootman")+"  \n + 1";
				
				break;
			// From level 2 on, the coin button is disabled and hidden, and only gems can raise
			// damage further. Nothing in the setters turns it back on; that is left to
			// ResetShopButton.
			case 2:
				valueLabel = characterInit.damage+2;
				
				if(coisDamageUpdate != null){
					coisDamageUpdate.IsEnabled = false;
					coisDamageUpdate.IsVisible = false;
				}
				
				if(gemsDamageUpdate != null)
					gemsDamageUpdate.Text = "10";
				
				if(lblDamageUpdate != null)
					lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageDescriptionFootman")+"  \n + 1";
				
				break;
			case 3:
				valueLabel = characterInit.damage+3;
				
				if(coisDamageUpdate != null){
					coisDamageUpdate.IsEnabled = false;
					coisDamageUpdate.IsVisible = false;
				}
				
				if(gemsDamageUpdate != null)
					gemsDamageUpdate.Text = "15";
				
				if(lblDamageUpdate != null)
					lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageDescriptionFootman")+"  \n + 1";
				
				break;
			case 4:
				valueLabel = characterInit.damage+4;
				
				if(coisDamageUpdate != null){
					coisDamageUpdate.IsEnabled = false;
					coisDamageUpdate.IsVisible = false;
				}
				
				if(gemsDamageUpdate != null)
					gemsDamageUpdate.Text = "20";
				
				if(lblDamageUpdate != null)
					lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageDescriptionFootman")+"  \n + 1";
				
				break;
			// Level 5 is the top level: both buttons are hidden and the description switches to
			// the MAX text.
			case 5:
				valueLabel = characterInit.damage+5;
				
				if(coisDamageUpdate != null){
					coisDamageUpdate.IsEnabled = false;
					coisDamageUpdate.IsVisible = false;
				}
				
				if(gemsDamageUpdate != null){
					gemsDamageUpdate.IsEnabled = false;
					gemsDamageUpdate.IsVisible = false;
				}
				
				if(lblDamageUpdate != null)
					lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageFootmanMAX");
				
				break;
			}
			// Checks the Unity object's implicit bool, which is false for a null reference or a
			// destroyed component.
			if(proDamageLevel)
				proDamageLevel.Value = characterUpdate.damage;			
			
			if(lblDamage)
				lblDamage.Text = LanguageManager.Instance.GetTextValue("lblDamageFootman")+ " " + valueLabel.ToString();
		}
	}
	
	/// <summary>
	/// Price levels lower the displayed price by 6 per level; for example, a base of 50 at level 2
	/// shows 50 - 12 = 38. Button texts must match the tables in MinusPriceCoins and
	/// MinusPriceGems.
	/// </summary>
	public int Price{
		get{ return characterUpdate.price;}
		set{
			characterUpdate.price = value;
			
			int  valueLabel = 0;
			
			// Switches on the stored field, not on value. These are the same here because the
			// field was just assigned.
			switch(characterUpdate.price){
			case 0:
				valueLabel = characterInit.price;
				
				if(coisPriceUpdate != null)
					coisPriceUpdate.Text = "50";
				
				if(gemsPriceUpdate != null)
					gemsPriceUpdate.Text = "1";
			
				if(lblPriceUpdate != null)
					lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionFootman");
				
				break;
			case 1:
				// The level-1 coin cost shown here, 150, matches case 1 in MinusPriceCoins.
				valueLabel = characterInit.price-6;
				
				if(coisPriceUpdate != null)
					coisPriceUpdate.Text = "150";
				
				if(gemsPriceUpdate != null)
					gemsPriceUpdate.Text = "2";
				
				if(lblPriceUpdate != null)
					lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionFootman");
				
				break;
			case 2:
				valueLabel = characterInit.price-12;
				
				if(coisPriceUpdate != null){
					coisPriceUpdate.IsEnabled = false;
					coisPriceUpdate.IsVisible = false;
				}
				
				if(gemsPriceUpdate != null)
					gemsPriceUpdate.Text = "5";
				
				if(lblPriceUpdate != null)
					lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionFootman");
				
				break;
			case 3:
				valueLabel = characterInit.price-18;
				
				if(coisPriceUpdate != null){
					coisPriceUpdate.IsEnabled = false;
					coisPriceUpdate.IsVisible = false;
				}
				
				if(gemsPriceUpdate != null)
					gemsPriceUpdate.Text = "10";
				
				if(lblPriceUpdate != null)
					lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionFootman");
				
				break;
			case 4:
				valueLabel = characterInit.price-24;
				
				if(coisPriceUpdate != null){
					coisPriceUpdate.IsEnabled = false;
					coisPriceUpdate.IsVisible = false;
				}
				
				if(gemsPriceUpdate != null)
					gemsPriceUpdate.Text = "15";
				
				if(lblPriceUpdate != null)
					lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionFootman");
				
				break;
			case 5:
				// At level 5 the price shows base - 30, and neither button can be pressed again.
				valueLabel = characterInit.price-30;
				
				if(coisPriceUpdate != null){
					coisPriceUpdate.IsEnabled = false;
					coisPriceUpdate.IsVisible = false;
				}
				
				if(gemsPriceUpdate != null){
					gemsPriceUpdate.IsEnabled = false;
					gemsPriceUpdate.IsVisible = false;
				}
				
				if(lblPriceUpdate != null)
					lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceFootmanMAX");
				
				break;
			}
			if(proPriceLevel != null)
				proPriceLevel.Value = characterUpdate.price;			
			
			if(lblPrice != null)
				lblPrice.Text = LanguageManager.Instance.GetTextValue("lblPriceFootman")+" " + valueLabel.ToString();
		}
	}
	
	/// <summary>
	/// Speed levels add 0.2 each to the base speed; for example, a base of 3.0 at level 4 shows
	/// 3.8. The level is a float, so (int) truncation picks the case.
	/// </summary>
	public float Speed{
		get{ return characterUpdate.speed;}
		set{
			
			characterUpdate.speed = value;
			
			float valueLabel = 0.0f;
			
			// Casting to int drops any fraction. A loaded value such as 2.7 would use case 2,
			// while the purchase methods' Convert.ToInt32 would round it to 3.
			switch((int)value){
			case 0:
				valueLabel = characterInit.speed;
				
				if(coisSpeedUpdate != null)
					coisSpeedUpdate.Text = "200";
				
				if(gemsSpeedUpdate != null)
					gemsSpeedUpdate.Text = "1";
				
				if(lblSpeedUpdate != null)
					lblSpeedUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusDescriptionFootman")+"  \n + 0.2";
				
				break;
			case 1:
				// Float sums such as base + 0.2f may print with extra digits from binary rounding
				// when ToString formats them.
				valueLabel = characterInit.speed+0.2f;
				
				if(coisSpeedUpdate != null)
					coisSpeedUpdate.Text = "500";
				
				if(gemsSpeedUpdate != null)
					gemsSpeedUpdate.Text = "2";
				
				if(lblSpeedUpdate != null)
					lblSpeedUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusDescriptionFootman")+"  \n + 0.2";
				
				break;
			case 2:
				valueLabel = characterInit.speed+0.4f;
				
				if(coisSpeedUpdate != null){
					coisSpeedUpdate.IsEnabled = false;
					coisSpeedUpdate.IsVisible = false;
				}
				
				if(gemsSpeedUpdate != null)
					gemsSpeedUpdate.Text = "5";
				
				if(lblSpeedUpdate != null)
					lblSpeedUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusDescriptionFootman")+"  \n + 0.2";
				
				break;
			case 3:
				valueLabel = characterInit.speed+0.6f;
				
				if(coisSpeedUpdate != null){
					coisSpeedUpdate.IsEnabled = false;
					coisSpeedUpdate.IsVisible = false;
				}
				
				if(gemsSpeedUpdate != null)
					gemsSpeedUpdate.Text = "10";
				
				if(lblSpeedUpdate != null)
					lblSpeedUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusDescriptionFootman")+"  \n + 0.2";
				
				break;
			case 4:
				valueLabel = characterInit.speed+0.8f;
				
				if(coisSpeedUpdate != null){
					coisSpeedUpdate.IsEnabled = false;
					coisSpeedUpdate.IsVisible = false;
				}
				
				if(gemsSpeedUpdate != null)
					gemsSpeedUpdate.Text = "15";
				
				if(lblSpeedUpdate != null)
					lblSpeedUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusDescriptionFootman")+"  \n + 0.2";
				
				break;
			case 5:
				// Top speed level: base + 1.0, both buttons hidden, MAX text shown.
				valueLabel = characterInit.speed+1.0f;
				
				if(coisSpeedUpdate != null){
					coisSpeedUpdate.IsEnabled = false;
					coisSpeedUpdate.IsVisible = false;
				}
				
				if(gemsSpeedUpdate != null){
					gemsSpeedUpdate.IsEnabled = false;
					gemsSpeedUpdate.IsVisible = false;
				}
				
				if(lblSpeedUpdate != null)
					lblSpeedUpdate.Text = LanguageManager.Instance.GetTextValue("lblSpeedFootmanMAX");
				
				break;
			}
			if(proSpeedLevel != null)
				proSpeedLevel.Value = characterUpdate.speed;	
			
			if(lblSpeed != null)
				lblSpeed.Text = LanguageManager.Instance.GetTextValue("lblSpeedFootman")+" " + valueLabel.ToString();
		}
	}
	
	/// <summary>
	/// Health levels add 5 each to the base health; for example, a base of 100 at level 3 shows
	/// 115. Gem costs rise 1, 2, 4, 8, 16, matching MinusTimeGems.
	/// </summary>
	public float Health{
		get{ return characterUpdate.health;}
		set{
			characterUpdate.health = value;
			
			float valueLabel = 0;
			
			switch((int)value){
			case 0:
				valueLabel = characterInit.health;
				
				if(coisHealthUpdate != null)
					coisHealthUpdate.Text = "50";
				
				if(gemsHealthUpdate != null)
					gemsHealthUpdate.Text = "1";
				
				if(lblHealthUpdate != null)
					lblHealthUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayDescriptionFootman")+"  \n + 5";
				
				break;
			case 1:
				// This description and some later ones use three spaces before the line break
				// instead of two, so the spacing differs slightly by level.
				valueLabel = characterInit.health+5.0f;
				
				if(coisHealthUpdate != null)
					coisHealthUpdate.Text = "100";
				
				if(gemsHealthUpdate != null)
					gemsHealthUpdate.Text = "2";
				
				if(lblHealthUpdate != null)
					lblHealthUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayDescriptionFootman")+"   \n + 5";
				
				break;
			case 2:
				valueLabel = characterInit.health+10.0f;
				
				if(coisHealthUpdate != null){
					coisHealthUpdate.IsEnabled = false;
					coisHealthUpdate.IsVisible = false;
				}
				
				if(gemsHealthUpdate != null)
					gemsHealthUpdate.Text = "4";
				
				if(lblHealthUpdate != null)
					lblHealthUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayDescriptionFootman")+"  \n + 5";
				
				break;
			case 3:
				valueLabel = characterInit.health+15.0f;
				
				if(coisHealthUpdate != null){
					coisHealthUpdate.IsEnabled = false;
					coisHealthUpdate.IsVisible = false;
				}
				
				if(gemsHealthUpdate != null)
					gemsHealthUpdate.Text = "8";
				
				if(lblHealthUpdate != null)
					lblHealthUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayDescriptionFootman")+"   \n + 5";
				
				break;
			case 4:
				valueLabel = characterInit.health+20.0f;
				
				if(coisHealthUpdate != null){
					coisHealthUpdate.IsEnabled = false;
					coisHealthUpdate.IsVisible = false;
				}
				
				if(gemsHealthUpdate != null)
					gemsHealthUpdate.Text = "16";
				
				if(lblHealthUpdate != null)
					lblHealthUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayDescriptionFootman")+"   \n + 5";
				
				break;
			case 5:
				// At level 5, both health buttons are hidden and the MAX description is shown.
				valueLabel = characterInit.health+25.0f;
				
				if(coisHealthUpdate != null){
					coisHealthUpdate.IsEnabled = false;
					coisHealthUpdate.IsVisible = false;
				}
				
				if(gemsHealthUpdate != null){
					gemsHealthUpdate.IsEnabled = false;
					gemsHealthUpdate.IsVisible = false;
				}
				
				if(lblHealthUpdate != null)
					lblHealthUpdate.Text = LanguageManager.Instance.GetTextValue("lblStrengthFootmanMAX");
				
				break;
			}
			if(proHealthLevel != null)
				proHealthLevel.Value = characterUpdate.health;			
			
			if(lblHealth != null)
				lblHealth.Text = LanguageManager.Instance.GetTextValue("lblStrengthFootman")+" " + valueLabel.ToString();
		}
	}
	
	/// <summary>
	/// Stores the current levels as one JSON object of strings under the race-specific key.
	/// CharacterInit reads the same key back, and the id written is the base soldier's id.
	/// </summary>
	void SaveChanges(){
		
		Dictionary<string,string> data = new Dictionary<string,string>();
		data.Add("damage",Damage.ToString());
		data.Add("price",Price.ToString());
		data.Add("speed",Speed.ToString());
		data.Add("health",Health.ToString());
		data.Add("id",characterInit.id.ToString());
		
		// The key prefix must match the one chosen in the CharacterInit setter, or the saved
		// levels would not be found on the next load.
		if(isHuman){
			PlayerPrefs.SetString("HumanSoldier"+characterInit.id.ToString(),Json.Serialize(data));	
		}else{
			PlayerPrefs.SetString("OrcSoldier"+characterInit.id.ToString(),Json.Serialize(data));
		}
	}
	
	/// <summary>
	/// Shows the warning panel and plays the dfTweenFloat on the same GameObject. The call throws
	/// if that component is missing.
	/// </summary>
	void ShowWarning(){
		pnlWarning.IsVisible = true;
		// GetComponent is looked up on each call, not cached, so the tween component can be added
		// or replaced at runtime.
		dfTweenFloat anim = pnlWarning.GetComponent<dfTweenFloat>();
		anim.Play();
	}


	/// <summary>
	/// Buys one price level with coins. The cost comes from the current level, and the order is:
	/// charge Shop, raise the level through the setter (which redraws the row), then save.
	/// </summary>
	public void MinusPriceCoins(){
		CamAudio.PlayEffect("Click");
		
		int priceToPay = 0;
		
		// Only levels 0 and 1 have coin costs. These match the texts the Price setter puts on the
		// coin button, which it hides from level 2 on.
		switch(Price){
		case 0:	priceToPay = 50; break;
		case 1:	priceToPay = 150; break;
		}
		
		// The balance must be at least the cost. If it is short, nothing changes and a localized
		// warning is shown instead.
		if(Shop.Coins >= priceToPay){
			
			Shop.Coins -= priceToPay;
			
			// The increment goes through the Price setter, so the label, bar and next button cost
			// update before SaveChanges runs.
			Price ++;
			SaveChanges();
		}else{
			lblWarning.Text = LanguageManager.Instance.GetTextValue("lblCoinsWarningPrice");
			ShowWarning();
		}
	}
	
	/// <summary>
	/// Gem purchase for price. Gem costs for levels 0 through 4 are 1, 2, 5, 10 and 15, matching
	/// the gem button texts set by the Price setter.
	/// </summary>
	public void MinusPriceGems(){
		CamAudio.PlayEffect("Click");
		
		int priceToPay = 0;
		
		switch(Price){
		case 0:	priceToPay = 1; break;
		case 1:	priceToPay = 2; break;
		case 2:	priceToPay = 5; break;
		case 3:	priceToPay = 10; break;
		case 4:	priceToPay = 15; break;
			
		}
		
		// The gem balance is read and written through Shop.Gems in the same way coins are handled
		// in the coin methods.
		if(Shop.Gems >= priceToPay){
			
			Shop.Gems -= priceToPay;
			
			Price ++;
			SaveChanges();
		}else{
			lblWarning.Text = LanguageManager.Instance.GetTextValue("lblGemsWarningPrice");
			ShowWarning();
		}
	}
	
	/// <summary>
	/// Buys one damage level for 300 coins at level 0 or 700 at level 1. The flow is the same as
	/// the other purchases: check, charge, raise the level through the setter, save.
	/// </summary>
	public void PlusDamageCoins(){
		CamAudio.PlayEffect("Click");
		
		int priceToPay = 0;
		
		// Switches on the Damage level held in characterUpdate, not on the displayed damage value.
		switch(Damage){
		case 0: priceToPay = 300;	break;
		case 1: priceToPay = 700; break;
		}
		
		if(Shop.Coins >= priceToPay){
			
			Shop.Coins -= priceToPay;
			
			Damage ++;
			SaveChanges();
		}else{
			lblWarning.Text = LanguageManager.Instance.GetTextValue("lblCoinsWarningDamage");
			ShowWarning();
		}
	}
	
	/// <summary>
	/// Buys one damage level with gems, costing 2, 5, 10, 15 and 20 for levels 0 through 4. The
	/// setter hides the gem button once level 5 is reached.
	/// </summary>
	public void PlusDamageGems(){
		CamAudio.PlayEffect("Click");
		
		int priceToPay = 0;
		
		switch(Damage){
		case 0: priceToPay = 2;	break;
		case 1: priceToPay = 5; break;
		case 2: priceToPay = 10; break;
		case 3: priceToPay = 15; break;
		case 4: priceToPay = 20; break;
		}
		
		if(Shop.Gems >= priceToPay){
			
			Shop.Gems -= priceToPay;
			
			Damage ++;
			SaveChanges();
		}else{
			lblWarning.Text = LanguageManager.Instance.GetTextValue("lblGemsWarningDamage");
			ShowWarning();
		}
	}
	
	/// <summary>
	/// Buys one speed level with coins, costing 200 at level 0 and 500 at level 1.
	/// </summary>
	public void PlusSpeedCoins(){
		CamAudio.PlayEffect("Click");
		
		int priceToPay = 0;
		
		// Convert.ToInt32 rounds to the nearest whole number, with halves going to the even
		// number. For the whole-number levels the setters store, this gives the same case as the
		// setter's (int) cast.
		switch(Convert.ToInt32(Speed)){
		case 0: priceToPay = 200; break;
		case 1: priceToPay = 500; break;
		}
		
		if(Shop.Coins >= priceToPay){
			
			Shop.Coins -= priceToPay;
			
			// Adds exactly 1.0 to the float level. The display adds 0.2 per level, so this step
			// counts levels and is not added to the real speed.
			Speed ++;	
			SaveChanges();
		}else{
			lblWarning.Text = LanguageManager.Instance.GetTextValue("lblCoinsWarningSpeed");
			ShowWarning();
		}
	}
	
	/// <summary>
	/// Buys one speed level with gems, costing 1, 2, 5, 10 and 15 for levels 0 through 4.
	/// </summary>
	public void PlusSpeedGems(){
		CamAudio.PlayEffect("Click");
		
		int priceToPay = 0;
		
		switch(Convert.ToInt32(Speed)){
		case 0: priceToPay = 1; break;
		case 1: priceToPay = 2; break;
		case 2: priceToPay = 5; break;
		case 3: priceToPay = 10; break;
		case 4: priceToPay = 15; break;
		}
		
		if(Shop.Gems >= priceToPay){
			
			Shop.Gems -= priceToPay;
			
			Speed ++;	
			SaveChanges();
		}else{
			lblWarning.Text = LanguageManager.Instance.GetTextValue("lblGemsWarningSpeed");
			ShowWarning();
		}
	}
	
	/// <summary>
	/// Raises the Health level with coins, costing 50 at level 0 and 100 at level 1, despite the
	/// method's name.
	/// </summary>
	public void MinusTimeCoins(){
		CamAudio.PlayEffect("Click");
		
		int priceToPay = 0;
		
		// Rounds the float level to pick the cost. This agrees with the Health setter's switch for
		// whole-number levels.
		switch(Convert.ToInt32(Health)){
		case 0: priceToPay = 50; break;
		case 1: priceToPay = 100; break;
		}
		
		if(Shop.Coins >= priceToPay){
			
			Shop.Coins -= priceToPay;
			
			Health ++;
			SaveChanges();
		}else{
			lblWarning.Text = LanguageManager.Instance.GetTextValue("lblCoinsWarningStrength");
			ShowWarning();
		}
	}
	
	/// <summary>
	/// Raises the Health level with gems, with costs doubling 1, 2, 4, 8, 16 for levels 0 through
	/// 4.
	/// </summary>
	public void MinusTimeGems(){
		CamAudio.PlayEffect("Click");
		
		int priceToPay = 0;
		
		switch(Convert.ToInt32(Health)){
		case 0: priceToPay = 1; break;
		case 1: priceToPay = 2; break;
		case 2: priceToPay = 4; break;
		case 3: priceToPay = 8; break;
		case 4: priceToPay = 16; break;
		}
		
		if(Shop.Gems >= priceToPay){
			
			Shop.Gems -= priceToPay;
			
			Health++;
			SaveChanges();
		}else{
			lblWarning.Text = LanguageManager.Instance.GetTextValue("lblGemsWarningStrength");
			ShowWarning();
		}
	}
	
	/// <summary>
	/// For a flat 20 gems, jumps all four stats straight to level 5. This works from any starting
	/// level; for example, a soldier at level 1 damage and level 0 elsewhere still pays 20.
	/// </summary>
	public void CharacterMax(){
		CamAudio.PlayEffect("Click");
		
		// This is checked against the gem balance only. Coins are never used for this offer.
		if(Shop.Gems >= 20){
			
			Shop.Gems -= 20;
			
			// Each assignment runs its setter, so every row switches to the MAX text with both
			// buttons hidden before the save.
			Damage = 5;
			Price = 5;
			Speed = 5;
			Health = 5;
			SaveChanges();
			
			// Writes a marker keyed by the inspector field id, not by characterInit.id. Only the
			// key's existence and the text "Max" are written here.
			PlayerPrefs.SetString("CharacterMax"+id.ToString(),"Max");
			
		}else{
			lblWarning.Text = LanguageManager.Instance.GetTextValue("lblLastMinuteOfferGemsWarning");
			ShowWarning();
		}
	}
	
	/// <summary>
	/// Selects tab 0 and tints the damage bar grey while resetting the other three bars to white.
	/// Each ShowTab* method keeps exactly one bar grey.
	/// </summary>
	public void ShowTabDamage () {
		// The colour is changed only when it differs, so a bar that is already grey stays grey if
		// the same tab is selected again.
		if(proDamageLevel.Color == Color.white)
			proDamageLevel.Color = Color.grey;
		
		if(proSpeedLevel.Color != Color.white)
			proSpeedLevel.Color = Color.white;
		
		if(proHealthLevel.Color != Color.white)
			proHealthLevel.Color = Color.white;
		
		if(proPriceLevel.Color != Color.white)
			proPriceLevel.Color = Color.white;
		
		tabContainer.SelectedIndex = 0;
	}
	
	/// <summary>
	/// Selects tab 1, whose matching bar is the speed bar, despite the method's name.
	/// </summary>
	public void ShowTabRadius () {
		if(proDamageLevel.Color != Color.white)
			proDamageLevel.Color = Color.white;
		
		if(proSpeedLevel.Color == Color.white)
			proSpeedLevel.Color = Color.grey;
		
		if(proHealthLevel.Color != Color.white)
			proHealthLevel.Color = Color.white;
		
		if(proPriceLevel.Color != Color.white)
			proPriceLevel.Color = Color.white;
		
		tabContainer.SelectedIndex = 1;
	}
	
	/// <summary>
	/// Selects tab 2, whose matching bar is the health bar.
	/// </summary>
	public void ShowTabShotDelay () {
		if(proDamageLevel.Color != Color.white)
			proDamageLevel.Color = Color.white;
		
		if(proSpeedLevel.Color != Color.white)
			proSpeedLevel.Color = Color.white;
		
		if(proHealthLevel.Color == Color.white)
			proHealthLevel.Color = Color.grey;
		
		if(proPriceLevel.Color != Color.white)
			proPriceLevel.Color = Color.white;
		
		tabContainer.SelectedIndex = 2;
	}
	
	/// <summary>
	/// Selects tab 3, whose matching bar is the price bar.
	/// </summary>
	public void ShowTabPrice () {
		if(proDamageLevel.Color != Color.white)
			proDamageLevel.Color = Color.white;
		
		if(proSpeedLevel.Color != Color.white)
			proSpeedLevel.Color = Color.white;
		
		if(proHealthLevel.Color != Color.white)
			proHealthLevel.Color = Color.white;
		
		if(proPriceLevel.Color == Color.white)
			proPriceLevel.Color = Color.grey;
		
		tabContainer.SelectedIndex = 3;
	}
	
	/// <summary>
	/// Redraws all four rows from the current levels without changing them. It has the same case
	/// logic as the four setters, so it picks up text from LanguageManager after a language switch.
	/// Any change to a setter's costs or bonuses must be copied here too.
	/// </summary>
	public void RefreshValues(){
		
		Debug.Log("Values Refreshed");
		
		int valueLabelDamage = 0;
		int valueLabelPrice = 0;
		float valueLabelSpeed = 0.0f;
		float valueLabelTime = 0.0f;
		
		
		// Damage row: the same table as the Damage setter, with base + level shown.
		switch(Damage){
		case 0:
			valueLabelDamage = characterInit.damage;
			
			if(coisDamageUpdate != null)
				coisDamageUpdate.Text = "300";
			
			if(gemsDamageUpdate != null)
				gemsDamageUpdate.Text = "2";
			
			if(lblDamageUpdate != null)
				lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageDescriptionFootman")+"  \n + 1";
			
			break;
		case 1:
			valueLabelDamage = characterInit.damage+1;
			
			if(coisDamageUpdate != null)
				coisDamageUpdate.Text = "700";
			
			if(gemsDamageUpdate != null)
				gemsDamageUpdate.Text = "5";
			
			if(lblDamageUpdate != null)
				lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageDescriptionFootman")+"  \n + 1";
			
			break;
		case 2:
			valueLabelDamage = characterInit.damage+2;
			
			if(coisDamageUpdate != null){
				coisDamageUpdate.IsEnabled = false;
				coisDamageUpdate.IsVisible = false;
			}
			
			if(gemsDamageUpdate != null)
				gemsDamageUpdate.Text = "10";
			
			if(lblDamageUpdate != null)
				lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageDescriptionFootman")+"  \n + 1";
			
			break;
		case 3:
			valueLabelDamage = characterInit.damage+3;
			
			if(coisDamageUpdate != null){
				coisDamageUpdate.IsEnabled = false;
				coisDamageUpdate.IsVisible = false;
			}
			
			if(gemsDamageUpdate != null)
				gemsDamageUpdate.Text = "15";
			
			if(lblDamageUpdate != null)
				lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageDescriptionFootman")+"  \n + 1";
			
			break;
		case 4:
			valueLabelDamage = characterInit.damage+4;
			
			if(coisDamageUpdate != null){
				coisDamageUpdate.IsEnabled = false;
				coisDamageUpdate.IsVisible = false;
			}
			
			if(gemsDamageUpdate != null)
				gemsDamageUpdate.Text = "20";
			
			if(lblDamageUpdate != null)
				lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageDescriptionFootman")+"  \n + 1";
			
			break;
		case 5:
			valueLabelDamage = characterInit.damage+5;
			
			if(coisDamageUpdate != null){
				coisDamageUpdate.IsEnabled = false;
				coisDamageUpdate.IsVisible = false;
			}
			
			if(gemsDamageUpdate != null){
				gemsDamageUpdate.IsEnabled = false;
				gemsDamageUpdate.IsVisible = false;
			}
			
			if(lblDamageUpdate != null)
				lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageFootmanMAX");
			
			break;
		}
		if(proDamageLevel)
			proDamageLevel.Value = characterUpdate.damage;			
		
		if(lblDamage)
			lblDamage.Text = LanguageManager.Instance.GetTextValue("lblDamageFootman")+ " " + valueLabelDamage.ToString();
		
		// Price row: base minus 6 per level, using the same button texts as the Price setter.
		switch(characterUpdate.price){
		case 0:
			valueLabelPrice = characterInit.price;
			
			if(coisPriceUpdate != null)
				coisPriceUpdate.Text = "50";
			
			if(gemsPriceUpdate != null)
				gemsPriceUpdate.Text = "1";
			
			if(lblPriceUpdate != null)
				lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionFootman");
			
			break;
		case 1:
			valueLabelPrice = characterInit.price-6;
			
			if(coisPriceUpdate != null)
				coisPriceUpdate.Text = "150";
			
			if(gemsPriceUpdate != null)
				gemsPriceUpdate.Text = "2";
			
			if(lblPriceUpdate != null)
				lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionFootman");
			
			break;
		case 2:
			valueLabelPrice = characterInit.price-12;
			
			if(coisPriceUpdate != null){
				coisPriceUpdate.IsEnabled = false;
				coisPriceUpdate.IsVisible = false;
			}
			
			if(gemsPriceUpdate != null)
				gemsPriceUpdate.Text = "5";
			
			if(lblPriceUpdate != null)
				lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionFootman");
			
			break;
		case 3:
			valueLabelPrice = characterInit.price-18;
			
			if(coisPriceUpdate != null){
				coisPriceUpdate.IsEnabled = false;
				coisPriceUpdate.IsVisible = false;
			}
			
			if(gemsPriceUpdate != null)
				gemsPriceUpdate.Text = "10";
			
			if(lblPriceUpdate != null)
				lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionFootman");
			
			break;
		case 4:
			valueLabelPrice = characterInit.price-24;
			
			if(coisPriceUpdate != null){
				coisPriceUpdate.IsEnabled = false;
				coisPriceUpdate.IsVisible = false;
			}
			
			if(gemsPriceUpdate != null)
				gemsPriceUpdate.Text = "15";
			
			if(lblPriceUpdate != null)
				lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionFootman");
			
			break;
		case 5:
			valueLabelPrice = characterInit.price-30;
			
			if(coisPriceUpdate != null){
				coisPriceUpdate.IsEnabled = false;
				coisPriceUpdate.IsVisible = false;
			}
			
			if(gemsPriceUpdate != null){
				gemsPriceUpdate.IsEnabled = false;
				gemsPriceUpdate.IsVisible = false;
			}
			
			if(lblPriceUpdate != null)
				lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceFootmanMAX");
			
			break;
		}
		if(proPriceLevel != null)
			proPriceLevel.Value = characterUpdate.price;			
		
		if(lblPrice != null)
			lblPrice.Text = LanguageManager.Instance.GetTextValue("lblPriceFootman")+" " + valueLabelPrice.ToString();
		
		// Speed row: base plus 0.2 per level, with the float level truncated by (int) as in the
		// setter.
		switch((int)Speed){
		case 0:
			valueLabelSpeed = characterInit.speed;
			
			if(coisSpeedUpdate != null)
				coisSpeedUpdate.Text = "200";
			
			if(gemsSpeedUpdate != null)
				gemsSpeedUpdate.Text = "1";
			
			if(lblSpeedUpdate != null)
				lblSpeedUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusDescriptionFootman")+"  \n + 0.2";
			
			break;
		case 1:
			valueLabelSpeed = characterInit.speed+0.2f;
			
			if(coisSpeedUpdate != null)
				coisSpeedUpdate.Text = "500";
			
			if(gemsSpeedUpdate != null)
				gemsSpeedUpdate.Text = "2";
			
			if(lblSpeedUpdate != null)
				lblSpeedUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusDescriptionFootman")+"  \n + 0.2";
			
			break;
		case 2:
			valueLabelSpeed = characterInit.speed+0.4f;
			
			if(coisSpeedUpdate != null){
				coisSpeedUpdate.IsEnabled = false;
				coisSpeedUpdate.IsVisible = false;
			}
			
			if(gemsSpeedUpdate != null)
				gemsSpeedUpdate.Text = "5";
			
			if(lblSpeedUpdate != null)
				lblSpeedUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusDescriptionFootman")+"  \n + 0.2";
			
			break;
		case 3:
			valueLabelSpeed = characterInit.speed+0.6f;
			
			if(coisSpeedUpdate != null){
				coisSpeedUpdate.IsEnabled = false;
				coisSpeedUpdate.IsVisible = false;
			}
			
			if(gemsSpeedUpdate != null)
				gemsSpeedUpdate.Text = "10";
			
			if(lblSpeedUpdate != null)
				lblSpeedUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusDescriptionFootman")+"  \n + 0.2";
			
			break;
		case 4:
			valueLabelSpeed = characterInit.speed+0.8f;
			
			if(coisSpeedUpdate != null){
				coisSpeedUpdate.IsEnabled = false;
				coisSpeedUpdate.IsVisible = false;
			}
			
			if(gemsSpeedUpdate != null)
				gemsSpeedUpdate.Text = "15";
			
			if(lblSpeedUpdate != null)
				lblSpeedUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusDescriptionFootman")+"  \n + 0.2";
			
			break;
		case 5:
			valueLabelSpeed = characterInit.speed+1.0f;
			
			if(coisSpeedUpdate != null){
				coisSpeedUpdate.IsEnabled = false;
				coisSpeedUpdate.IsVisible = false;
			}
			
			if(gemsSpeedUpdate != null){
				gemsSpeedUpdate.IsEnabled = false;
				gemsSpeedUpdate.IsVisible = false;
			}
			
			if(lblSpeedUpdate != null)
				lblSpeedUpdate.Text = LanguageManager.Instance.GetTextValue("lblSpeedFootmanMAX");
			
			break;
		}
		if(proSpeedLevel != null)
			proSpeedLevel.Value = characterUpdate.speed;	
		
		if(lblSpeed != null)
			lblSpeed.Text = LanguageManager.Instance.GetTextValue("lblSpeedFootman")+" " + valueLabelSpeed.ToString();
		
		// Health row: base plus 5 per level. Its result goes into valueLabelTime, which holds the
		// health figure.
		switch((int)Health){
		case 0:
			valueLabelTime = characterInit.health;
			
			if(coisHealthUpdate != null)
				coisHealthUpdate.Text = "50";
			
			if(gemsHealthUpdate != null)
				gemsHealthUpdate.Text = "1";
			
			if(lblHealthUpdate != null)
				lblHealthUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayDescriptionFootman")+"  \n + 5";
			
			break;
		case 1:
			valueLabelTime = characterInit.health+5.0f;
			
			if(coisHealthUpdate != null)
				coisHealthUpdate.Text = "100";
			
			if(gemsHealthUpdate != null)
				gemsHealthUpdate.Text = "2";
			
			if(lblHealthUpdate != null)
				lblHealthUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayDescriptionFootman")+"   \n + 5";
			
			break;
		case 2:
			valueLabelTime = characterInit.health+10.0f;
			
			if(coisHealthUpdate != null){
				coisHealthUpdate.IsEnabled = false;
				coisHealthUpdate.IsVisible = false;
			}
			
			if(gemsHealthUpdate != null)
				gemsHealthUpdate.Text = "4";
			
			if(lblHealthUpdate != null)
				lblHealthUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayDescriptionFootman")+"  \n + 5";
			
			break;
		case 3:
			valueLabelTime = characterInit.health+15.0f;
			
			if(coisHealthUpdate != null){
				coisHealthUpdate.IsEnabled = false;
				coisHealthUpdate.IsVisible = false;
			}
			
			if(gemsHealthUpdate != null)
				gemsHealthUpdate.Text = "8";
			
			if(lblHealthUpdate != null)
				lblHealthUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayDescriptionFootman")+"   \n + 5";
			
			break;
		case 4:
			valueLabelTime = characterInit.health+20.0f;
			
			if(coisHealthUpdate != null){
				coisHealthUpdate.IsEnabled = false;
				coisHealthUpdate.IsVisible = false;
			}
			
			if(gemsHealthUpdate != null)
				gemsHealthUpdate.Text = "16";
			
			if(lblHealthUpdate != null)
				lblHealthUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayDescriptionFootman")+"   \n + 5";
			
			break;
		case 5:
			valueLabelTime = characterInit.health+25.0f;
			
			if(coisHealthUpdate != null){
				coisHealthUpdate.IsEnabled = false;
				coisHealthUpdate.IsVisible = false;
			}
			
			if(gemsHealthUpdate != null){
				gemsHealthUpdate.IsEnabled = false;
				gemsHealthUpdate.IsVisible = false;
			}
			
			if(lblHealthUpdate != null)
				lblHealthUpdate.Text = LanguageManager.Instance.GetTextValue("lblStrengthFootmanMAX");
			
			break;
		}
		if(proHealthLevel != null)
			proHealthLevel.Value = characterUpdate.health;			
		
		if(lblHealth != null)
			lblHealth.Text = LanguageManager.Instance.GetTextValue("lblStrengthFootman")+" " + valueLabelTime.ToString();
		
	}
	
	/// <summary>
	/// Re-enables and shows all eight cost buttons. The setters and RefreshValues only ever hide
	/// them, so this must run before loading a different soldier, or buttons hidden for a maxed
	/// soldier would stay hidden. The setters then hide whatever the new levels call for.
	/// </summary>
	public void ResetShopButton(){
		
		// Unlike the setters, these lines dereference the buttons without null checks, so all
		// eight must be assigned in the inspector.
		if(coisDamageUpdate.IsEnabled != true)
			coisDamageUpdate.IsEnabled = true;
		
		if(gemsDamageUpdate.IsEnabled != true)
			gemsDamageUpdate.IsEnabled = true;
		
		if(coisPriceUpdate.IsEnabled != true)
			coisPriceUpdate.IsEnabled = true;
		
		if(gemsPriceUpdate.IsEnabled != true)
			gemsPriceUpdate.IsEnabled = true;
		
		if(coisSpeedUpdate.IsEnabled != true)
			coisSpeedUpdate.IsEnabled = true;
		
		if(gemsSpeedUpdate.IsEnabled != true)
			gemsSpeedUpdate.IsEnabled = true;
		
		if(coisHealthUpdate.IsEnabled != true)
			coisHealthUpdate.IsEnabled = true;
		
		if(gemsHealthUpdate.IsEnabled != true)
			gemsHealthUpdate.IsEnabled = true;
		
		// Visibility is restored separately from the enabled state, because the setters clear both
		// flags.
		if(coisDamageUpdate.IsVisible != true)
			coisDamageUpdate.IsVisible = true;
		
		if(gemsDamageUpdate.IsVisible != true)
			gemsDamageUpdate.IsVisible = true;
		
		if(coisPriceUpdate.IsVisible != true)
			coisPriceUpdate.IsVisible = true;
		
		if(gemsPriceUpdate.IsVisible != true)
			gemsPriceUpdate.IsVisible = true;
		
		if(coisSpeedUpdate.IsVisible != true)
			coisSpeedUpdate.IsVisible = true;
		
		if(gemsSpeedUpdate.IsVisible != true)
			gemsSpeedUpdate.IsVisible = true;
		
		if(coisHealthUpdate.IsVisible != true)
			coisHealthUpdate.IsVisible = true;
		
		if(gemsHealthUpdate.IsVisible != true)
			gemsHealthUpdate.IsVisible = true;
	}
}
