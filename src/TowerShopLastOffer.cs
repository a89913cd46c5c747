/*
 * Drives a last-minute tower offer: shows a tower's stats with fixed offsets in labels and
 * progress bars, and spends one gem to upgrade the tower with this id. Setting InitTower stores
 * the base tower and creates a separate working copy, whose four stats are each set to 5 through
 * the property setters; those setters refresh the bars and labels. TowerMax checks the Shop's gem
 * count, calls PositionHandler.TowerLastOffer and switches the splash text to its continue prompt,
 * or shows a tweened warning when no gem is left.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class TowerShopLastOffer : MonoBehaviour
{
    public int id;
    public dfTabContainer tabContainer;
    public Shop shop;
    public CameraAudio camAudio;
	
    public dfPanel pnlWarning;
    public dfLabel lblWarning;
	
    private InitTower towerInit;
    private InitTower towerUpdate;
	
    public dfLabel lblDamage;
    public dfLabel lblPrice;
    public dfLabel lblShootDelay;
    public dfLabel lblRadius;
	
    public dfProgressBar proDamageLevel;
    public dfProgressBar proPriceLevel;
    public dfProgressBar proRadiusLevel;
    public dfProgressBar proShootDelayLevel;
    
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

    public InitTower InitTower
    {
        get { return towerInit; }
        set
        {
            towerInit = value;
            // towerInit is assigned first and towerUpdate created next because each setter below
            // writes towerUpdate and reads towerInit for its label.
            towerUpdate = new InitTower();
            Damage = 5;
            Price = 5;
            Radius = 5;
            ShootDelay = 5;
        }
    }
	 
    public void Start()
    {
        CamAudio = FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
        if (shop == null)
        {
            shop = FindObjectOfType(typeof(Shop)) as Shop;
        }
    }
    
	public int Damage
    {
        get
        {
            // All four stat properties read and write towerUpdate, so InitTower must be set before
            // any of them is used.
            return towerUpdate.damage;
        }
        set
        {
            towerUpdate.damage = value;
            
			if (proDamageLevel != null)
            {
                proDamageLevel.Value = towerUpdate.damage;
            }
            if (lblDamage != null)
            {
                // The bar shows the working value while the label shows base damage plus 16; a
                // base of 20 reads as the localized prefix followed by 36.
                lblDamage.Text = string.Format(LanguageManager.Instance.GetTextValue("lblDamageFootman") + " {0}", (towerInit.damage + 16));
            }
        }

    }
    
	public int Price
    {
        get
        {
            return towerUpdate.cost;
        }
        set
        {
            towerUpdate.cost = value;
            
			if (proPriceLevel != null)
            {
                proPriceLevel.Value = towerUpdate.cost;
            }
            if (lblPrice != null)
            {
                // The price label shows base cost minus 160; a base of 400 reads 240.
                lblPrice.Text = string.Format(LanguageManager.Instance.GetTextValue("lblPriceFootman") + " {0}", (towerInit.cost-160));
            }
        }

    }
    
	public float Radius
    {
        get
        {
            return towerUpdate.radius;
        }
        set
        {
            towerUpdate.radius = value;
            
			if (proRadiusLevel != null)
            {
                proRadiusLevel.Value = towerUpdate.radius;
            }
            if (lblRadius != null)
            {
                // The radius label adds 1 to the base radius; a base of 4 reads 5.
                lblRadius.Text = string.Format(LanguageManager.Instance.GetTextValue("lblLastMinuteOfferRadius") + " {0}", (towerInit.radius + 1));
            }
        }

    }
    
	public float ShootDelay
    {
        get
        {
            return towerUpdate.shootDelay;
        }
        set
        {
            towerUpdate.shootDelay = value;
            
			if (proShootDelayLevel != null)
            {
                proShootDelayLevel.Value = towerUpdate.shootDelay;
            }
            if (lblShootDelay != null)
            {
                // The charge-speed label subtracts 1 from the base shootDelay; a base of 3 reads
                // 2.
                lblShootDelay.Text = string.Format(LanguageManager.Instance.GetTextValue("lblLastMinuteOfferChargeSpeed") + " {0}", (towerInit.shootDelay-1));
            }
        }
    }
	
    public void TowerMax()
    { 
        // Looked up here: the offer is bought on the splash after the level has loaded, when the
        // camera found at Start (in the menu) is gone.
        CamAudio = FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
        CamAudio.PlayEffect("Click");
		
        // The upgrade costs one gem. With zero gems the warning text is set and shown, and nothing
        // else changes.
        if (this.Shop.Gems >= 1 )
        {
            this.Shop.Gems--;
			
			//Upgrade one tower
			PositionHandler positionHandler = FindObjectOfType(typeof(PositionHandler)) as PositionHandler;
			if (positionHandler != null)
			{
				positionHandler.TowerLastOffer(id);
			}
			
			SplashScreen spl = FindObjectOfType(typeof(SplashScreen)) as SplashScreen;
            if (spl != null)
            {
                // The offer cleared the splash text, so this puts back the continue prompt once
                // the upgrade is bought.
                spl.ContinueString();
            }
        }
        else
        {
            lblWarning.Text = LanguageManager.Instance.GetTextValue("lblLastMinuteOfferGemsWarning");
            ShowWarning();
        }
    }
	
	private void SaveChanges()
    {
        // Stores fixed stats as JSON, all 5 apart from maxhealth 100. The key is hTower for the
        // human side or oTower otherwise, followed by the id; id 3 on the human side uses hTower3.
        Dictionary<string, string> tower = new Dictionary<string, string>();
        tower.Add("damage", "5");
        tower.Add ("maxhealth", "100");
        tower.Add("cost", "5");
        tower.Add("radius", "5");
        tower.Add("shootDelay", "5");
        tower.Add("id", id.ToString());
		
        if (DfManagerInGame.Human)
        {
            PlayerPrefs.SetString("hTower" + id.ToString(), Json.Serialize(tower));
        }
        else
        {
            PlayerPrefs.SetString("oTower" + id.ToString(), Json.Serialize(tower));
        }
    }
	
	
	private void ShowWarning()
    {
        pnlWarning.IsVisible = true;
        // The panel is made visible first, then its dfTweenFloat component is played.
        dfTweenFloat tween = pnlWarning.GetComponent<dfTweenFloat>();
        tween.Play();
    }

}
