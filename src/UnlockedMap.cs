/*
 * Shows one map button on the map-select screen for the side being played. Each side's
 * unlocked-map count is kept in PlayerPrefs and defaults to 1. Setting the count also logs an
 * UnlockedMaps event to Flurry. CheckMap hides maps beyond the count, animates and focuses the
 * newest one, and shows its saved star rating. A click passes this side's map number to the
 * DfManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UnlockedMap : MonoBehaviour {
	
	private DfManager dfManager;
	private int unlockedMapsOrc;
	private int unlockedMapsHuman;
	public int mapNumberHuman;
	public int mapNumberOrc;
	public dfSprite star1;
	public dfSprite star2;
	public dfSprite star3;
	private static Dictionary<string, int > kp;
	public int UnlockedMapsHuman {
		get {
			// The first read stores the default of 1, so the key exists from then on.
			if(PlayerPrefs.HasKey("UnlockedMapsHuman")){
				unlockedMapsHuman = PlayerPrefs.GetInt("UnlockedMapsHuman");
			}else{
				PlayerPrefs.SetInt("UnlockedMapsHuman", 1);
				unlockedMapsHuman = 1;
			}
			return unlockedMapsHuman;
		}
		set {
			unlockedMapsHuman = value;
			PlayerPrefs.SetInt("UnlockedMapsHuman", unlockedMapsHuman);
			Hashtable hashtable = new Hashtable();
			hashtable.Add("Unlocked", unlockedMapsHuman);
			hashtable.Add("Rasa", "Human");
			FlurryManager.logEvent("UnlockedMaps", hashtable);
		}
	}
	public int UnlockedMapsOrc {
		get {
			if(PlayerPrefs.HasKey("UnlockedMapsOrc")){
				unlockedMapsOrc = PlayerPrefs.GetInt("UnlockedMapsOrc");
			}else{
				PlayerPrefs.SetInt("UnlockedMapsOrc", 1);
				unlockedMapsOrc = 1;
			}
			return unlockedMapsOrc;
		}
		set {
			unlockedMapsOrc = value;
			PlayerPrefs.SetInt("UnlockedMapsOrc", unlockedMapsOrc);
			Hashtable hashtable = new Hashtable();
			hashtable.Add("Unlocked", unlockedMapsOrc);
			hashtable.Add("Rasa", "Orc");
			FlurryManager.logEvent("UnlockedMaps", hashtable);
		}
	}
	void Start () {
		dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;
		CheckMap();
	}


	public void CheckMap(){
		// The tween is stopped first, so on a repeated CheckMap it plays again only if this is
		// still the newest map. The dfTweenFloat and dfButton must sit on this same object.
		dfTweenFloat animation = transform.GetComponent<dfTweenFloat>();
		animation.Stop();
		dfButton button = transform.GetComponent<dfButton>();
		// Receives the star value for this map from the lookup below; ShowStar treats null or any
		// value it does not recognise as no stars.
		object KP = string.Empty;
		if(dfManager.Human){
			// Example: with 3 human maps unlocked, maps 1 to 3 are shown at full opacity, map 3
			// also animates and takes focus, and map 4 is hidden.
			if(mapNumberHuman <= UnlockedMapsHuman){
				button.IsVisible = true;	
				button.Opacity = 1f;

			}else{
				button.IsVisible = false;
			}
			if(mapNumberHuman == UnlockedMapsHuman){
				animation.Play();
				button.Focus();
			}
			dfManager.stars.TryGetValue("level"+mapNumberHuman , out KP);
		}else{
			if(mapNumberOrc <= UnlockedMapsOrc){
				button.IsVisible = true;
				button.Opacity = 1f;
			}else{
				button.IsVisible = false;
			}
			if(mapNumberOrc == UnlockedMapsOrc){
				button.Focus();
				animation.Play();
			}
			// Orc map n is level 11-n, and the stars are saved by level.
			dfManager.stars.TryGetValue("level"+(11-mapNumberOrc) , out KP);
		}
		ShowStar(KP);
	}
	/// <summary>
	/// Sends the side's own map number, not the level number that stars are saved under.
	/// </summary>
	void OnClick(){
		if(dfManager.Human){
			dfManager.SetMapStory(mapNumberHuman);
		}else{

			dfManager.SetMapStory(mapNumberOrc);
		}
	}
	void ShowStar(object number){
		// Values are compared as text, so both 2 and "2" match. Each check starts from no stars,
		// so the stars of the other side do not stay on; anything other than "1", "2" or "3",
		// including null, shows none.
		star1.IsVisible = star2.IsVisible = star3.IsVisible = false;
		switch (number == null ? string.Empty : number.ToString()) {
			// One star lights only the middle sprite, two light the outer pair, and three light
			// all of them.
			case "1":
				star2.IsVisible = true;
				break;
			case "2":
				star1.IsVisible = true;
				star3.IsVisible = true;
				break;
			case "3":
				star1.IsVisible = true;
				star2.IsVisible = true;
				star3.IsVisible = true;
				break;
			default:
				star1.IsVisible = false;
				star2.IsVisible = false;
				star3.IsVisible = false;
				break;
		}
	}	
}
