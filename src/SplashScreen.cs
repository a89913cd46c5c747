/*
 * Shows a loading splash with a random picture while a level loads in the background, then offers
 * a random special deal or a continue prompt, and starts the level when clicked. StartSplash
 * begins the load through StartAsync, which feeds load progress into the slider and sets
 * ContinueLevel after a half-second wait. OnClick acts only once that flag is set. The parent
 * object survives the scene change and is destroyed when the level starts. The remaining public
 * methods switch visibility among the upgrades, gems-warning and gems-shop panels.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SplashScreen : MonoBehaviour {
    
	
	private DfManagerInGame dfManagerInGame; 
	
    public dfSlider slider;
    public dfLabel splashText;
    public dfTextureSprite splash;
    private bool ContinueLevel;

    public dfPanel pnlUpgrades;
    public dfSprite upgBackground;
    public dfButton butBack;
    
    public dfPanel pnlGemsWarning;
    public dfPanel pnlGemsShop;

    public int pickedRandomNum;

    public dfPanel[] pnlSpecialOffers;

    public Texture[] randomSplashScreenTexture;

	
	private void Awake()
    {
        // Keeps the whole splash hierarchy alive across the asynchronous scene load; OnClick
        // destroys it once the level starts.
        DontDestroyOnLoad(this.transform.parent.gameObject);
	}
	
    void OnClick()
    {
        // dfManagerInGame is found by StartAsync or OnLevelWasLoaded before this flag can be true,
        // so StartLevel has a target.
        if (ContinueLevel)
        {
            splashText.Opacity = 0f;
            splash.Opacity = 0;
            ContinueLevel = false;
            
			dfManagerInGame.StartLevel();
			Destroy(this.transform.parent.gameObject);
        }
    }

    public void StartSplash(int level)
    {
        // A level of -1 means nothing is shown or loaded.
        if (level != -1)
        {
            // Random.Range with int bounds excludes the upper bound, so the index is always inside
            // a non-empty texture array.
            int index = Random.Range(0, randomSplashScreenTexture.Length);
            splash.GetComponent<dfTextureSprite>().Texture = randomSplashScreenTexture[index];
            
			splashText.Opacity = 1f;
            splash.Opacity = 1;
            StartCoroutine(StartAsync(level));
        }

    }

    public IEnumerator StartAsync(int level)
    {
        AsyncOperation async = Application.LoadLevelAsync(level);
        while (!async.isDone)
        {
            yield return null;
            // async.progress runs from 0 to 1, so the slider fills as the scene loads, updated
            // once per frame.
            slider.Value = async.progress;
        }

        dfManagerInGame = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
		
        // Levels get an offer except level 1 on the human side and level 10 on the other side;
        // those two get the continue prompt and a disabled upgrades panel. Example: gameLevel 3
        // with Human true picks an offer.
        if ((DfManagerInGame.gameLevel != 1 && DfManagerInGame.Human) || (DfManagerInGame.gameLevel != 10 && !DfManagerInGame.Human))
        {
            splashText.Text = string.Empty;
            PickOffer();
        }
        else {
            ContinueString();
            pnlUpgrades.IsEnabled = false;
        }

        // The half-second wait keeps a click made during loading from starting the level at once.
        yield return new WaitForSeconds(0.5f);
        ContinueLevel = true;
    }
	
    void OnLevelWasLoaded()
    {
		if (dfManagerInGame == null)
        {
            dfManagerInGame = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
        }
		
		if (dfManagerInGame != null)
        {
			if (DfManagerInGame.gameLevel > 0)
				{
					// Clicks wait for StartAsync's short delay.
					ContinueLevel = false;
					// LEVEL_MAIN ends up true only when the loaded scene has no DfManagerInGame.
					Constants.LEVEL_MAIN = false;
				}
		}
		else
		{
			Constants.LEVEL_MAIN = true;
		}
        
    }

    public void SplashFromUpgrades()
    {
        pnlUpgrades.IsVisible = false;
    }

    public void ContinueString()
    {
        splashText.Text = LanguageManager.Instance.GetTextValue("lblSplashContinue");
    }

    private void PickOffer()
    {
        // The upper bound is exclusive: with six panels, cases 0 to 5 are reached.
        int index = Random.Range(0, pnlSpecialOffers.Length);
        // The cases differ only in which offer panel they enable. With more than six panels, an
        // index above 5 matches no case and no offer appears.
        switch (index)
        {
            case 0:
                pnlSpecialOffers[0].IsEnabled = true;
                pnlSpecialOffers[0].IsVisible = true;
                upgBackground.IsVisible = true;
                butBack.IsVisible = true;
                pnlUpgrades.Show();
                pnlUpgrades.BringToFront();
                break;
            case 1:
                pnlSpecialOffers[1].IsEnabled = true;
                pnlSpecialOffers[1].IsVisible = true;
                butBack.IsVisible = true;
                upgBackground.IsVisible = true;
                pnlUpgrades.Show();
                pnlUpgrades.BringToFront();
                break;
            case 2:
                pnlSpecialOffers[2].IsEnabled = true;
                pnlSpecialOffers[2].IsVisible = true;
                butBack.IsVisible = true;
                upgBackground.IsVisible = true;
                pnlUpgrades.Show();
                pnlUpgrades.BringToFront();
                break;
            case 3:
                pnlSpecialOffers[3].IsEnabled = true;
                pnlSpecialOffers[3].IsVisible = true;
                butBack.IsVisible = true;
                upgBackground.IsVisible = true;
                pnlUpgrades.Show();
                pnlUpgrades.BringToFront();
                break;
            case 4:
                pnlSpecialOffers[4].IsEnabled = true;
                pnlSpecialOffers[4].IsVisible = true;
                butBack.IsVisible = true;
                upgBackground.IsVisible = true;
                pnlUpgrades.Show();
                pnlUpgrades.BringToFront();
                break;
            case 5:
                pnlSpecialOffers[5].IsEnabled = true;
                pnlSpecialOffers[5].IsVisible = true;
                butBack.IsVisible = true;
                upgBackground.IsVisible = true;
                pnlUpgrades.Show();
                pnlUpgrades.BringToFront();
                break;
        }


    }
	
	/// <summary>
	/// Returns from the gems shop to the upgrades panel, hiding the warning as well.
	/// </summary>
	public void LeaveGemsShop()
    {
        pnlGemsWarning.IsVisible = false;
        pnlGemsShop.IsVisible = false;
        pnlUpgrades.IsVisible = true;
    }
	
    public void HideWarning()
    {
        pnlGemsWarning.IsVisible = false;
        pnlUpgrades.IsVisible = true;
        
    }
	
	/// <summary>
	/// Opens the gems shop in place of the upgrades panel and the warning.
	/// </summary>
	public void GemsShopFromLastOffer()
    {
        pnlUpgrades.IsVisible = false;
        pnlGemsWarning.IsVisible = false;
        pnlGemsShop.IsVisible = true;
    }
}
