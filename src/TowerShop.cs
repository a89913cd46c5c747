/*
 * Runs a tower-upgrade panel. It tracks four upgrade levels per tower (damage, price, radius and
 * shoot delay) in towerUpdate, and keeps the tower's base stats in towerInit. Assigning InitTower
 * loads the saved levels from PlayerPrefs under a key that depends on the race, then passes each
 * level through its property setter. For levels 0 to 5, each setter rewrites the cost buttons,
 * description label, progress bar and stat label. The purchase methods check the shop's coins or
 * gems, take the price, raise one level through its setter and then store every level with
 * SaveChanges. RefreshValues repeats the setters' display work after a language change, and
 * ResetShopButton brings back the buttons that the setters hide.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The stat setters and RefreshValues check each widget before using it, so the panel can be wired
/// only in part. ShowWarning, the ShowTab methods and ResetShopButton use their widgets directly,
/// so those references must be assigned in the scene.
/// </summary>
public class TowerShop : MonoBehaviour {
	
	/// <summary>
	/// Read only by TowerMax, to build the "TowerMax" PlayerPrefs key. Loading and SaveChanges key
	/// their records by towerInit.id instead, so this field must carry the same number for the flag
	/// to line up with the saved record.
	/// </summary>
	public int id;
	public dfTabContainer tabContainer;
	/// <summary>
	/// True when PlayerPrefs "Race" equals 1. It picks the "hTower" or "oTower" prefix when loading
	/// and saving. Start and the InitTower setter both read it, so loading does not depend on Start
	/// having run first.
	/// </summary>
	bool isHuman;
	public Shop shop;
    public CameraAudio camAudio;
	public dfPanel pnlWarning;
	public dfLabel lblWarning;
	
	/// <summary>
	/// Base stats of the tower on show. Every stat label is computed from these plus or minus a
	/// step per level, and the id keys the saved record.
	/// </summary>
	InitTower towerInit;
	/// <summary>
	/// Holds upgrade levels, not stat values: damage, cost, radius and shootDelay each count
	/// purchases, and the setters handle 0 through 5. The maxhealth and id are carried from the
	/// saved record. A new one is created on every InitTower assignment, so levels never leak from
	/// the tower shown before.
	/// </summary>
	InitTower towerUpdate;
	public dfLabel lblDamage;
	public dfLabel lblPrice;
	public dfLabel lblShootDelay;
	public dfLabel lblRadius;
	
	/// <summary>
	/// Each bar is given the raw level of its stat, not the derived stat value.
	/// </summary>
	public dfProgressBar proDamageLevel;
	public dfProgressBar proPriceLevel;
	public dfProgressBar proRadiusLevel;
	public dfProgressBar proShootDelayLevel;
	
	/// <summary>
	/// Each stat has a coin button, a gem button and a description label. The setters write the
	/// next level's price as the button Text, and disable and hide a button once it has no price at
	/// the current level.
	/// </summary>
	public dfButton coisDamageUpdate;
	public dfButton gemsDamageUpdate;
	public dfLabel lblDamageUpdate;
	
	public dfButton coisPriceUpdate;
	public dfButton gemsPriceUpdate;
	public dfLabel lblPriceUpdate;
	
	public dfButton coisShootUpdate;
    public dfButton gemsShootUpdate;
	public dfLabel lblShootUpdate;
	
	public dfButton coisRadiusUpdate;
	public dfButton gemsRadiusUpdate;
	public dfLabel lblRadiusUpdate;
	
	public Shop Shop
    {
        get { return shop; }
        set { shop = value; }
    }
    public CameraAudio CamAudio
    {
        get { return camAudio; }
        set { camAudio = value; }
    }
	/// <summary>
	/// The setter is the entry point for showing a tower. It stores the base stats, replaces
	/// towerUpdate, and loads this tower's saved levels (or zeros) through the stat setters so the
	/// whole panel is redrawn. The setters hide buttons but never show them again, so
	/// ResetShopButton is what restores them when a lower-level tower follows a higher one.
	/// </summary>
	public InitTower InitTower 
	{
		get 
		{ 
			return towerInit; 
			
		}
		set 
		{ 
			this.towerInit = value;
			this.towerUpdate = new InitTower();
			// PlayerPrefs.GetInt returns 0 for a key that was never set, so an unset race counts
			// as not human and uses the "oTower" prefix.
			this.isHuman = PlayerPrefs.GetInt("Race") == 1? true : false;
			if(isHuman)
			{
				string towerKey = "hTower" + this.towerInit.id.ToString();
				if(PlayerPrefs.HasKey(towerKey))
				{
					
					// The record is the JSON object written by SaveChanges, whose values are
					// strings. Convert parses them back, so "3" becomes level 3. If any of the six
					// fields is missing, the dictionary indexer throws KeyNotFoundException and
					// loading stops partway.
					var dict = Json.Deserialize(PlayerPrefs.GetString(towerKey)) as Dictionary<string, object>;
					towerUpdate.id = System.Convert.ToInt32(dict["id"]);
					
					// Levels are assigned through the properties rather than the fields, so each
					// assignment also redraws that stat's buttons, bar and label.
					this.Damage = System.Convert.ToInt32(dict["damage"]);
					towerUpdate.maxhealth = System.Convert.ToInt32(dict["maxhealth"]);
					this.Price = System.Convert.ToInt32(dict["cost"]);
					this.Radius = (float)(System.Convert.ToDouble(dict["radius"]));
					this.ShootDelay = (float)(System.Convert.ToDouble(dict["shootDelay"]));
				}
				else
				{
					// With no saved record, all four levels start at 0. This shows the base stats
					// and the level-0 prices. maxhealth keeps whatever the fresh InitTower holds.
					this.Damage = 0;
					this.Price = 0;
					this.Radius = 0f;
					this.ShootDelay = 0f;
				}
			}
			else
			{
				// Same load as the branch above but under the other prefix, so the two races keep
				// separate upgrade records for the same tower id.
				string towerKey = "oTower" + this.towerInit.id.ToString();
				if(PlayerPrefs.HasKey(towerKey))
				{
					
					var dict = Json.Deserialize(PlayerPrefs.GetString(towerKey)) as Dictionary<string, object>;
					towerUpdate.id = System.Convert.ToInt32(dict["id"]);
					
					this.Damage = System.Convert.ToInt32(dict["damage"]);
					towerUpdate.maxhealth = System.Convert.ToInt32(dict["maxhealth"]);
					this.Price = System.Convert.ToInt32(dict["cost"]);
					this.Radius = (float)(System.Convert.ToDouble(dict["radius"]));
					this.ShootDelay = (float)(System.Convert.ToDouble(dict["shootDelay"]));
				}
				else
				{
					this.Damage = 0;
					this.Price = 0;
					this.Radius = 0f;
					this.ShootDelay = 0f;
				}
			}
			
		}
	}
	
	public void Start()
	{
		// The result is used at once, so the scene must contain a DfManager. Subscribing
		// RefreshValues makes every label be fetched again from LanguageManager when the language
		// changes.
		DfManager df = FindObjectOfType<DfManager>();
        df.onlanguage += RefreshValues;

        // Shop and CamAudio must be found before any purchase method runs, because each one plays
        // a click through CamAudio and reads balances from shop.
        this.Shop = FindObjectOfType(typeof(Shop)) as Shop;
        this.CamAudio = FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
		this.isHuman = PlayerPrefs.GetInt("Race") == 1 ? true : false;
	}
	
	
	/// <summary>
	/// The value is the damage level. The setter stores it and then, for levels 0 to 5, shows base
	/// damage plus one per level: base 10 at level 3 shows 13. It also writes the next level's
	/// prices onto the buttons. A level outside 0 to 5 matches no case, so damageLbl stays 0 and
	/// the buttons keep their previous state.
	/// </summary>
	public int Damage 
	{
		get 
		{ 
			return towerUpdate.damage;
		}
		set 
		{ 
			this.towerUpdate.damage = value;
			int damageLbl = 0;
			switch(value)
			{
				case 0:
					damageLbl = this.towerInit.damage;
					// The null checks let the same setter serve panels that lack some of these
					// widgets.
					if(coisDamageUpdate != null)
					{
						coisDamageUpdate.Text = "300";	
					}
					if(gemsDamageUpdate != null)
					{
						gemsDamageUpdate.Text = "2";	
					}
					if(lblDamageUpdate != null)
					{
						lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageGTM") +  " \n + 1";
						
					}
				break;
				
				case 1:
					damageLbl = this.towerInit.damage + 1;
					if(coisDamageUpdate != null)
					{
						coisDamageUpdate.Text = "700";
					}
					if(gemsDamageUpdate != null)
					{
						gemsDamageUpdate.Text = "5";	
					}
					if(lblDamageUpdate != null)
					{
						lblDamageUpdate.Text =  LanguageManager.Instance.GetTextValue("lblDamageGTM") + " \n + 1";
					}
				break;
				
				case 2:
					damageLbl = this.towerInit.damage + 2;
					if(coisDamageUpdate != null)
					{
						// From level 2 on, only gems buy the next damage level, so the coin button
						// is disabled and hidden. This matches PlusDamageCoins, which prices only
						// levels 0 and 1.
						coisDamageUpdate.IsEnabled = false;
						coisDamageUpdate.IsVisible = false;
					}
					if(gemsDamageUpdate != null)
					{
						gemsDamageUpdate.Text = "10";
					}
					if(lblDamageUpdate != null)
					{
						lblDamageUpdate.Text =  LanguageManager.Instance.GetTextValue("lblDamageGTM") + "  \n + 1";
					}
				break;
				
				case 3:
					damageLbl = this.towerInit.damage + 3;
					if(coisDamageUpdate != null)
					{
						coisDamageUpdate.IsEnabled = false;
						coisDamageUpdate.IsVisible = false;
					}
					if(gemsDamageUpdate != null)
					{
						gemsDamageUpdate.Text = "15";
					}
					if(lblDamageUpdate != null)
					{
						lblDamageUpdate.Text =  LanguageManager.Instance.GetTextValue("lblDamageGTM") + "  \n + 1";
					}
				break;
				
				case 4:
					damageLbl = this.towerInit.damage + 4;
					if(coisDamageUpdate != null)
					{
						coisDamageUpdate.IsEnabled = false;
						coisDamageUpdate.IsVisible = false;
					}
					if(gemsDamageUpdate != null)
					{
						gemsDamageUpdate.Text = "20";
					}
					if(lblDamageUpdate != null)
					{
						lblDamageUpdate.Text =  LanguageManager.Instance.GetTextValue("lblDamageGTM") + " \n + 1";
					}
				break;
				
				case 5:
					// Top level: both buttons go away and the description becomes the max-level
					// text, so nothing further can be bought for this stat.
					damageLbl = this.towerInit.damage + 5;
					if(coisDamageUpdate != null)
					{
						coisDamageUpdate.IsEnabled = false;
						coisDamageUpdate.IsVisible = false;
					}
					if(gemsDamageUpdate != null)
					{
						gemsDamageUpdate.IsEnabled = false;
						gemsDamageUpdate.IsVisible = false;
					}
					if(lblDamageUpdate != null)
					{
						lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblTitleGTMMax");
						
					}
				break;

			}
			

			// The bar gets the raw level (0 to 5), not the damage shown in lblDamage.
			if(proDamageLevel != null)
			{
				proDamageLevel.Value = towerUpdate.damage;	
			}
			if(lblDamage != null)
			{
				lblDamage.Text = LanguageManager.Instance.GetTextValue("lblDamageGTM") + " " + damageLbl.ToString();	
			}
		}
	}
	
	/// <summary>
	/// The value is the price-reduction level. Each level lowers the shown cost by 20 from base:
	/// base 150 at level 2 shows 110, and level 5 shows base minus 100. It switches on
	/// towerUpdate.cost, which was just set to value, so it picks the same case as switching on
	/// value.
	/// </summary>
	public int Price 
	{
		get 
		{ 
			return towerUpdate.cost;
		}
		set 
		{ 
			this.towerUpdate.cost = value;	
			int priceLbl = 0;
			switch(towerUpdate.cost)
			{
				case 0:
					priceLbl = this.towerInit.cost;
					// These tests use the bool conversion of UnityEngine.Object, which is false
					// for null and for a destroyed object. The other setters compare with null
					// instead.
					if(coisPriceUpdate)
					{
						coisPriceUpdate.Text = "100";
					}
					if(gemsPriceUpdate)
					{
						gemsPriceUpdate.Text = "2";
					}
					if(lblPriceUpdate)
					{
						lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionGTM");
					}
				break;
				
				case 1:
					priceLbl = this.towerInit.cost - 20;
					if(coisPriceUpdate)
					{
						coisPriceUpdate.Text = "300";
					}
					if(gemsPriceUpdate)
					{
						gemsPriceUpdate.Text = "4";
					}
					if(lblPriceUpdate)
					{
						lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionGTM");
					}
				break;
				
				case 2:
					priceLbl = this.towerInit.cost - 40;
					// From level 2 on, the coin button is hidden and only gems (8, 16, 30 for
					// levels 2 to 4) buy further price levels, matching MinusPriceCoins.
					if(coisPriceUpdate)
					{
						coisPriceUpdate.IsEnabled = false;
						coisPriceUpdate.IsVisible = false;
					}
					if(gemsPriceUpdate)
					{
						gemsPriceUpdate.Text = "8";
					}
					if(lblPriceUpdate)
					{
						lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionGTM");
					}
				break;
				
				case 3:
					priceLbl = this.towerInit.cost - 60;
					if(coisPriceUpdate)
					{
						coisPriceUpdate.IsEnabled = false;
						coisPriceUpdate.IsVisible = false;
					}
					if(gemsPriceUpdate)
					{
						gemsPriceUpdate.Text = "16";
					}
					if(lblPriceUpdate)
					{
						lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionGTM");
					}
				break;
				
				case 4:
					priceLbl = this.towerInit.cost - 80;
					if(coisPriceUpdate)
					{
						coisPriceUpdate.IsEnabled = false;
						coisPriceUpdate.IsVisible = false;
					}
					if(gemsPriceUpdate)
					{
						gemsPriceUpdate.Text = "30";
					}
					if(lblPriceUpdate)
					{
						lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionGTM");
					}
				break;
				
				case 5:
					// Level 5 shows base cost minus 100, hides both buttons and switches the
					// description to the minimum-cost text.
					priceLbl = this.towerInit.cost - 100;
					if(coisPriceUpdate)
					{
						coisPriceUpdate.IsEnabled = false;
						coisPriceUpdate.IsVisible = false;
					}
					if(gemsPriceUpdate)
					{
						gemsPriceUpdate.IsEnabled = false;
						gemsPriceUpdate.IsVisible = false;
					}
					if(lblPriceUpdate)
					{
						lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblTitleGTMMinCost");
					}
				break;
			}
			if(proPriceLevel != null)
			{
				proPriceLevel.Value = towerUpdate.cost;	
			}
			if(lblPrice != null)
			{
				// The localized caption and the number are joined with no space between them,
				// unlike the other three stat labels.
				lblPrice.Text = LanguageManager.Instance.GetTextValue("lblPriceGTM") + priceLbl.ToString();;	
			}
		}
	}
	
	/// <summary>
	/// The level is stored as a float but used as a whole number: (int)value truncates, so 2.7
	/// would pick case 2. Each level adds 0.2 to the shown radius, so base 3 at level 4 shows 3.8.
	/// </summary>
	public float Radius 
	{
		get 
		{ 
			return towerUpdate.radius;
		}
		set 
		{ 
			this.towerUpdate.radius = value;	
			float radiusLbl = 0;
			switch((int)value)
			{
				case 0:
					radiusLbl = this.towerInit.radius;
					if(coisRadiusUpdate != null)
					{
						coisRadiusUpdate.Text = "300";
					}
					if(gemsRadiusUpdate != null)
					{
						gemsRadiusUpdate.Text = "2";
					}
					if(lblRadiusUpdate != null)
					{
						lblRadiusUpdate.Text =  LanguageManager.Instance.GetTextValue("lblRadiusGTM") + " \n + 0.2";
					}
				break;
				
				case 1:
					radiusLbl = this.towerInit.radius + 0.2f;
					if(coisRadiusUpdate != null)
					{
						coisRadiusUpdate.Text = "700";
					}
					if(gemsRadiusUpdate != null)
					{
						gemsRadiusUpdate.Text = "5";
					}
					if(lblRadiusUpdate != null)
					{
						lblRadiusUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusGTM") + "  \n + 0.2";
					}
				break;
				
				case 2:
					radiusLbl = this.towerInit.radius + 0.4f;
					// Same button rule as damage: coins only buy levels 0 and 1, and from here
					// gems at 10, 15, 20 buy the rest.
					if(coisRadiusUpdate != null)
					{
						coisRadiusUpdate.IsEnabled = false;
						coisRadiusUpdate.IsVisible = false;
					}
					if(gemsRadiusUpdate != null)
					{
						gemsRadiusUpdate.Text = "10";
					}
					if(lblRadiusUpdate != null)
					{
						lblRadiusUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusGTM") + "  \n + 0.2";
					}
				break;
				
				case 3:
					radiusLbl = this.towerInit.radius + 0.6f;
					if(coisRadiusUpdate != null)
					{
						coisRadiusUpdate.IsEnabled = false;
						coisRadiusUpdate.IsVisible = false;
					}
					if(gemsRadiusUpdate != null)
					{
						gemsRadiusUpdate.Text = "15";
					}
					if(lblRadiusUpdate != null)
					{
						lblRadiusUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusGTM") + "  \n + 0.2";
					}
				break;
				
				case 4:
					radiusLbl = this.towerInit.radius + 0.8f;
					if(coisRadiusUpdate != null)
					{
						coisRadiusUpdate.IsEnabled = false;
						coisRadiusUpdate.IsVisible = false;
					}
					if(gemsRadiusUpdate != null)
					{
						gemsRadiusUpdate.Text = "20";
					}
					if(lblRadiusUpdate != null)
					{
						lblRadiusUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusGTM") + "  \n + 0.2";
					}
				break;
				
				case 5:
					radiusLbl = this.towerInit.radius + 1.0f;
					if(coisRadiusUpdate != null)
					{
						coisRadiusUpdate.IsEnabled = false;
						coisRadiusUpdate.IsVisible = false;
					}
					if(gemsRadiusUpdate != null)
					{
						gemsRadiusUpdate.IsEnabled = false;
						gemsRadiusUpdate.IsVisible = false;
					}
					if(lblRadiusUpdate != null)
					{
						lblRadiusUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusGTMMAX");
					}
				break;
			}
			if(proRadiusLevel != null)
			{
				// The bar again shows the level itself, here as a float.
				proRadiusLevel.Value = towerUpdate.radius;	
			}
			if(lblRadius != null)
			{
                lblRadius.Text = LanguageManager.Instance.GetTextValue("lblRadiusGTM") + " " + radiusLbl.ToString();;	
			}
		}
	}
	
	/// <summary>
	/// Each level takes 0.05 off the shown delay: base 1 at level 3 shows 0.85, and level 5 shows
	/// base minus 0.25. As with Radius, the float level is truncated to an int to choose the case.
	/// </summary>
	public float ShootDelay 
	{
		get 
		{ 
			return towerUpdate.shootDelay;
		}
		set 
		{ 
			this.towerUpdate.shootDelay = value;	
			float shootDelayLbl = 0f;
			switch((int)value)
			{
				case 0:
					shootDelayLbl = this.towerInit.shootDelay;
					if(coisShootUpdate != null)
					{
						coisShootUpdate.Text = "200";
					}
					if(gemsShootUpdate != null)
					{
						gemsShootUpdate.Text = "2";
					}
					if(lblShootUpdate != null)
					{
						lblShootUpdate.Text =  LanguageManager.Instance.GetTextValue("lblShotDelayGTM") + " \n -0.05";
					}
				break;
				
				case 1:
					shootDelayLbl = this.towerInit.shootDelay - 0.05f;
					if(coisShootUpdate != null)
					{
						coisShootUpdate.Text = "500";
					}
					if(gemsShootUpdate != null)
					{
						gemsShootUpdate.Text = "5";
					}
					if(lblShootUpdate != null)
					{
						lblShootUpdate.Text =  LanguageManager.Instance.GetTextValue("lblShotDelayGTM") + " \n -0.05";
					}
				break;
				
				case 2:
					// From level 2 the coin button is hidden, and only gem prices of 10, 15 and 20
					// remain for levels 2 to 4.
					shootDelayLbl = this.towerInit.shootDelay - 0.1f;
					if(coisShootUpdate != null)
					{
						coisShootUpdate.IsEnabled = false;
						coisShootUpdate.IsVisible = false;
					}
					if(gemsShootUpdate != null)
					{
						gemsShootUpdate.Text = "10";
					}
					if(lblShootUpdate != null)
					{
						lblShootUpdate.Text =  LanguageManager.Instance.GetTextValue("lblShotDelayGTM") + " \n -0.05";
					}
				break;
				
				case 3:
					shootDelayLbl = this.towerInit.shootDelay - 0.15f;
					if(coisShootUpdate != null)
					{
						coisShootUpdate.IsEnabled = false;
						coisShootUpdate.IsVisible = false;
					}
					if(gemsShootUpdate != null)
					{
						gemsShootUpdate.Text = "15";
					}
					if(lblShootUpdate != null)
					{
						lblShootUpdate.Text =  LanguageManager.Instance.GetTextValue("lblShotDelayGTM") + " \n -0.05";
					}
				break;
				
				case 4:
					shootDelayLbl = this.towerInit.shootDelay - 0.2f;
					if(coisShootUpdate != null)
					{
						coisShootUpdate.IsEnabled = false;
						coisShootUpdate.IsVisible = false;
					}
					if(gemsShootUpdate != null)
					{
						gemsShootUpdate.Text = "20";
					}
					if(lblShootUpdate != null)
					{
						lblShootUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayGTM") + " \n -0.05";
					}
				break;
				
				case 5:
					shootDelayLbl = this.towerInit.shootDelay - 0.25f;
					if(coisShootUpdate != null)
					{
						coisShootUpdate.IsEnabled = false;
						coisShootUpdate.IsVisible = false;
					}
					if(gemsShootUpdate != null)
					{
						gemsShootUpdate.IsEnabled = false;
						gemsShootUpdate.IsVisible = false;
					}
					if(lblShootUpdate != null)
					{
						lblShootUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayGTMMAX");
					}
				break;
			}
			if(proShootDelayLevel != null)
			{
				proShootDelayLevel.Value = towerUpdate.shootDelay;	
			}
			if(lblShootDelay != null)
			{
				lblShootDelay.Text = LanguageManager.Instance.GetTextValue("lblShotDelayGTM") + " " + shootDelayLbl.ToString();
			}
		}
	}
	
	/// <summary>
	/// Buys one price level with coins. Only levels 0 and 1 are priced, at 100 then 300, the same
	/// figures the Price setter writes on the coin button, which it hides from level 2. The level
	/// is raised through the setter, redrawing the panel, before SaveChanges runs, so the stored
	/// record holds the new level.
	/// </summary>
	public void MinusPriceCoins()
	{
        this.CamAudio.PlayEffect("Click");
		int referenceCoins = 0;
		switch(this.Price)
		{
			case 0:
				referenceCoins = 100;
			break;
			
			case 1:
				referenceCoins = 300;
			break;
		}
		
		// The check is >=, so a balance equal to the price is enough: 300 coins at level 1 buy the
		// step and leave 0.
		if(shop.Coins >= referenceCoins)
		{
			shop.Coins -= referenceCoins;
			Price ++;
			SaveChanges();
		}
		else
		{
			// On failure no balance or level changes. The warning text is set first, then
			// ShowWarning makes the panel visible.
			lblWarning.Text =  LanguageManager.Instance.GetTextValue("lblCoinsWarningPrice");
			ShowWarning();
		}
	}
	
	/// <summary>
	/// Gem prices are 2, 4, 8, 16 and 30 for levels 0 to 4, matching what the Price setter shows on
	/// the gem button, which is hidden at level 5.
	/// </summary>
	public void MinusPriceGems()
	{
        this.CamAudio.PlayEffect("Click");
		int referenceGems = 0;
		switch(this.Price)
		{
			case 0:
				referenceGems = 2;
				break;
			
			case 1:
				referenceGems = 4;
				break;
			
			case 2:
				referenceGems = 8;
				break;
			
			case 3:
				referenceGems = 16;
				break;
			
			case 4:
				referenceGems = 30;
				break;
		}

        if (shop.Gems >= referenceGems)
        {
            shop.Gems -= referenceGems;
            // Price++ reads the current level through the getter and writes it back plus one
            // through the setter.
            Price++;
            SaveChanges();
        }
        else
        {
			lblWarning.Text = LanguageManager.Instance.GetTextValue("lblGemsWarningPrice");
			ShowWarning();
        }
	}
	
	/// <summary>
	/// Coin prices are 300 from level 0 and 700 from level 1, the same numbers the Damage setter
	/// shows on the coin button.
	/// </summary>
	public void PlusDamageCoins()
	{
        this.CamAudio.PlayEffect("Click");
		int referenceCoins = 0;
		switch(this.Damage)
		{
			case 0:
				referenceCoins = 300;
			break;
			
			case 1:
				referenceCoins = 700;
			break;
		}
		if(shop.Coins >= referenceCoins)
		{
			shop.Coins -= referenceCoins;
			Damage ++;
			SaveChanges();
		}
		else
		{
			lblWarning.Text =  LanguageManager.Instance.GetTextValue("lblCoinsWarningDamage");
			ShowWarning();
		}
	}
	
	/// <summary>
	/// Gem prices are 2, 5, 10, 15 and 20 for levels 0 to 4, as shown on the gem button by the
	/// Damage setter. A failed check only shows the damage gem warning.
	/// </summary>
	public void PlusDamageGems()
	{
        this.CamAudio.PlayEffect("Click");
		int referenceGems = 0;
		switch(this.Damage)
		{
			case 0:
				referenceGems = 2;
				break;
			
			case 1:
				referenceGems = 5;
				break;
			
			case 2:
				referenceGems = 10;
				break;
			
			case 3:
				referenceGems = 15;
				break;
			
			case 4:
				referenceGems = 20;
				break;
		}
		if(shop.Gems >= referenceGems)
		{
			shop.Gems -= referenceGems;
			Damage ++;
			SaveChanges();
		}
		else
		{
			lblWarning.Text =  LanguageManager.Instance.GetTextValue("lblGemsWarningDamage");
			ShowWarning();
		}
        
	}
	
	/// <summary>
	/// Convert.ToInt32 on a float rounds to the nearest integer (ties to even), while the Radius
	/// setter truncates. For the whole-number levels this class writes, both pick the same case.
	/// referenceCoins is a float only for the comparison, and casting 300 or 700 back to int is
	/// exact.
	/// </summary>
	public void PlusRadiusCoins()
	{
        this.CamAudio.PlayEffect("Click");
		float referenceCoins = 0f;
		switch(System.Convert.ToInt32(Radius))
		{
			case 0:
				referenceCoins = 300;
				break;
			
			case 1:
				referenceCoins = 700;
				break;
		}
		if(shop.Coins >= referenceCoins)
		{
			shop.Coins -= (int)referenceCoins;
			// Radius++ raises the float level by 1.0, so it stays a whole number: 1.0 becomes 2.0,
			// which the setter maps to base plus 0.4.
			Radius ++;
			SaveChanges();
		}
		else
		{
			lblWarning.Text =  LanguageManager.Instance.GetTextValue("lblCoinsWarningRadius");
			ShowWarning();
		}
	}
	
	
	/// <summary>
	/// Gem prices of 2, 5, 10, 15 and 20 for levels 0 to 4, the same figures the Radius setter puts
	/// on the gem button.
	/// </summary>
	public void PlusRadiusGems()
	{
        this.CamAudio.PlayEffect("Click");
        int referenceGems = 0;
        switch (System.Convert.ToInt32(Radius))
        {
			case 0:
				referenceGems = 2;
				break;
			
			case 1:
				referenceGems = 5;
				break;
			
			case 2:
				referenceGems = 10;
				break;
			
			case 3:
				referenceGems = 15;
				break;
			
			case 4:
				referenceGems = 20;
				break;
        }

        if (shop.Gems >= referenceGems)
        {
            shop.Gems -= referenceGems;
            Radius++;
            SaveChanges();
        }
        else
        {
			lblWarning.Text = LanguageManager.Instance.GetTextValue("lblGemsWarningRadius");
			ShowWarning();
        }
	}
	
	/// <summary>
	/// Coin prices are 200 and 500 for levels 0 and 1. The level goes up, and a higher level means
	/// a shorter shown delay: level 1 shows base minus 0.05.
	/// </summary>
	public void MinusShootDelayCoins()
	{
        this.CamAudio.PlayEffect("Click");
		float referenceCoins = 0f;
		switch(System.Convert.ToInt32(ShootDelay))
		{
			case 0:
				referenceCoins = 200;
				break;
			
			case 1:
				referenceCoins = 500;
				break;
		}
		if(shop.Coins >= referenceCoins)
		{
			shop.Coins -= (int)referenceCoins;
			ShootDelay ++;
			SaveChanges();
		}
		else
		{
			lblWarning.Text = LanguageManager.Instance.GetTextValue("lblCoinsWarningSpeed");
			ShowWarning();
		}
	}
	
	/// <summary>
	/// Gem prices of 2, 5, 10, 15 and 20 for levels 0 to 4. The price is held as a float and cast
	/// to int when deducted, which is exact for these values.
	/// </summary>
	public void MinusShootDelayGems()
	{
        this.CamAudio.PlayEffect("Click");
		float referenceGems = 0;
		switch(System.Convert.ToInt32(ShootDelay))
		{
			case 0:
				referenceGems = 2;
			break;
			
			case 1:
				referenceGems = 5;
			break;
			
			case 2:
				referenceGems = 10;
			break;
			
			case 3:
				referenceGems = 15;
			break;
			
			case 4:
				referenceGems = 20;
			break;
		}

        if (shop.Gems >= referenceGems)
        {
            shop.Gems -= (int)referenceGems;
            ShootDelay++;
            SaveChanges();
        }
        else
        {
			lblWarning.Text = LanguageManager.Instance.GetTextValue("lblGemsWarningSpeed");
			ShowWarning();
        }
	}
	
	/// <summary>
	/// Sets all four levels to 5 for a flat 20 gems, whatever the current levels. Each setter then
	/// shows the top values and hides all eight buttons. The "TowerMax" flag is keyed by the id
	/// field, not towerInit.id, and is written only after SaveChanges has stored the levels.
	/// </summary>
	public void TowerMax()
	{
        this.CamAudio.PlayEffect("Click");
		if(shop.Gems >= 20)
		{
			shop.Gems -= 20;
			
			Damage = 5;
			Price = 5;
			Radius = 5.0f;
			ShootDelay = 5.0f;
			
			SaveChanges();
			PlayerPrefs.SetString ("TowerMax" + id.ToString(), "Max" );
		}
		else
		{
			lblWarning.Text =  LanguageManager.Instance.GetTextValue("lblLastMinuteOfferGemsWarning");
			ShowWarning();
		}
	}
	
	/// <summary>
	/// Writes every level, plus maxhealth and the base id, as one JSON object of strings under the
	/// race-specific key, replacing the earlier record. Tower 4 shown as human, for example, is
	/// stored under "hTower4". The InitTower setter reads this back with Convert, so the field
	/// names here and there must match.
	/// </summary>
	void SaveChanges()
	{
		Dictionary<string,string> dict = new Dictionary<string,string>();
		dict.Add ( "damage", Damage.ToString() );
		dict.Add ( "maxhealth", towerUpdate.maxhealth.ToString() );
		dict.Add ( "cost", Price.ToString() );
		dict.Add ( "radius", Radius.ToString() );
		dict.Add ( "shootDelay", ShootDelay.ToString() );
		dict.Add ( "id", towerInit.id.ToString() );
		
		if( isHuman == true )
		{
			PlayerPrefs.SetString( "hTower" + towerInit.id.ToString(), Json.Serialize(dict) );
		}
		else
		{
			PlayerPrefs.SetString( "oTower" + towerInit.id.ToString(), Json.Serialize(dict) );
		}
	}
	
	void ShowWarning()
    {
        // The panel is shown first, then the dfTweenFloat on the same GameObject is played. The
        // panel must carry that component.
        pnlWarning.IsVisible = true;

        dfTweenFloat anim = pnlWarning.GetComponent<dfTweenFloat>();
        anim.Play();
    }
	
	
	/// <summary>
	/// Greys the chosen stat's bar, turns the others white and selects tab page 0. The pages are
	/// damage 0, radius 1, shot delay 2 and price 3. The grey switch only fires from white, so a
	/// bar already in some other colour keeps it.
	/// </summary>
	public void ShowTabDamage()
	{
		if(proDamageLevel.Color == Color.white)
        {
            proDamageLevel.Color = Color.grey;
        }

        if (proRadiusLevel.Color != Color.white)
        {
            proRadiusLevel.Color = Color.white;
        }
        if (proShootDelayLevel.Color != Color.white)
        {
            proShootDelayLevel.Color = Color.white;
        }
        if (proPriceLevel.Color != Color.white)
        {
            proPriceLevel.Color = Color.white;
        }

		tabContainer.SelectedIndex = 0;
	}
	/// <summary>
	/// Same pattern for the radius bar and tab page 1.
	/// </summary>
	public void ShowTabRadius()
	{
		if (proDamageLevel.Color != Color.white)
		{
			proDamageLevel.Color = Color.white;
		}
		
		if (proRadiusLevel.Color == Color.white)
		{
			proRadiusLevel.Color = Color.grey;
		}
		if (proShootDelayLevel.Color != Color.white)
		{
			proShootDelayLevel.Color = Color.white;
		}
		if (proPriceLevel.Color != Color.white)
		{
			proPriceLevel.Color = Color.white;
		}

		tabContainer.SelectedIndex = 1;
	}
	/// <summary>
	/// Same pattern for the shoot-delay bar and tab page 2.
	/// </summary>
	public void ShowTabShotDelay()
	{
		if (proDamageLevel.Color != Color.white)
		{
			proDamageLevel.Color = Color.white;
		}
		
		if (proRadiusLevel.Color != Color.white)
		{
			proRadiusLevel.Color = Color.white;
		}
		if (proShootDelayLevel.Color == Color.white)
		{
			proShootDelayLevel.Color = Color.grey;
		}
		if (proPriceLevel.Color != Color.white)
		{
			proPriceLevel.Color = Color.white;
		}

		tabContainer.SelectedIndex = 2;
	}
	/// <summary>
	/// Same pattern for the price bar and tab page 3.
	/// </summary>
	public void ShowTabPrice()
	{
		if (proDamageLevel.Color != Color.white)
		{
			proDamageLevel.Color = Color.white;
		}
		
		if (proRadiusLevel.Color != Color.white)
		{
			proRadiusLevel.Color = Color.white;
		}
		if (proShootDelayLevel.Color != Color.white)
		{
			proShootDelayLevel.Color = Color.white;
		}
		
		if (proPriceLevel.Color == Color.white)
		{
			proPriceLevel.Color = Color.grey;
		}

		tabContainer.SelectedIndex = 3;
	}
	
	/// <summary>
	/// Runs on each language change through the handler set up in Start. It redraws every stat for
	/// its current level without changing any level, so all labels are fetched again from
	/// LanguageManager. It repeats the four setters case for case. A price, step or label key
	/// changed in a setter must be changed here too, or the panel will differ between a purchase
	/// and a language switch.
	/// </summary>
	public void RefreshValues()
	{
		int damageLbl = 0;
			// Reads the levels back through the getters, so it shows whatever the last InitTower
			// assignment or purchase left in towerUpdate.
			switch(Damage)
			{
				case 0:
					damageLbl = this.towerInit.damage;
					if(coisDamageUpdate != null)
					{
						coisDamageUpdate.Text = "300";	
					}
					if(gemsDamageUpdate != null)
					{
						gemsDamageUpdate.Text = "2";	
					}
					if(lblDamageUpdate != null)
					{
						lblDamageUpdate.Text =  LanguageManager.Instance.GetTextValue("lblDamageGTM") + " \n + 1";
						
					}
				break;
				
				case 1:
					damageLbl = this.towerInit.damage + 1;
					if(coisDamageUpdate != null)
					{
						coisDamageUpdate.Text = "700";
					}
					if(gemsDamageUpdate != null)
					{
						gemsDamageUpdate.Text = "5";	
					}
					if(lblDamageUpdate != null)
					{
						lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageGTM") + " \n + 1";
					}
				break;
				
				case 2:
					damageLbl = this.towerInit.damage + 2;
					if(coisDamageUpdate != null)
					{
						coisDamageUpdate.IsEnabled = false;
						coisDamageUpdate.IsVisible = false;
					}
					if(gemsDamageUpdate != null)
					{
						gemsDamageUpdate.Text = "10";
					}
					if(lblDamageUpdate != null)
					{
						lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblDamageGTM") + "  \n + 1";
					}
				break;
				
				case 3:
					damageLbl = this.towerInit.damage + 3;
					if(coisDamageUpdate != null)
					{
						coisDamageUpdate.IsEnabled = false;
						coisDamageUpdate.IsVisible = false;
					}
					if(gemsDamageUpdate != null)
					{
						gemsDamageUpdate.Text = "15";
					}
					if(lblDamageUpdate != null)
					{
						lblDamageUpdate.Text =  LanguageManager.Instance.GetTextValue("lblDamageGTM") + "  \n + 1";
					}
				break;
				
				case 4:
					damageLbl = this.towerInit.damage + 4;
					if(coisDamageUpdate != null)
					{
						coisDamageUpdate.IsEnabled = false;
						coisDamageUpdate.IsVisible = false;
					}
					if(gemsDamageUpdate != null)
					{
						gemsDamageUpdate.Text = "20";
					}
					if(lblDamageUpdate != null)
					{
						lblDamageUpdate.Text =  LanguageManager.Instance.GetTextValue("lblDamageGTM") + " \n + 1";
					}
				break;
				
				case 5:
					damageLbl = this.towerInit.damage + 5;
					if(coisDamageUpdate != null)
					{
						coisDamageUpdate.IsEnabled = false;
						coisDamageUpdate.IsVisible = false;
					}
					if(gemsDamageUpdate != null)
					{
						gemsDamageUpdate.IsEnabled = false;
						gemsDamageUpdate.IsVisible = false;
					}
					if(lblDamageUpdate != null)
					{
						lblDamageUpdate.Text = LanguageManager.Instance.GetTextValue("lblTitleGTMMax");	
					}
				break;

			}
			

			if(proDamageLevel != null)
			{
				proDamageLevel.Value = towerUpdate.damage;	
			}
			if(lblDamage != null)
			{
				lblDamage.Text = LanguageManager.Instance.GetTextValue("lblDamageGTM") + " " + damageLbl.ToString();	
			}
			
			int priceLbl = 0;
			// Switches on towerUpdate.cost directly, the same field the Price getter returns.
			switch(towerUpdate.cost)
			{
				case 0:
					priceLbl = this.towerInit.cost;
					if(coisPriceUpdate)
					{
						coisPriceUpdate.Text = "100";
					}
					if(gemsPriceUpdate)
					{
						gemsPriceUpdate.Text = "2";
					}
					if(lblPriceUpdate)
					{
						lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionGTM");
					}
				break;
				
				case 1:
					priceLbl = this.towerInit.cost - 20;
					if(coisPriceUpdate)
					{
						coisPriceUpdate.Text = "300";
					}
					if(gemsPriceUpdate)
					{
						gemsPriceUpdate.Text = "4";
					}
					if(lblPriceUpdate)
					{
						lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionGTM");
					}
				break;
				
				case 2:
					priceLbl = this.towerInit.cost - 40;
					if(coisPriceUpdate)
					{
						coisPriceUpdate.IsEnabled = false;
						coisPriceUpdate.IsVisible = false;
					}
					if(gemsPriceUpdate)
					{
						gemsPriceUpdate.Text = "8";
					}
					if(lblPriceUpdate)
					{
						lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionGTM");
					}
				break;
				
				case 3:
					priceLbl = this.towerInit.cost - 60;
					if(coisPriceUpdate)
					{
						coisPriceUpdate.IsEnabled = false;
						coisPriceUpdate.IsVisible = false;
					}
					if(gemsPriceUpdate)
					{
						gemsPriceUpdate.Text = "16";
					}
					if(lblPriceUpdate)
					{
						lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionGTM");
					}
				break;
				
				case 4:
					priceLbl = this.towerInit.cost - 80;
					if(coisPriceUpdate)
					{
						coisPriceUpdate.IsEnabled = false;
						coisPriceUpdate.IsVisible = false;
					}
					if(gemsPriceUpdate)
					{
						gemsPriceUpdate.Text = "30";
					}
					if(lblPriceUpdate)
					{
						lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblPriceDescriptionGTM");
					}
				break;
				
				case 5:
					priceLbl = this.towerInit.cost - 100;
					if(coisPriceUpdate)
					{
						coisPriceUpdate.IsEnabled = false;
						coisPriceUpdate.IsVisible = false;
					}
					if(gemsPriceUpdate)
					{
						gemsPriceUpdate.IsEnabled = false;
						gemsPriceUpdate.IsVisible = false;
					}
					if(lblPriceUpdate)
					{
						lblPriceUpdate.Text = LanguageManager.Instance.GetTextValue("lblTitleGTMMinCost");
					}
				break;
			}
			if(proPriceLevel != null)
			{
				proPriceLevel.Value = towerUpdate.cost;	
			}
			if(lblPrice != null)
			{
				// Unlike the Price setter, this has no stray extra semicolon, but the text joins
				// caption and number the same way.
				lblPrice.Text = LanguageManager.Instance.GetTextValue("lblPriceGTM") + priceLbl.ToString();
			}
			
			float radiusLbl = 0;
			// The truncating cast matches the Radius setter, so a fractional level picks the same
			// case in both places.
			switch((int)Radius)
			{
				case 0:
					radiusLbl = this.towerInit.radius;
					if(coisRadiusUpdate != null)
					{
						coisRadiusUpdate.Text = "300";
					}
					if(gemsRadiusUpdate != null)
					{
						gemsRadiusUpdate.Text = "2";
					}
					if(lblRadiusUpdate != null)
					{
						lblRadiusUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusGTM") + " \n + 0.2";
					}
				break;
				
				case 1:
					radiusLbl = this.towerInit.radius + 0.2f;
					if(coisRadiusUpdate != null)
					{
						coisRadiusUpdate.Text = "700";
					}
					if(gemsRadiusUpdate != null)
					{
						gemsRadiusUpdate.Text = "5";
					}
					if(lblRadiusUpdate != null)
					{
						lblRadiusUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusGTM") + "  \n + 0.2";
					}
				break;
				
				case 2:
					radiusLbl = this.towerInit.radius + 0.4f;
					if(coisRadiusUpdate != null)
					{
						coisRadiusUpdate.IsEnabled = false;
						coisRadiusUpdate.IsVisible = false;
					}
					if(gemsRadiusUpdate != null)
					{
						gemsRadiusUpdate.Text = "10";
					}
					if(lblRadiusUpdate != null)
					{
						lblRadiusUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusGTM") + "  \n + 0.2";
					}
				break;
				
				case 3:
					radiusLbl = this.towerInit.radius + 0.6f;
					if(coisRadiusUpdate != null)
					{
						coisRadiusUpdate.IsEnabled = false;
						coisRadiusUpdate.IsVisible = false;
					}
					if(gemsRadiusUpdate != null)
					{
						gemsRadiusUpdate.Text = "15";
					}
					if(lblRadiusUpdate != null)
					{
						lblRadiusUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusGTM") + "  \n + 0.2";
					}
				break;
				
				case 4:
					radiusLbl = this.towerInit.radius + 0.8f;
					if(coisRadiusUpdate != null)
					{
						coisRadiusUpdate.IsEnabled = false;
						coisRadiusUpdate.IsVisible = false;
					}
					if(gemsRadiusUpdate != null)
					{
						gemsRadiusUpdate.Text = "20";
					}
					if(lblRadiusUpdate != null)
					{
						lblRadiusUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusGTM") + "  \n + 0.2";
					}
				break;
				
				case 5:
					radiusLbl = this.towerInit.radius + 1.0f;
					if(coisRadiusUpdate != null)
					{
						coisRadiusUpdate.IsEnabled = false;
						coisRadiusUpdate.IsVisible = false;
					}
					if(gemsRadiusUpdate != null)
					{
						gemsRadiusUpdate.IsEnabled = false;
						gemsRadiusUpdate.IsVisible = false;
					}
					if(lblRadiusUpdate != null)
					{
						lblRadiusUpdate.Text = LanguageManager.Instance.GetTextValue("lblRadiusGTMMAX");
					}
				break;
			}
			if(proRadiusLevel != null)
			{
				proRadiusLevel.Value = towerUpdate.radius;	
			}
			if(lblRadius != null)
			{
                lblRadius.Text = LanguageManager.Instance.GetTextValue("lblRadiusGTM") + " " + radiusLbl.ToString();
			}
			
			float shootDelayLbl = 0;
			// The truncating cast matches the ShootDelay setter, so both paths show the same delay
			// for a level.
			switch((int)ShootDelay)
			{
				case 0:
					shootDelayLbl = this.towerInit.shootDelay;
					if(coisShootUpdate != null)
					{
						coisShootUpdate.Text = "200";
					}
					if(gemsShootUpdate != null)
					{
						gemsShootUpdate.Text = "2";
					}
					if(lblShootUpdate != null)
					{
						lblShootUpdate.Text =  LanguageManager.Instance.GetTextValue("lblShotDelayGTM") + " \n -0.05";
					}
				break;
				
				case 1:
					shootDelayLbl = this.towerInit.shootDelay - 0.05f;
					if(coisShootUpdate != null)
					{
						coisShootUpdate.Text = "500";
					}
					if(gemsShootUpdate != null)
					{
						gemsShootUpdate.Text = "5";
					}
					if(lblShootUpdate != null)
					{
						lblShootUpdate.Text =  LanguageManager.Instance.GetTextValue("lblShotDelayGTM") + " \n -0.05";
					}
				break;
				
				case 2:
					shootDelayLbl = this.towerInit.shootDelay - 0.1f;
					if(coisShootUpdate != null)
					{
						coisShootUpdate.IsEnabled = false;
						coisShootUpdate.IsVisible = false;
					}
					if(gemsShootUpdate != null)
					{
						gemsShootUpdate.Text = "10";
					}
					if(lblShootUpdate != null)
					{
						lblShootUpdate.Text =  LanguageManager.Instance.GetTextValue("lblShotDelayGTM") + " \n -0.05";
					}
				break;
				
				case 3:
					shootDelayLbl = this.towerInit.shootDelay - 0.15f;
					if(coisShootUpdate != null)
					{
						coisShootUpdate.IsEnabled = false;
						coisShootUpdate.IsVisible = false;
					}
					if(gemsShootUpdate != null)
					{
						gemsShootUpdate.Text = "15";
					}
					if(lblShootUpdate != null)
					{
						lblShootUpdate.Text =  LanguageManager.Instance.GetTextValue("lblShotDelayGTM") + " \n -0.05";
					}
				break;
				
				case 4:
					shootDelayLbl = this.towerInit.shootDelay - 0.2f;
					if(coisShootUpdate != null)
					{
						coisShootUpdate.IsEnabled = false;
						coisShootUpdate.IsVisible = false;
					}
					if(gemsShootUpdate != null)
					{
						gemsShootUpdate.Text = "20";
					}
					if(lblShootUpdate != null)
					{
						lblShootUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayGTM") + " \n -0.05";
					}
				break;
				
				case 5:
					shootDelayLbl = this.towerInit.shootDelay - 0.25f;
					if(coisShootUpdate != null)
					{
						coisShootUpdate.IsEnabled = false;
						coisShootUpdate.IsVisible = false;
					}
					if(gemsShootUpdate != null)
					{
						gemsShootUpdate.IsEnabled = false;
						gemsShootUpdate.IsVisible = false;
					}
					if(lblShootUpdate != null)
					{
						lblShootUpdate.Text = LanguageManager.Instance.GetTextValue("lblShotDelayGTMMAX");
					}
				break;
			}
			if(proShootDelayLevel != null)
			{
				proShootDelayLevel.Value = towerUpdate.shootDelay;	
			}
			if(lblShootDelay != null)
			{
				lblShootDelay.Text = LanguageManager.Instance.GetTextValue("lblShotDelayGTM") + " " + shootDelayLbl.ToString();
			}
		}
		
	/// <summary>
	/// Re-enables and re-shows all eight purchase buttons. The setters only ever hide them, so
	/// without this call a tower shown after one with higher levels would keep those buttons
	/// hidden. Button texts are left as they are. Unlike the setters, every button is used directly
	/// here, so all eight must be assigned.
	/// </summary>
	public void ResetShopButton()
	{
		if(!coisDamageUpdate.IsEnabled)
		{
			coisDamageUpdate.IsEnabled = true;	
		}
		if(!gemsDamageUpdate.IsEnabled)
		{
			gemsDamageUpdate.IsEnabled = true;	
		}
		if(!coisPriceUpdate.IsEnabled)
		{
			coisPriceUpdate.IsEnabled = true;	
		}
		if(!gemsPriceUpdate.IsEnabled)
		{
			gemsPriceUpdate.IsEnabled = true;	
		}
		if(!coisRadiusUpdate.IsEnabled)
		{
			coisRadiusUpdate.IsEnabled = true;	
		}
		if(!gemsRadiusUpdate.IsEnabled)
		{
			gemsRadiusUpdate.IsEnabled = true;	
		}
		if(!coisShootUpdate.IsEnabled)
		{
			coisShootUpdate.IsEnabled = true;	
		}
		if(!gemsShootUpdate.IsEnabled)
		{
			gemsShootUpdate.IsEnabled = true;	
		}
		
		// Visibility is restored in a second pass because the setters clear IsEnabled and
		// IsVisible together, and both must be set back for a button to work again.
		if(!coisDamageUpdate.IsVisible)
		{
			coisDamageUpdate.IsVisible = true;
				
		}
		if(!gemsDamageUpdate.IsVisible)
		{
			gemsDamageUpdate.IsVisible = true;
			
		}
		if(!coisPriceUpdate.IsVisible)
		{
			coisPriceUpdate.IsVisible = true;
			
		}
		if(!gemsPriceUpdate.IsVisible)
		{
			gemsPriceUpdate.IsVisible = true;
				
		}
		if(!coisRadiusUpdate.IsVisible)
		{
			coisRadiusUpdate.IsVisible = true;
			
		}
		if(!gemsRadiusUpdate.IsVisible)
		{
			gemsRadiusUpdate.IsVisible = true;
				
		}
		if(!coisShootUpdate.IsVisible)
		{
			coisShootUpdate.IsVisible = true;
			
		}
		if(!gemsShootUpdate.IsVisible)
		{
			gemsShootUpdate.IsVisible = true;
		}
	}
}
