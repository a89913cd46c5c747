using UnityEngine;

/// <summary>
/// The player's wallet. Coins and gems live only in PlayerPrefs ("Coins", "Gems"): nothing is
/// cached here, because DfManagerInGame.ShopCoins/ShopGems and ShopBread change the same keys.
/// </summary>
public class Shop : MonoBehaviour {

	public int Coins {
		get { return PlayerPrefs.GetInt("Coins"); }
		set { PlayerPrefs.SetInt("Coins", value); }
	}

	public int Gems {
		get { return PlayerPrefs.GetInt("Gems"); }
		set { PlayerPrefs.SetInt("Gems", value); }
	}

	// Rewards (Facebook share, invite, screenshot).
	public void AddCoins(int coins){
		Coins += coins;
	}
}
