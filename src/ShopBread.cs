/*
 * Sells bread for coins. Awake finds the scene's DfManagerInGame, reads the saved coin balance
 * from PlayerPrefs once and shows it in the shop label. Each AddBread method then checks that
 * cached balance against its price, deducts the price, saves the balance back and adds food to the
 * manager. The three methods differ only in price and amount: 150, 300 or 450 coins buys 1000,
 * 2000 or 3000 food. Each one plays a click sound and shows a message on the manager's info label,
 * whether or not the purchase succeeds.
 */
using UnityEngine;
using System;

public class ShopBread : MonoBehaviour {
	DfManagerInGame gManager;
	private dfLabel info;
	/// <summary>
	/// The coin balance is kept here for the shop's lifetime. Purchases subtract from this copy and
	/// write it to PlayerPrefs, so the key is not read again after Awake.
	/// </summary>
	private int pPrefsCoins, pPrefsGems;

	public dfLabel shopCoins;

	void Awake(){
		gManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
		info = gManager.lblInfo;
		pPrefsCoins = PlayerPrefs.GetInt ("Coins");
		pPrefsGems = PlayerPrefs.GetInt ("Gems");
		shopCoins.Text = pPrefsCoins.ToString ();

	}

	public void AddBread1(){
		if (gManager == null) {
			gManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;		
		}
		gManager.CameraAudio.PlayEffect ("Click");
		// A balance equal to the price is enough: 150 coins buys the bread and leaves 0.
		if (pPrefsCoins >= 150) {

			pPrefsCoins = pPrefsCoins - 150;
			PlayerPrefs.SetInt("Coins", pPrefsCoins);
			shopCoins.Text = pPrefsCoins.ToString();

			gManager.Food += 1000;
			if (info != null) {
				info.Text = String.Format ("You got {0} food.", "1000");
				info.GetComponent<dfTweenFloat> ().Play ();
			}
		} else {
			info.Text = "You dont have enough coins \n to add bread!";
			info.GetComponent<dfTweenFloat> ().Play ();
		}
	}

	public void AddBread2(){

		if (gManager == null) {
			gManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;		
		}
		gManager.CameraAudio.PlayEffect ("Click");
		if (pPrefsCoins >= 300) {

			pPrefsCoins = pPrefsCoins - 300;
			PlayerPrefs.SetInt("Coins", pPrefsCoins);
			shopCoins.Text = pPrefsCoins.ToString();

			gManager.Food += 2000;
			if (info != null) {
				info.Text = String.Format ("You got {0} food.", "2000");
				info.GetComponent<dfTweenFloat> ().Play ();
			}
		} else {
			info.Text = "You dont have enough coins \n to add bread!";
			info.GetComponent<dfTweenFloat> ().Play ();
		}
	}

	public void AddBread3(){
		if (gManager == null) {
			gManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;		
		}
		gManager.CameraAudio.PlayEffect ("Click");
		if (pPrefsCoins >= 450) {

			pPrefsCoins = pPrefsCoins - 450;
			PlayerPrefs.SetInt("Coins", pPrefsCoins);
			shopCoins.Text = pPrefsCoins.ToString();

			gManager.Food += 3000;
			if (info != null) {
				info.Text = String.Format ("You got {0} food.", "3000");
				info.GetComponent<dfTweenFloat> ().Play ();
			}
		} else {
			info.Text = "You dont have enough coins \n to add bread!";
			info.GetComponent<dfTweenFloat> ().Play ();
		}
	}


}
