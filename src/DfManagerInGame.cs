/*
 * Runs one battle scene: it holds food, soldier and tower counters, drives timed food income,
 * day/night lighting and random weather, and relays the player's stance and target choices to
 * soldiers through its events. Awake reads race and scene index into static fields, links the
 * homes to the player and the AI, and seeds food. StartLevel starts the loops and the AI, shows
 * the start dialog and stops time until StartGame resumes it. Counter setters rerun the quest
 * notifications. Setting Victory ends the match: it grades stars, pays coins or a gem, saves stars
 * and map unlocks to PlayerPrefs and posts kills to the score service.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

public class DfManagerInGame : MonoBehaviour
{
	/// <summary>
	/// Cached copy of the ads flag. The EnableAds getter overwrites it from PlayerPrefs on every
	/// read, so the stored pref is what actually decides.
	/// </summary>
	private bool enableAds = true;

	/// <summary>
	/// Food refunded when sellTower is sold. SellFromUi shows this amount and SellTower adds it to
	/// Food, so both fields must be set before the sell pop-up opens.
	/// </summary>
	[HideInInspector]
	public int sellTowerFood;

	/// <summary>
	/// Tower chosen for selling; SellTower reads its Tower component and does nothing if the object
	/// has none.
	/// </summary>
	[HideInInspector]
	public GameObject sellTower;

	/// <summary>
	/// Opponent controller. Awake gives it the enemy HomeControl and StartLevel starts it with this
	/// manager. Its tower list, live soldier count, Attack flag and towersDestroy feed the music,
	/// retreat, quest and star checks here.
	/// </summary>
	[SerializeField] public AIHandler ai;
	private CameraAudio cAudio;
	private Shop shop;
	private dfPanel panelBars;

	/// <summary>
	/// Both strategy events carry a Transform target. onDefenceAttackChanged gets a home: the
	/// player's own home to fall back, the enemy home to charge. onAttackObject gets any other
	/// object to attack.
	/// </summary>
	public delegate void StrategyChangedDelegate (Transform transf);
	public event StrategyChangedDelegate onDefenceAttackChanged;
	public event StrategyChangedDelegate onAttackObject;

	/// <summary>
	/// Raised once by the Victory setter, after gameOver is set; Awake subscribes
	/// CameraAudio.GameOver to it.
	/// </summary>
	public delegate void GameOverDelegate ();
	public event GameOverDelegate onGameOver;
	/// <summary>
	/// Outcome of the match. It starts true, so quests that require a win show at full opacity
	/// during play. The Victory setter overwrites it before EndOfQuests reads it.
	/// </summary>
	bool victory = true;

	/// <summary>
	/// Raised by the Food setter with the new total after every change, including the starting
	/// amount and each income tick.
	/// </summary>
	public delegate void FoodChangedDelegate (int food);
	public event FoodChangedDelegate onFoodChanged;

	/// <summary>
	/// Raised by the Day setter with true for day and false for night.
	/// </summary>
	public delegate void DayNightDelegate (bool day);
	public event DayNightDelegate onDayNight;
	bool day = true;

	/// <summary>
	/// Raised by the weather code with an event id and true at the event's start or false at its
	/// end: 1 for the fog case, 2 for the kisa case, 3 for the earthquake. The storm and meteor
	/// cases raise nothing.
	/// </summary>
	public delegate void TimeAndAstralDelegate (int idAstralTime, bool startAstralTime);
	public event TimeAndAstralDelegate onTimeOrAstral;

	/// <summary>
	/// Raised from OnCharDied, after the dead object has been removed from every player tower's
	/// range list.
	/// </summary>
	public delegate void CharacterDiedDelegate (GameObject charDied);
	public event CharacterDiedDelegate onCharDied;
	
	/// <summary>
	/// Player's standing towers. AddTowerToAlive puts the townhall at index 0, which
	/// TellMeWhereToGo checks before any other tower.
	/// </summary>
	public List<Tower> allAliveTowers = new List<Tower>();

	public GameObject[] progressBars;
	public AnimationClip[] humanClip;
	public AnimationClip[] orcClip;
	public GameObject constructionSpot;
	public GameObject soldierSpot;

	/// <summary>
	/// Flying creature of the latest trumpet call. dragonCreature and eagleCreature cache one
	/// pooled instance per species, so player and AI calls reuse the right one even though they
	/// share this field.
	/// </summary>
	GameObject trumpetCreature;
	GameObject dragonCreature;
	GameObject eagleCreature;

	/// <summary>
	/// Start and finish markers, found by name on each trumpet call; the creature is placed at the
	/// start and turned to face the finish.
	/// </summary>
	GameObject trumpetCreatureStart;
	GameObject trumpetCreatureStop;
	
	/// <summary>
	/// Static, so it survives scene loads. Awake sets it from the loaded scene's build index, and
	/// every per-level switch in this class keys on values 1 to 10.
	/// </summary>
	public static int gameLevel = 1;
	
	/// <summary>
	/// Current soldier counts per type, as shown on the labels. The Soldier setters count creations
	/// separately in createdSoldier1 to createdSoldier3.
	/// </summary>
	int soldier1, soldier2, soldier3;
	public dfLabel lblAnouncement;
	
	//  CAN VARIABLES
	int createdSoldier1, createdSoldier2, createdSoldier3, enemiesKilled, towersDestroy;
	/// <summary>
	/// Objective flags with plain setters. Awake resets them, and QuestOfLevel reads
	/// mainTowerDestroyed.
	/// </summary>
	bool mainTowerDestroyed, flagDestroyed, enemyFlagDestroyed, sacredSiteDestroyed;
	/// <summary>
	/// Changed through TowerWasBuilt and TowerWasMaxUpgrade, so each change reruns the quest
	/// notification check.
	/// </summary>
	int towersBuild, towersMaxUpgrade;
	//  -----------------------------

	int food;

	/// <summary>
	/// Quest pop-up portrait, looked up by name in Awake. ShowQuestNotification swaps its texture
	/// and slides it in and out with two tweens.
	/// </summary>
	public dfTextureSprite questPicoka;
	public dfTweenVector3 picokaShow, picokaHide;

	#region RACE
	/// <summary>
	/// Backing field for Human. It is static, so the race also persists in memory across scenes,
	/// besides in the Race pref.
	/// </summary>
	static bool human;

	public dfSprite btnAttack;
	/// <summary>
	/// Stance flag used when choosing soldier targets. Home.Attack separately holds the stance the
	/// player picked with the button.
	/// </summary>
	public bool attack;
	
	/// <summary>
	/// Rally targets of each side, passed to onDefenceAttackChanged, StartControl and the AI's
	/// AttackEnemyHome.
	/// </summary>
	public Transform humanHome, orcHome;

	/// <summary>
	/// Player's HomeControl, chosen in Awake by tag according to race.
	/// </summary>
	HomeControl myHome;
	#endregion //RACE

	#region UI
	//Panels
	public dfPanel pnlUI, pnlPause, pnlQuest;
	//For Victory
	dfWebSprite webGameOver;
	public dfLabel lblVictory;
	public dfButton btnShare, btnInvite, btnFb, btnTrumpet, btnBoss;
	
	// Sell pop-up
	public dfPanel pnlConfirmation, pnlSell, pnlCantClickOnHud, pnlStartDialog, pnlBread;
	public dfLabel lblSell;

	public GameObject pnlCameraControl;

	#region StartDialog
	/// <summary>
	/// Set true in StartLevel. StartGame closes the start dialog only when this is true.
	/// </summary>
	private bool canClick;
	/// <summary>
	/// Page counter of the multi-page start dialog in human level 9. ThirdLevel advances it, and
	/// StartGame closes the dialog once it reaches 4.
	/// </summary>
	private int timesClicked;
	#endregion //StartDialog

	public dfPanel pnlHumanDialog, pnlOrcDialog, pnlAllyDialog;
	public dfLabel lblHumanText, lblOrcText, lblAllyDialog;

	public dfLabel lblSoldier1, lblSoldier2, lblSoldier3;
	
	#endregion //UI

	#region QUESTS
	/// <summary>
	/// Cache of the Difficulty pref; the getter reloads it on every read.
	/// </summary>
	int difficulty;

	public dfLabel lblQuest1;
	public dfLabel lblQuest2;
	public dfLabel lblQuest3;
	public dfLabel lblQuest4;
	public dfLabel lblQuest5;
	#endregion //QUESTS

	/// <summary>
	/// Static end-of-match flag. StartLevel clears it and the Victory setter sets it; the food,
	/// day/night and weather loops stop at their next check of it.
	/// </summary>
	public static bool gameOver;

	#region FOOD
	// Food label
	public dfLabel lblFood;
	#endregion //FOOD

	#region MATERIALS
	/// <summary>
	/// Materials whose _Brightness the day/night fade animates. StartLevel resets them to full
	/// brightness at the start of a match.
	/// </summary>
	public Material[] decal8Materials;
	public GameObject dustGO;
	#endregion //MATERIALS

	// Tower events, projectiles
	public TowerEvents[] tEvents;

	/// <summary>
	/// Per-scene guards, so each social reward is paid at most once per scene, on top of the
	/// persistent PlayerPrefs flags checked in AwardPlayerFacebook.
	/// </summary>
	public bool fbShared;
	public bool fbInvited;
	public bool fbScreenshotted;
	public dfPanel pnlTrumpet;
	public dfLabel lblInfo;
	/// <summary>
	/// A single enumerator for the repeating kisa sound. It is built once in Awake, started by the
	/// kisa weather case and stopped again at that case's end.
	/// </summary>
	private IEnumerator kisaSound;
	/// <summary>
	/// Stored user email, read in Awake. It is the prefix of the per-player kill keys used by
	/// Killed.
	/// </summary>
	public string playerId = string.Empty;
	/// <summary>
	/// One flag per quest slot, five in all. CheckIfQuestIsCompleated sets a slot when its goal is
	/// met, so each notification shows only once per scene.
	/// </summary>
	private bool[] girlsCalledArray = new bool[5];

	#region Properties
	// Enable/disable ads
	public bool EnableAds
	{
		// Reads the EnableAds pref on every access. A value of 1 means on; any other value, or a
		// missing key (GetInt then returns 0), means off.
		get
		{
			if (PlayerPrefs.GetInt("EnableAds") == 1)
			{
				enableAds = true;
			}
			else
			{
				enableAds = false;
			}
			return enableAds;
		}
		// Persists the flag as 1 or 0, so later reads and later scenes see the change.
		set
		{
			enableAds = value;
			PlayerPrefs.SetInt("EnableAds", value ? 1 : 0);
		}
	}

	/// <summary>
	/// Player's race, where true means humans. The setter writes the Race pref (1 human, 0 orc)
	/// that Awake reads back in the next scene.
	/// </summary>
	public static bool Human
	{
		get
		{
			return human;
		}
		set
		{
			human = value;
			if(human )
			{
				PlayerPrefs.SetInt("Race",1);
			}else
			{
				PlayerPrefs.SetInt("Race",0);
			}
		}
	}

	bool loggedIn;

	public bool LoggedIn
	{
		// The logged-in state comes from the LoggedIn pref on every read. It gates both
		// leaderboard posts.
		get
		{
			if(PlayerPrefs.GetInt("LoggedIn") == 1)
			{
				loggedIn = true;
			}else
			{
				loggedIn = false;
			}
			return loggedIn;
		}
		set
		{
			loggedIn = value;
		}
	}
	int playerScore;
	int killed;

	/// <summary>
	/// Lifetime kill total stored per player. When playing orcs it lives in playerId+HumansKilled;
	/// when playing humans it lives in playerId+OrcsKilled. The getter keeps the last cached value
	/// if the key is missing, and the setter writes straight to PlayerPrefs.
	/// </summary>
	public int Killed
	{
		get
		{
			if(!Human)
			{
				if(PlayerPrefs.HasKey(playerId+"HumansKilled"))
				{
					killed = PlayerPrefs.GetInt(playerId+"HumansKilled");
				}
				Debug.Log("Ubijeno neprijatelja pre ubistva sledeceg "+killed);
				
			}else
			{
				if(PlayerPrefs.HasKey(playerId+"OrcsKilled"))
				{
					killed = PlayerPrefs.GetInt(playerId+"OrcsKilled");
				}
				Debug.Log("Ubijeno neprijatelja pre ubistva sledeceg "+killed);
			}
			return killed;
		}
		set 
		{
			killed = value;
			if(!Human)
			{
				PlayerPrefs.SetInt(playerId+"HumansKilled",killed);
				Debug.Log("Ubijeno neprijatelja posle ubistva "+killed);
			}else
			{
				PlayerPrefs.SetInt(playerId+"OrcsKilled",killed);
				Debug.Log("Ubijeno neprijatelja posle ubistva "+killed);
			}
		}
	}

	public int Difficulty
	{
		get
		{
			// A missing key defaults to 1. Values 1 to 3 decide how many quests are shown, checked
			// and graded.
			difficulty = PlayerPrefs.GetInt("Difficulty",1);
			return difficulty;
		}
		set
		{
			difficulty = value;
		}
	}

	public bool Day 
	{ 
		get
		{
			return day;
		} 
		// Setting Day starts the brightness fade (except on level 3) and then raises onDayNight.
		// The fade runs as a coroutine, so listeners hear the change before the lighting has
		// finished moving.
		set
		{
			day=value;
			if(gameLevel != 3)
			StartCoroutine(StartDayNight(value));		
			if(onDayNight != null)
			{
				onDayNight(value);
			}
		} 
	}

	public int Food 
	{ 
		get
		{
			return food;
		} 
		// Stores the value as given, refreshes lblFood and raises onFoodChanged. lblFood must be
		// assigned before the first set, which already happens in Awake through FoodByLevel.
		set
		{
			food=value;
			lblFood.Text = food.ToString(); 
			if(onFoodChanged != null)
			{
				onFoodChanged(food);
			}
		} 
	}

	/// <summary>
	/// Setting Victory ends the match, and the order matters. The score post and screenshot start
	/// first, gameOver stops the loops, onGameOver fires, and only then is victory stored, before
	/// EndOfQuests reads it to grade the quests.
	/// </summary>
	public bool Victory
	{
		set
		{
			// Posts this match's kill count (EnemyWasKilled at this moment) added to the server's
			// total, but only when logged in.
			if(LoggedIn)
			StartCoroutine(SendMyScoreKillsToLeaderboard(EnemyWasKilled));
			StartCoroutine(FBholder.TakeScreenShot());
			gameOver = true;
			if(onGameOver != null)
			{
				onGameOver();
			}
			victory = value;
			string msgTmp1 = " ";
			
			// Everything below depends on a dfWebSprite in the scene: star grading, rewards, map
			// unlocking, the end screen and the ad. Without one, only the steps above run.
			webGameOver = FindObjectOfType(typeof(dfWebSprite)) as dfWebSprite;
			if(webGameOver != null)
			{
				if(victory)
				{
					// Ovde se racuna koliko je zvezda prosao nivo - max 3
					int numberOfStart = EndOfQuests();
					// The victory texture is added as a prefab child of the web sprite, centred
					// with proportional anchoring, and drawn in front with ZOrder 1.
					dfTextureSprite texLooseVic = webGameOver.AddPrefab(Resources.Load("Texture/texVictory") as GameObject) as dfTextureSprite;
					texLooseVic.Anchor = dfAnchorStyle.CenterHorizontal | dfAnchorStyle.CenterVertical | dfAnchorStyle.Proportional;
					texLooseVic.ZOrder = 1;



					dfSprite tmp1, tmp2, tmp3;
					// The reward text matches what EndOfQuests paid: 1 star is 100 coins, 2 stars
					// 200 coins, 3 stars 1 gem. For 0 stars no star sprite is made visible.
					switch(numberOfStart)
					{
						case 1:
							tmp1 = texLooseVic.Find("1") as dfSprite;
							tmp1.IsVisible = true;
							msgTmp1 = "100 "+LanguageManager.Instance.GetTextValue("lblVictoryAnoucementCoins");
							break;
						case 2:
							tmp1 = texLooseVic.Find("1") as dfSprite;
							tmp2 = texLooseVic.Find("2") as dfSprite;
							tmp1.IsVisible = true;
							tmp2.IsVisible = true;
							msgTmp1 = "200 "+LanguageManager.Instance.GetTextValue("lblVictoryAnoucementCoins");
							break;
						case 3:
							tmp1 = texLooseVic.Find("1") as dfSprite;
							tmp2 = texLooseVic.Find("2") as dfSprite;
							tmp3 = texLooseVic.Find("3") as dfSprite;
							msgTmp1 = "1 "+""+LanguageManager.Instance.GetTextValue("lblVictoryAnoucementGems");
							
							tmp1.IsVisible = true;
							tmp2.IsVisible = true;
							tmp3.IsVisible = true;
							break;
					}
					
					// Unlocks the next map after any win, even one graded at zero stars.
					LevelProgressing();
					
					webGameOver.IsVisible = true;
					// With stars, the label joins the stars text, the reward (for example "100"
					// and the coins word) and the second stars text. With none, it shows the plain
					// victory text.
					if(numberOfStart > 0)
					{
						lblVictory.Text = string.Format(LanguageManager.Instance.GetTextValue("lblVictoryAnoucementStars")+" {0}! "+LanguageManager.Instance.GetTextValue("lblVictoryAnoucementStars2"),msgTmp1);
					}
					else
					{
						lblVictory.Text = LanguageManager.Instance.GetTextValue("lblVictoryAnoucement");
					}
					// After a win the Facebook button hides while invite and share are shown;
					// after a defeat all three hide.
					btnFb.Hide();
					btnInvite.Show();
					btnShare.Show();
					// Fades the end panel in when it carries a float tween, otherwise shows it at
					// full opacity at once.
					var tween3 = webGameOver.GetComponent<dfTweenFloat>();
					if(tween3 != null)
					{
						tween3.Play();
					}
					else
					{
						webGameOver.Opacity = 1;
					}
					
					PlayVictory();
				}
				else
				{
					
					// A defeat shows the defeat texture and the defeat movie only. Grading,
					// unlocking and rewards are skipped.
					dfTextureSprite texLooseVic = webGameOver.AddPrefab(Resources.Load("Texture/texDefeat") as GameObject) as dfTextureSprite;
					texLooseVic.Anchor = dfAnchorStyle.CenterHorizontal | dfAnchorStyle.CenterVertical | dfAnchorStyle.Proportional;
					texLooseVic.ZOrder = 1;
					webGameOver.IsVisible = true;
					lblVictory.Hide();
					btnFb.Hide();
					btnInvite.Hide();
					btnShare.Hide();
					var tween3 = webGameOver.GetComponent<dfTweenFloat>();
					if(tween3 != null)
					{
						tween3.Play();
					}
					else
					{
						webGameOver.Opacity = 1;
					}
					PlayDefeat();
				}
				// The HUD is hidden in both outcomes.
				pnlUI.Hide();
				if(EnableAds)
				{
					// Random.Range(0,10) returns 0 to 9, so the video and in-app ad modules each
					// load about half of the time.
					int r1 = Random.Range(0,10);
					if(r1<5)
					{
						AppTrackerAndroid.loadModule("video");
					}
					else
					{
						AppTrackerAndroid.loadModule("inapp");
					}
				}
			}	
		}
	}

	/// <summary>
	/// Advances the unlocked-map counter only when the won level is the newest one. Humans count
	/// up: with UnlockedMapsHuman at 3, winning level 3 stores 4, while replaying level 2 changes
	/// nothing. Orcs play from level 10 downwards: with UnlockedMapsOrc at 1 the newest level is
	/// 11-1=10, and winning it stores 2, which makes level 9 the next one.
	/// </summary>
	void LevelProgressing()
	{
		
		if(human)
		{
			int help1=PlayerPrefs.GetInt("UnlockedMapsHuman");
			if(gameLevel == help1)
			{
				help1++;
				PlayerPrefs.SetInt("UnlockedMapsHuman",help1);
			}
		}
		else
		{
			int help1=PlayerPrefs.GetInt("UnlockedMapsOrc");
			if(gameLevel == 11-help1)
			{
				help1++;
				PlayerPrefs.SetInt("UnlockedMapsOrc",help1);
			}
		}
	}

	/// <summary>
	/// Raising the count also bumps createdSoldier1, so that counter records creations while
	/// soldier1 tracks soldiers alive. Lowering the count leaves createdSoldier1 alone. Every set
	/// refreshes the label and reruns the quest check. Example: 3 to 4 adds one creation; 4 to 3
	/// adds none.
	/// </summary>
	public int Soldier1
	{
		get
		{
			return soldier1;
		}
		set
		{
			if(value > soldier1)
				createdSoldier1++;
			soldier1 = value;
			lblSoldier1.Text = soldier1.ToString();
			CheckIfQuestIsCompleated();
		}
	}
	/// <summary>
	/// Same scheme as Soldier1, counting creations in createdSoldier2.
	/// </summary>
	public int Soldier2
	{
		get
		{
			return soldier2;
		}
		set
		{
			if(value > soldier2)
				createdSoldier2++;
			soldier2 = value;
			lblSoldier2.Text = soldier2.ToString();
			CheckIfQuestIsCompleated();
		}
	}
	/// <summary>
	/// Same scheme as Soldier1, counting creations in createdSoldier3.
	/// </summary>
	public int Soldier3
	{
		get
		{
			return soldier3;
		}
		set
		{
			if(value > soldier3)
				createdSoldier3++;
			soldier3 = value;
			lblSoldier3.Text = soldier3.ToString();
			CheckIfQuestIsCompleated();
		}
	}

	/// <summary>
	/// Each tower counter stores the value and reruns CheckIfQuestIsCompleated. That check uses
	/// exact equality, so a notification fires on the set where the counter reaches its target.
	/// </summary>
	public int TowerWasBuilt
	{
		get {return towersBuild;}
		set 
		{
			towersBuild = value; CheckIfQuestIsCompleated();
		}
	}
	public int TowerWasMaxUpgrade
	{
		get {return towersMaxUpgrade;}
		set 
		{
			towersMaxUpgrade = value; CheckIfQuestIsCompleated();
		}
	}
	/// <summary>
	/// Enemies killed this match; it is also the amount posted to the leaderboard when the match
	/// ends.
	/// </summary>
	public int EnemyWasKilled
	{
		get {return enemiesKilled;}
		set 
		{
			enemiesKilled = value; CheckIfQuestIsCompleated();
		}
	}
	public int TowerWasDestroyed
	{
		get {return towersDestroy;}
		set 
		{
			towersDestroy = value; CheckIfQuestIsCompleated();
		}
	}
	public bool MainTowerDestroyed
	{
		get {return mainTowerDestroyed;}
		set {mainTowerDestroyed = value;}
	}
	public bool FlagDestroyed
	{
		get {return flagDestroyed;}
		set {flagDestroyed = value;}
	}
	public bool EnemyFlagDestroyed
	{
		get {return enemyFlagDestroyed;}
		set {enemyFlagDestroyed = value;}
	}
	public bool SacredSiteDestroyed
	{
		get {return sacredSiteDestroyed;}
		set {sacredSiteDestroyed = value;}
	}

	public CameraAudio CameraAudio
	{
		get { return cAudio; }
		set { cAudio = value; }
	}

	public HomeControl Home
	{
		get { return myHome;}
		set {myHome = value;}
	}

	public dfPanel GUI
	{
		get {return panelBars;}
		set {panelBars=value;}
	}

	/// <summary>
	/// The wallet lives only in PlayerPrefs. ShopGems++ reads the pref, adds one and writes it back
	/// in a single statement.
	/// </summary>
	public int ShopGems
	{
		get
		{
			return PlayerPrefs.GetInt("Gems");
		}
		set
		{
			PlayerPrefs.SetInt("Gems",value);
			Debug.Log("Gemovi dodati"+value.ToString());
			
		}
	}
	
	/// <summary>
	/// Coins work the same way: ShopCoins += 100 reads the pref and writes the sum back.
	/// </summary>
	public int ShopCoins
	{
		get
		{
			return PlayerPrefs.GetInt("Coins");
		}
		set
		{
			PlayerPrefs.SetInt("Coins",value);
			Debug.Log("Coini dodati"+value.ToString());
			
		}
	}

	public bool Attack 
	{ 
		get
		{
			return attack;
		} 
		set
		{
			attack = value;
		}
	}
	#endregion //Properties

	#region helpingMethodsRace
	// Defence or attack

	void Awake()
	{
		// Resets the per-scene reward guards and the trumpet guard. VersionUnlocks then sets the
		// boss button before play starts.
		fbShared = false;
		fbInvited = false;
		fbScreenshotted = false;
		isAITrumpetActive = false;
		VersionUnlocks();
		// playerId must be set before the Killed property builds its PlayerPrefs keys.
		playerId = PlayerPrefs.GetString("userEmail");
		kisaSound = KisaPlaySound();
		// The race comes from the Race pref. Without one the player is made human through the
		// Human setter, which also writes the pref. Either way, the food icon beside lblFood gets
		// the race's sprite if one exists.
		if (PlayerPrefs.HasKey ("Race"))
		{
			human = PlayerPrefs.GetInt ("Race") == 1 ? true : false;
			dfSprite foodIndicator = lblFood.transform.parent.GetComponentInChildren<dfSprite>();
			if(foodIndicator != null)
			{
				if (human )
				{
					foodIndicator.SpriteName = "food_people";
				}else
				{
					foodIndicator.SpriteName = "food_orcs";
				}
			}

		} else 
		{
			Human = true;
			dfSprite foodIndicator = lblFood.transform.parent.GetComponentInChildren<dfSprite>();
			if(foodIndicator != null)
			{
				if (human )
				{
					foodIndicator.SpriteName = "food_people";
				}else
				{
					foodIndicator.SpriteName = "food_orcs";
				}
			}
		}

		// Build index of the loaded scene; the battle levels are expected at indices 1 to 10.
		gameLevel = Application.loadedLevel;

		// Level 2 uses 0.7 for Constants.POINT_ON_CIRCLE; every other level uses 1.5.
		if(gameLevel != 2)
		{
			Constants.POINT_ON_CIRCLE = 1.5f;
		}
		else
		{
			Constants.POINT_ON_CIRCLE = 0.7f;
		}
		// Level 5 has no trumpet: its button and panel are turned off for the whole match.
		if(gameLevel == 5)
		{
			btnTrumpet.IsInteractive=false;
			btnTrumpet.IsEnabled=false;
			pnlTrumpet.IsVisible = false;
		}

		// A CameraAudio must exist in the scene. Its GameOver handler is subscribed to onGameOver
		// here, and it starts the MainMenu background track.
		cAudio = FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
		onGameOver += new GameOverDelegate(cAudio.GameOver);
		cAudio.PlayBackgroundEffect("MainMenu");

		lblAnouncement = pnlUI.transform.FindChild("lblAnouncement").GetComponent<dfLabel>();

		// The player's home, chosen by the humanTower or orcTower tag, gets the scene's
		// TowerEvents list; the other home goes to the AI.
		tEvents = FindObjectsOfType(typeof(TowerEvents)) as TowerEvents[];
		foreach(HomeControl home in FindObjectsOfType(typeof(HomeControl)))
		{
			if(human)
			{
				if(home.transform.tag == "humanTower")
				{
					myHome = home;
					home.tEvents = tEvents;
				}
				if(home.transform.tag == "orcTower")
				{
					ai.myHome = home;
				}
			}else
			{
				if(home.transform.tag == "humanTower")
				{
					ai.myHome = home;
				}
				if(home.transform.tag == "orcTower")
				{
					myHome = home;
					home.tEvents = tEvents;
				}
			}
		}
		dustGO = Resources.Load("Efekti/Prasina") as GameObject;
		// Finds the GUI panel tagged gui. FoodByLevel then sets the starting food through the Food
		// setter, which also fires onFoodChanged.
		panelBars = GameObject.FindGameObjectWithTag("gui").GetComponent<dfPanel>();
		FoodByLevel (gameLevel);

		shop = FindObjectOfType(typeof(Shop)) as Shop;


		questPicoka = GameObject.Find("QuestPicoka").GetComponent<dfTextureSprite>();

		// Quest counters start at zero in each scene.
		createdSoldier1 = 0;
		createdSoldier2 = 0;
		createdSoldier3 = 0;
		enemiesKilled = 0;
		towersDestroy = 0;
		mainTowerDestroyed = false;
		towersBuild = 0;
		towersMaxUpgrade = 0;
		flagDestroyed = false;
		enemyFlagDestroyed = false;
		sacredSiteDestroyed = false;

		lblSell = pnlSell.Find("lblSell").GetComponent<dfLabel>();
		// Attaches CameraControlHelper to the CameraControl object by type name.
		pnlCameraControl = GameObject.Find("CameraControl");
		pnlCameraControl.AddComponent("CameraControlHelper");

	}
	
	// Use this for initialization
	public void StartLevel () 
	{
		// gameOver is static and may still be true from a previous match, so it is cleared before
		// the loops that test it start.
		gameOver = false;
		// The coroutines are started by name. The first income tick (+42 food) runs at once,
		// before the loop's first yield.
		StartCoroutine("IncreaseFood");

		for(int i = 0; i < decal8Materials.Length; i++)
		{
			decal8Materials[i].SetFloat("_Brightness",1f);
		}
		StartCoroutine("DayLight");
		StartCoroutine("TimeOrAstralEvent");
		ai.StartAwake(this); 
		pnlCantClickOnHud.gameObject.SetActive(false);

		Dialog();
		canClick = true;
		CheckDifficulty();
		CheckQuests();

		// Time stops last. WaitForSeconds uses scaled time, so food, day/night and weather stay
		// paused while the start dialog is open, until StartGame sets timeScale back to 1.
		Time.timeScale = 0;
	}

	/// <summary>
	/// Stops the battle music once no tower on either side, AI or player, has an enemy in range.
	/// </summary>
	public void IsEmptyEnemyOfRange(bool human)
	{
		if(!ai.listTower.Any(tw => tw.enemyesInRange.Count > 0))
		{
			if(!allAliveTowers.Any(tw => tw.enemyesInRange.Count>0))
			{
				this.CameraAudio.StopBackgroundEffect();
			}
		}
	}
	
	/// <summary>
	/// Notifies listeners that a character or tower died, but only when onCharDied has subscribers.
	/// It first removes the object from every player tower's range list, so targeting skips it. It
	/// also sends the AI to defence when the AI is attacking with fewer than 4 soldiers alive.
	/// </summary>
	public void OnCharDied(GameObject charDaying)
	{
		if(onCharDied != null)
		{
			int numberOfEnemy = 0;
			foreach(Tower twr in allAliveTowers)
			{
				if(twr.enemyesInRange.Contains(charDaying))
				{
					twr.enemyesInRange.Remove(charDaying);
				}
				numberOfEnemy += twr.enemyesInRange.Count;
			}
			// Fewer than 4 live AI soldiers during an AI attack makes the AI retreat.
			if(ai.liveSoldiers < 4 && ai.Attack)
			{
				ai.Defence();
			}
			onCharDied(charDaying);
		}

	}

	public void StartEarthquake()
	{
		StartCoroutine(StartEarthquakeCoroutine());
	}

	/// <summary>
	/// Plays the same shake as the earthquake weather case. 60 ticks of 0.1 s (about 6 s) nudge the
	/// camera by +0.2 and -0.2 on x in turn, so it ends where it began. A particle spawns on ticks
	/// 0, 10 and so on to 50, six in all. If no object is tagged cameraControl, only the
	/// announcement and event happen.
	/// </summary>
	private IEnumerator StartEarthquakeCoroutine()
	{
		lblAnouncement.Show();
		lblAnouncement.Text = LanguageManager.Instance.GetTextValue("lblOMGAnouncement");
		lblAnouncement.GetComponent<dfTweenFloat>().Play();
		GameObject zemljotres = Resources.Load("Efekti/zemljotres") as GameObject;
		
		GameObject cameraa = GameObject.FindGameObjectWithTag("cameraControl");
		onTimeOrAstral(3, true );
		if(cameraa != null)
		{
			int roundCount = 0;
			cAudio.PlayMeteoEffect("Earthquake",cAudio.gameObject.transform.position);

			while(roundCount < 60)
			{
				yield return new WaitForSeconds(0.1f);
				if(roundCount % 2 == 0)
				{
					if(roundCount % 10 == 0)
					PoolManager.Pools["Particles"].Spawn(zemljotres,new Vector3(Random.Range(-5,25),0,Random.Range(-4,15)),Quaternion.identity);
					cameraa.transform.position = new Vector3(cameraa.transform.position.x+0.2f,cameraa.transform.position.y,cameraa.transform.position.z);
				}else
				{
					cameraa.transform.position = new Vector3(cameraa.transform.position.x-0.2f,cameraa.transform.position.y,cameraa.transform.position.z);
				}
				roundCount++;

			}
		}
	}

	/// <summary>
	/// Endless loop that plays the kisa effect every 5.6 s until the kisa case stops it.
	/// </summary>
	private IEnumerator KisaPlaySound()
	{
		while(true){
			cAudio.PlayGameEffect("kisa",cAudio.gameObject.transform.position);
			yield return new WaitForSeconds(5.6f);
						}
	}

	/// <summary>
	/// Weather loop. It waits 80 to 159 s (integer Random.Range excludes its max), then draws 1 to
	/// 8. Draws 5 to 7 do nothing, so three draws in eight pass quietly. Each event runs inside
	/// this coroutine, so the next wait starts only after it ends, and gameOver is checked only
	/// between events. Nothing happens for a draw while onTimeOrAstral has no listener.
	/// </summary>
	IEnumerator TimeOrAstralEvent()
	{
		while(!gameOver)
		{
			yield return new WaitForSeconds(Random.Range(80, 160));
			if(onTimeOrAstral != null)
			{
				switch(Random.Range(1,9))
				{
					case 1:
						// Fog is skipped on levels 8 to 10. It rises from y -0.5 to about 0.5 in
						// ten 0.3 s steps, stays for 70 s, sinks back the same way, and is then
						// destroyed.
						if(gameLevel!= 8 && gameLevel != 9 && gameLevel != 10)
						{
							lblAnouncement.Show();
							lblAnouncement.Text = LanguageManager.Instance.GetTextValue("lblFogAnouncement");
							lblAnouncement.GetComponent<dfTweenFloat>().Play();
							onTimeOrAstral(1, true);
							
							// A fresh fog instance is made from Resources for each event, and
							// destroyed after sinking.
							GameObject fog = Instantiate(Resources.Load("Efekti/magla")) as GameObject;
							int yCount = 0;
							float y = -0.5f;
							while(yCount < 10)
							{
								y += 0.1f;
								fog.transform.position = new Vector3(0,y,0);
								yield return new WaitForSeconds(0.3f);
								yCount ++;
							}
							yield return new WaitForSeconds(70f);
							yCount = 0;
							y = fog.transform.position.y;
							while(yCount < 10)
							{	
								y -= 0.1f;
								fog.transform.position = new Vector3(0,y,0);
							yield return new WaitForSeconds(0.3f);
								yCount ++;
							}
							onTimeOrAstral(1, false);
							Destroy(fog);
						}
						break;
					case 2:
						// Skipped on level 6. Two kisa prefabs appear 10 s apart while the sound
						// loop runs. The first is removed after 110 s and the second 10 s later,
						// about 120 s in all.
						if(gameLevel != 6)
						{
							lblAnouncement.Show();
							lblAnouncement.Text = LanguageManager.Instance.GetTextValue("lblRainAnouncement");
							lblAnouncement.GetComponent<dfTweenFloat>().Play();
							onTimeOrAstral(2, true);
							GameObject kisa = Instantiate(Resources.Load("Efekti/kisa")) as GameObject;
							// Starts the shared kisa sound enumerator; StopCoroutine below halts
							// it once the second prefab is gone.
							StartCoroutine(kisaSound);
							Debug.Log("kisa instancirana"+kisa.name+ " Korutina startovana");
							kisa.transform.position = new Vector3(10,20,3);
							yield return new WaitForSeconds(10f);
							GameObject kisa2 = Instantiate(Resources.Load("Efekti/kisa")) as GameObject;
							kisa2.transform.position = new Vector3(10,20,-2);
							yield return new WaitForSeconds(100f);
							Destroy(kisa);
							yield return new WaitForSeconds(10f);
							Destroy(kisa2);
							StopCoroutine(kisaSound);
							Debug.Log("Korutina zaustavljena");
							onTimeOrAstral(2, false);
						}
						break;
					// Earthquake: the same shake and particle timing as StartEarthquakeCoroutine.
					case 3:
						lblAnouncement.Show();
						lblAnouncement.Text = LanguageManager.Instance.GetTextValue("lblOMGAnouncement");
						lblAnouncement.GetComponent<dfTweenFloat>().Play();
						GameObject zemljotres = Resources.Load("Efekti/zemljotres") as GameObject;

						GameObject cameraa = GameObject.FindGameObjectWithTag("cameraControl");
						onTimeOrAstral(3, true );
						if(cameraa != null)
						{
							int roundCount = 0;
							cAudio.PlayMeteoEffect("Earthquake",cAudio.gameObject.transform.position);

							while(roundCount < 60)
							{
								Debug.Log("------------------------ DFMInGame zemljotres");
								yield return new WaitForSeconds(0.1f);
								if(roundCount % 2 == 0)
								{
									if(roundCount % 10 == 0)
										PoolManager.Pools["Particles"].Spawn(zemljotres,new Vector3(Random.Range(-5,25),0,Random.Range(-4,15)),Quaternion.identity);
									cameraa.transform.position = new Vector3(cameraa.transform.position.x+0.2f,cameraa.transform.position.y,cameraa.transform.position.z);
								}else
								{
									cameraa.transform.position = new Vector3(cameraa.transform.position.x-0.2f,cameraa.transform.position.y,cameraa.transform.position.z);
								}
								roundCount++;

							}
						}
						break;
					// Storm, skipped on level 6: 30 to 49 strikes, 2 s apart. Each is a pooled
					// projectile dropped from y 0.5 to -1 at a random x from 0 to 24 and z from 0
					// to 14. It does not follow enemies, and its damage is 20×1.1 = 22.
					case 4:
						if(gameLevel != 6)
						{
							lblAnouncement.Show();
							lblAnouncement.Text = LanguageManager.Instance.GetTextValue("lblStormAnouncement");
							lblAnouncement.GetComponent<dfTweenFloat>().Play();
							GameObject munja = Resources.Load("Efekti/munja") as GameObject;
							int numberMunja = Random.Range(30, 50);
							while(numberMunja > 0)
							{
								int help =  Random.Range(1,4);
								cAudio.PlayMeteoEffect("grom "+help,cAudio.gameObject.transform.position);
								Debug.Log("Grom audio "+help);
								int xPos = Random.Range(0, 25);
								int yPos = Random.Range(0, 15);
								GameObject ProjectileInst = PoolManager.Pools["Projectiles"].Spawn(munja, new Vector3(xPos, 0.5f, yPos), Quaternion.identity);
								
								Projectile proj = ProjectileInst.GetComponent<Projectile>();
								proj.impactSound = this.CameraAudio;
								proj.damage = 20;
								proj.followEnemy = false;
								proj.endPos = new Vector3(xPos, -1, yPos);
								proj.damage = proj.damage * 1.1f;
								yield return new WaitForSeconds(2f);
								numberMunja--;
							}
						}
						break;
					// These draws produce no event.
					case 5:
						break;
					case 6:
						break;
					case 7:
						break;
					// Meteor shower: 15 to 19 rocks, 0.5 s apart. Each falls from height 20 to a
					// random ground point, with damage 50×1.1 = 55.
					case 8:
						lblAnouncement.Show();
						lblAnouncement.Text = LanguageManager.Instance.GetTextValue("lblAsteroidsAnouncement");
						lblAnouncement.GetComponent<dfTweenFloat>().Play();
						GameObject asteroid = Resources.Load("Efekti/meteor") as GameObject;
						int numberMeteors = Random.Range(15, 20);

						int rp = 0;
						while(rp < numberMeteors)
						{
							int help = Random.Range(1,4);
							cAudio.PlayMeteoEffect("Prolazak meteora"+help,cAudio.gameObject.transform.position);
							
							GameObject ProjectileInst = PoolManager.Pools["Projectiles"].Spawn(asteroid, new Vector3(Random.Range(0, 25), 20, Random.Range(0, 15)), Quaternion.identity);
							
							Projectile proj = ProjectileInst.GetComponent<Projectile>();
							proj.impactSound = this.CameraAudio;
							proj.damage = 50;
							proj.followEnemy = false;
							proj.endPos = new Vector3(Random.Range(-3, 25), 0, Random.Range(-4, 14));
							proj.damage = proj.damage * 1.1f;
							
							yield return new WaitForSeconds(0.5f);
							rp++;
						}
						break;
				}
			}
		}
	}
	IEnumerator ShowHideFog(GameObject fog, bool show)
	{
		int yCount = 0;
		float y = 0;
		while(yCount < 70)
		{
			if(show)
			{
				y += fog.transform.position.y;
				fog.transform.position = new Vector3(fog.transform.position.x,y,fog.transform.position.z);
			}
			else
			{
				y -= fog.transform.position.y;
				fog.transform.position = new Vector3(fog.transform.position.x,y,fog.transform.position.z);
			}
			yield return new WaitForSeconds(0.1f);
			yCount ++;
		}
	}

	/// <summary>
	/// Income of +42 food every 5 s of scaled time, about 504 a minute, until gameOver is set.
	/// </summary>
	IEnumerator IncreaseFood()
	{
		while(!gameOver)
		{
			Food+=42;
			yield return new WaitForSeconds(5f);
		}
	}

	/// <summary>
	/// Flips Day every 80 s. Each flip runs the Day setter, which starts the fade and raises
	/// onDayNight.
	/// </summary>
	IEnumerator DayLight()
	{
		while(!gameOver)
		{
			yield return new WaitForSeconds(80f);
			if(Day)
			{
				Day = false;
			}
			else
			{
				Day = true;
			}
		}
	}

	/// <summary>
	/// Fades _Brightness on all decal8Materials in 0.1 steps every 0.2 s. Day climbs from the
	/// level's low value to full brightness: from 0.3 that takes about seven steps, roughly 1.4 s.
	/// Night falls from 1 back to that low value. Level 2's low value is 0.5, all others use 0.3,
	/// and levels outside 1 to 10 keep 0.3.
	/// </summary>
	IEnumerator StartDayNight(bool day)
	{
		
		if(day)
		{
			float min = 0.3f;
			switch(gameLevel)
			{
				case 1:
					min = 0.3f;
				break;
				case 2:
					min = 0.5f;
				break;
				case 3:
					min = 0.3f;
				break;
				case 4:
					min = 0.3f;
				break;
				case 5:
					min = 0.3f;
				break;
				case 6:
					min = 0.3f;
				break;
				case 7:
					min = 0.3f;
				break;
				case 8:
					min = 0.3f;
				break;
				case 9:
					min = 0.3f;
				break;
				case 10:
					min = 0.3f;
				break;
			}
			while(min < 1)
			{
				min += 0.1f;
				for(int i = 0; i < decal8Materials.Length;i++)
				{
					decal8Materials[i].SetFloat("_Brightness",min);
				}
				yield return new WaitForSeconds(0.2f);
			}
		}
		else
		{
			float max = 1f;
			float tmpMax = 0.3f;
			switch(gameLevel)
			{
				case 1:
				tmpMax = 0.3f;
				break;
				case 2:
				tmpMax = 0.5f;
				break;
				case 3:
				tmpMax = 0.3f;
				break;
				case 4:
				tmpMax = 0.3f;
				break;
				case 5:
				tmpMax = 0.3f;
				break;
				case 6:
				tmpMax = 0.3f;
				break;
				case 7:
				tmpMax = 0.3f;
				break;
				case 8:
				tmpMax = 0.3f;
				break;
				case 9:
				tmpMax = 0.3f;
				break;
				case 10:
				tmpMax = 0.3f;
				break;
			}
			// Night steps down from 1 while above the low value: from 0.9 towards 0.3, about seven
			// steps.
			while(max > tmpMax)
			{
				max -= 0.1f;
				for(int i = 0; i < decal8Materials.Length;i++)
				{
					decal8Materials[i].SetFloat("_Brightness",max);
				}
				yield return new WaitForSeconds(0.2f);
			}
		}
	}

	/// <summary>
	/// Toggles the player's stance from Home.Attack. Switching to defence stops the race's charge
	/// sound and sends soldiers to their own home. Switching to attack sends them to the enemy home
	/// and plays the charge effect plus the race's horn or drum effect.
	/// </summary>
	public void DefenceAttack()
	{
		cAudio.PlayEffect("Click");

		// The player's stance is the home's flag (the button shows it); Attack is also raised
		// when a tower spots an enemy.
		if (Home.Attack)
		{
			Attack = false;
			Home.Attack = false;
		
			// The stance flags change regardless, but the sounds and the event fire only when
			// onDefenceAttackChanged has listeners.
			if (onDefenceAttackChanged != null)
			{
				if(human)
				{
					cAudio.StopGameEffect("Ljudi juris", humanHome.position);
					onDefenceAttackChanged (humanHome);
				}else
				{
					cAudio.StopGameEffect("Orci juris", orcHome.position);
					onDefenceAttackChanged (orcHome);
				}
			}
		}
		else
		{
			Attack = true;
			Home.Attack = true;
			if (onDefenceAttackChanged != null)
			{
				if(human)
				{
					onDefenceAttackChanged (orcHome);
					cAudio.PlayGameEffect("Ljudi juris", humanHome.position);
					CameraAudio.PlayGameEffect("PojacanjeRog",humanHome.position);
				}
				else
				{
					onDefenceAttackChanged (humanHome);
					cAudio.PlayGameEffect("Orci juris", orcHome.position);
					CameraAudio.PlayGameEffect("BubnjeviOrci",orcHome.position);
				}
			}
		}
	}
	/// <summary>
	/// Falls back without touching Home.Attack: it clears Attack and sends soldiers to their own
	/// home. TellMeWhereToGo calls it when an attack has no target left.
	/// </summary>
	public void Defence()
	{
		Attack = false;
		
		if (onDefenceAttackChanged != null)
		{
			if(human)
			{
				onDefenceAttackChanged (humanHome);
			}else
			{
				onDefenceAttackChanged (orcHome);
			}
		}
	}

	/// <summary>
	/// Sets Attack and points soldiers at the given object through onAttackObject.
	/// </summary>
	public void AttackOtherTarget(Transform obj)
	{
		Attack = true;
		if(onAttackObject != null)
		{
			onAttackObject(obj);
		}
	}

	/// <summary>
	/// Redirects to obj only while the player's home is in attack stance. Unlike AttackOtherTarget,
	/// it leaves Attack unchanged.
	/// </summary>
	public void AttackOtherTargetRay(Transform obj)
	{
		if(onAttackObject != null && Home.Attack)
		{
			onAttackObject(obj);
		}

	}

	/// <summary>
	/// Called when a main tower falls, with true for the human one. If the fallen tower was the
	/// player's own, the AI is told to attack that home. If it was the enemy's, TowerWasDestroyed
	/// counts it and soldiers head for the enemy home. Example: playing orcs, true means the
	/// enemy's tower fell.
	/// </summary>
	public void AttackToMainTower(bool humanTowerDie)
	{
		Attack = true;
		if(human)
		{
			if(humanTowerDie)
			{
				ai.AttackEnemyHome(humanHome);
			}else
			{
				TowerWasDestroyed++;
				if (onDefenceAttackChanged != null)
				{
					onDefenceAttackChanged (orcHome);
				}
			}
		}else
		{
			if(humanTowerDie)
			{
				TowerWasDestroyed++;
				if (onDefenceAttackChanged != null)
				{
					onDefenceAttackChanged (humanHome);
				}
			}else
			{
				ai.AttackEnemyHome(orcHome);
			}
		}
	}

	/// <summary>
	/// Resumes from pause: timeScale 1 also resumes every WaitForSeconds loop and any pending
	/// Invoke.
	/// </summary>
	public void UiFromOptions()
	{
		cAudio.PlayEffect("Click");
		Time.timeScale = 1;
		pnlPause.IsVisible=false;
		pnlUI.IsVisible=true;
	}

	/// <summary>
	/// Pauses: timeScale 0 freezes movement, income, day/night and weather timers.
	/// </summary>
	public void OptionsFromUi()
	{
		cAudio.PlayEffect("Click");
		Time.timeScale = 0;
		pnlUI.IsVisible=false;
		pnlPause.IsVisible=true;
	}

	/// <summary>
	/// Leaves the bread shop the same way UiFromOptions leaves pause, restoring time.
	/// </summary>
	public void UiFromBreadShop()
	{
		cAudio.PlayEffect("Click");
		Time.timeScale = 1;
		pnlBread.IsVisible=false;
		pnlUI.IsVisible=true;
	}
	
	/// <summary>
	/// Opens the bread shop with time stopped, as the pause menu does.
	/// </summary>
	public void BreadShopFromUi()
	{
		cAudio.PlayEffect("Click");
		Time.timeScale = 0;
		pnlUI.IsVisible=false;
		pnlBread.IsVisible=true;
	}

	/// <summary>
	/// Toggles the quest panel by fading its opacity from 0 to 1 or back. The direction comes from
	/// whether the current opacity is exactly 0. It then refreshes each quest label's opacity.
	/// </summary>
	public void QuestFromUi()
	{
		cAudio.PlayEffect("Click");
		if(pnlQuest.Opacity == 0)
		{
			pnlQuest.GetComponent<dfTweenFloat>().StartValue = 0;
			pnlQuest.GetComponent<dfTweenFloat>().EndValue = 1;
			pnlQuest.GetComponent<dfTweenFloat>().Play();
		}
		else
		{
			pnlQuest.GetComponent<dfTweenFloat>().StartValue = 1;
			pnlQuest.GetComponent<dfTweenFloat>().EndValue = 0;
			pnlQuest.GetComponent<dfTweenFloat>().Play();
		}
		QuestOfLevel();
	}

	/// <summary>
	/// Swaps the confirmation and pause panels without touching timeScale, so the game stays
	/// paused.
	/// </summary>
	public void PauseFromConfirm()
	{
		cAudio.PlayEffect("Click");
		pnlConfirmation.IsVisible=false;
		pnlPause.IsVisible=true;
	}

	public void ConfirmFromPause()
	{
		cAudio.PlayEffect("Click");
		pnlPause.IsVisible = false;
		pnlConfirmation.IsVisible = true;
	}
	/// <summary>
	/// Shows the sell pop-up with the refund amount on a new line below the localized prompt.
	/// BringToFront keeps it above other panels, and UiFromSell sends it back.
	/// </summary>
	public void SellFromUi()
	{
		cAudio.PlayEffect("Click");
		pnlSell.IsVisible = true;
		lblSell.Text = LanguageManager.Instance.GetTextValue("lblSellTower")+"\n"+sellTowerFood.ToString();
		pnlSell.BringToFront();
		pnlSell.GetComponent<dfTweenFloat>().Play();
	}
	public void UiFromSell()
	{
		cAudio.PlayEffect("Click");
		pnlSell.IsVisible = false;
		pnlSell.SendToBack();
	}
	
	/// <summary>
	/// Sells sellTower: it stops counting as built, hides its progress bar and starts its destroy
	/// coroutine. Then sellTowerFood is refunded and the tower is dropped from allAliveTowers
	/// before the pop-up closes.
	/// </summary>
	public void SellTower()
	{
		Tower tower = sellTower.GetComponent<Tower>();
		if(tower != null)
		{
			tower.built = false;
			tower.DeActivateProgresBar();
			StartCoroutine(tower.DestroyTower());
			Food += sellTowerFood;
			allAliveTowers.Remove(tower);
			// Passing the tower to OnCharDied also removes it from every tower's enemy list and
			// raises onCharDied.
			OnCharDied(tower.gameObject);
			UiFromSell();
		}
	}

	public void BackToMain()
	{
		// Leaving from the pause (a surrender) must not take the stopped time into the menu.
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}

	#endregion //helpingMethodsRace

	#region Quests

	/// <summary>
	/// Shows three, four or five quest labels for difficulty 1, 2 or 3; any other value leaves
	/// visibility as it was.
	/// </summary>
	void CheckDifficulty()
	{
		switch(Difficulty)
		{
		case 1:
			lblQuest1.IsVisible = true;
			lblQuest2.IsVisible = true;
			lblQuest3.IsVisible = true;
			lblQuest4.IsVisible = false;
			lblQuest5.IsVisible = false;
			break;
		case 2:
			lblQuest1.IsVisible = true;
			lblQuest2.IsVisible = true;
			lblQuest3.IsVisible = true;
			lblQuest4.IsVisible = true;
			lblQuest5.IsVisible = false;
			break;
		case 3:
			lblQuest1.IsVisible = true;
			lblQuest2.IsVisible = true;
			lblQuest3.IsVisible = true;
			lblQuest4.IsVisible = true;
			lblQuest5.IsVisible = true;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Slides the race's portrait up from off screen with a random line out of three. The two
	/// tweens are taken once, by index, from the portrait object (show first, hide second), so it
	/// must carry at least two dfTweenVector3. Human example: the show tween moves y from -753 to
	/// -373.
	/// </summary>
	public void ShowQuestNotification()
	{
		if(Human)
		{
			questPicoka.Texture =Resources.Load("Texture/Human1") as Texture;
			questPicoka.Position = new Vector3(51,-753,0);
			Debug.Log(questPicoka.Anchor);
		}else
		{
			questPicoka.Texture = Resources.Load("Texture/Orc1") as Texture;
			questPicoka.Position = new Vector3(819.72f,-753.12f,0);
		}
		if(picokaShow == null)
		{
			 picokaShow = questPicoka.GetComponents<dfTweenVector3>()[0];
			picokaShow.Length = 2;
			if(Human)
			{
				picokaShow.StartValue = new Vector3(51,-753,0);
				picokaShow.EndValue = new Vector3(51,-373,0);
			}else
			{
				picokaShow.StartValue = new Vector3(819.72f,-753.12f,0);
				picokaShow.EndValue = new Vector3(819.72f,-343.24f,0);

			}
		}

		if(picokaHide == null)
		{
			picokaHide = questPicoka.GetComponents<dfTweenVector3>()[1];
			picokaHide.Length = 2;
			if(Human)
			{
				picokaHide.StartValue = new Vector3(51,-373,0);
				picokaHide.EndValue = new Vector3(51,-753,0);
			}
			else
			{
				picokaHide.StartValue = new Vector3(819,-343,0);
				picokaHide.EndValue = new Vector3(819,-753.12f,0);

			}
		}

		// Random.Range(0,3) returns 0 to 2, so the default branch only repeats case 0.
		int textIndex = Random.Range(0,3);
		string help = string.Empty;
		switch(textIndex)
		{
			case 0:
				if(Human)
				{
					help = "The cost of your life is one arrow!";
				}else
				{
					help = "Embrace the darkness!";
				}
			break;
			case 1:
				if(Human)
				{
					help = "Trust nothing but your strenght!";
				}else
				{
					help = "Everybody dies... Some, just need a little help!";
				}
			break;
			case 2:
			if(Human)
			{
				help = "Death is only the beginning!";
			}else
			{
				help = "Nothing can hold me back!";
			}
			break;
			default:
			if(Human)
			{
				help = "The cost of your life is one arrow!";
			}else
			{
				help = "Embrace the darkness!";
			}
			break;
		}
		questPicoka.GetComponentInChildren<dfLabel>().Text =help;
		// Starts only if the show tween is idle or the hide tween is running. It then sets the
		// hide tween to end where show starts, so hiding returns the portrait off screen.
		if(!picokaShow.IsPlaying || picokaHide.IsPlaying)
		{
			picokaShow.Play();
			picokaHide.EndValue = picokaShow.StartValue;
		}
	}

	/// <summary>
	/// For the current level and race, checks each quest goal, and on first success marks its
	/// girlsCalledArray slot and shows the notification. Early goals always count; one slot needs
	/// difficulty above 1 and the last needs 3. Checks use ==, so each fires on the update where a
	/// counter reaches its target. Example: human level 2 with createdSoldier1 going from 4 to 5
	/// marks slot 1 and notifies once.
	/// </summary>
	public void CheckIfQuestIsCompleated()
	{
		switch(gameLevel)
		{
			case 1:
				if(Human)
				{
					if(TowerWasBuilt == 1 && false == girlsCalledArray[0])
					{
						girlsCalledArray[0] = true;
						ShowQuestNotification();
					}
					if(Difficulty > 1)
					{
						if(TowerWasMaxUpgrade == 2 && false == girlsCalledArray[1])
						{
							girlsCalledArray[1] = true;
							ShowQuestNotification();
						}
					}
					if(Difficulty == 3)
					{
						if(createdSoldier2 == 10 && false == girlsCalledArray[2])
						{
							girlsCalledArray[2] = true;
							ShowQuestNotification();
						}
					}
				}else
				{
					// Orc level 1: two unconditional goals and a third only on difficulty 3. Slot
					// indices follow the order of the checks, not the quest label numbers.
					if(createdSoldier2 == 15 && false == girlsCalledArray[0])
					{
						girlsCalledArray[0] = true;
						ShowQuestNotification();
					}
					if(createdSoldier3 == 10 && false == girlsCalledArray[1])
					{
						girlsCalledArray[1] = true;
						ShowQuestNotification();
					}
					if(Difficulty == 3)
					{
						if(TowerWasMaxUpgrade == 5 && false == girlsCalledArray[2])
						{
							girlsCalledArray[2] = true;
							ShowQuestNotification();
						}
					}
				}
			
			break;
		case 2:
			if(Human)
			{
				if(TowerWasBuilt == 2 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(createdSoldier1 == 5 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(EnemyWasKilled == 10 && false == girlsCalledArray[2])
				{
					girlsCalledArray[2] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if( createdSoldier2 == 5 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 2 && false == girlsCalledArray[4])
					{
						girlsCalledArray[4] = true;
						ShowQuestNotification();
					}
				}
			}
			else
			{
				if(TowerWasMaxUpgrade == 3 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(createdSoldier2 == 15 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(createdSoldier3 == 8 && false == girlsCalledArray[2])
				{
					girlsCalledArray[2] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if(TowerWasDestroyed == 3 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 5 && false == girlsCalledArray[4])
					{
						girlsCalledArray[4] = true;
						ShowQuestNotification();
					}
				}
			}
			break;
		case 3:
			if(Human)
			{
				if(TowerWasBuilt == 3 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(createdSoldier1 == 10 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if(enemiesKilled == 10 && false == girlsCalledArray[2])
					{
						girlsCalledArray[2] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 3 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
			}
			else
			{
				if(TowerWasMaxUpgrade == 3 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(createdSoldier3 == 5 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(TowerWasDestroyed == 3 && false == girlsCalledArray[2])
				{
					girlsCalledArray[2] = true;
					ShowQuestNotification();
				}

				if(Difficulty > 1)
				{
					if(createdSoldier2 == 15 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 5 && false == girlsCalledArray[4])
					{
						girlsCalledArray[4] = true;
						ShowQuestNotification();
					}
				}
			}
			break;
		case 4:
			if(Human)
			{
				if(TowerWasBuilt == 3 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(TowerWasMaxUpgrade == 1 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(createdSoldier2 == 5 && false == girlsCalledArray[2])
				{
					girlsCalledArray[2] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if(EnemyWasKilled == 15 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 3 && false == girlsCalledArray[4])
					{
						girlsCalledArray[4] = true;
						ShowQuestNotification();
					}
				}
			}
			else
			{
				if(TowerWasMaxUpgrade == 3 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(createdSoldier2 == 10 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(TowerWasDestroyed == 2 && false == girlsCalledArray[2])
				{
					girlsCalledArray[2] = true;
					ShowQuestNotification();
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 5 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
			}
			break;
		case 5:
			if(Human)
			{
				if(TowerWasMaxUpgrade == 1 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(createdSoldier3 == 5 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				// Human level 5 reads the AI's towersDestroy count directly, not a counter kept
				// here.
				if(ai.towersDestroy == 2 && false == girlsCalledArray[2])
				{
					girlsCalledArray[2] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if(createdSoldier2 == 15 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 5 && false == girlsCalledArray[4])
					{
						girlsCalledArray[4] = true;
						ShowQuestNotification();
					}
				}
			}
			else
			{
				if(TowerWasMaxUpgrade == 3 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(EnemyWasKilled == 15 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(createdSoldier1 == 5 && false == girlsCalledArray[2])
				{
					girlsCalledArray[2] = true;
					ShowQuestNotification();
				}

				if(Difficulty > 1)
				{
					if(createdSoldier3 == 8 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 5 && TowerWasMaxUpgrade == 5 && false == girlsCalledArray[4])
					{
						girlsCalledArray[4] = true;
						ShowQuestNotification();
					}
				}
			}
			break;
		case 6:
			if(Human)
			{
				if(TowerWasMaxUpgrade == 2 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(EnemyWasKilled == 15 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if(createdSoldier3 == 10 && false == girlsCalledArray[2])
					{
						girlsCalledArray[2] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 5 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
			}
			else
			{
				if(TowerWasMaxUpgrade == 2 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(createdSoldier3 == 5 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if(createdSoldier2 == 15 && false == girlsCalledArray[2])
					{
						girlsCalledArray[2] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 5 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
			}
			break;
		case 7:
			if(Human)
			{
				if(TowerWasMaxUpgrade == 3 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(createdSoldier2 == 10 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(TowerWasDestroyed == 2 && false == girlsCalledArray[2])
				{
					girlsCalledArray[2] = true;
					ShowQuestNotification();
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 5 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
			}
			else
			{
				if(TowerWasBuilt == 3 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(TowerWasMaxUpgrade == 1 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(createdSoldier2 == 5 && false == girlsCalledArray[2])
				{
					girlsCalledArray[2] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if(EnemyWasKilled == 15 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 3 && false == girlsCalledArray[4])
					{
						girlsCalledArray[4] = true;
						ShowQuestNotification();
					}
				}
			}
			break;
		case 8:
			if(Human)
			{
				if(TowerWasMaxUpgrade == 3 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(createdSoldier3 == 5 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(TowerWasDestroyed == 3 && false == girlsCalledArray[2])
				{
					girlsCalledArray[2] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if(EnemyWasKilled == 15 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 5 && false == girlsCalledArray[4])
					{
						girlsCalledArray[4] = true;
						ShowQuestNotification();
					}
				}
			}
			else
			{
				if(TowerWasBuilt == 3 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(createdSoldier1 == 10 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if(EnemyWasKilled == 10 && false == girlsCalledArray[2])
					{
						girlsCalledArray[2] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 2 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
			}
			break;
		case 9:
			if(Human)
			{
				if(createdSoldier2 == 15 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(createdSoldier3 == 8 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if(TowerWasDestroyed == 3 && false == girlsCalledArray[2])
					{
						girlsCalledArray[2] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 5 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
			}
			else
			{
				if(TowerWasBuilt == 2 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(EnemyWasKilled == 10 && false == girlsCalledArray[1])
				{
					girlsCalledArray[1] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if(createdSoldier2 == 10 && false == girlsCalledArray[2])
					{
						girlsCalledArray[2] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 2 && false == girlsCalledArray[3])
					{
						girlsCalledArray[3] = true;
						ShowQuestNotification();
					}
				}
			}
			break;
		case 10:
			if(Human)
			{
				if(createdSoldier3 == 10 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if(createdSoldier1 == 5 && false == girlsCalledArray[1])
					{
						girlsCalledArray[1] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 5 && false == girlsCalledArray[2])
					{
						girlsCalledArray[2] = true;
						ShowQuestNotification();
					}
				}
			}
			else
			{
				if(TowerWasBuilt == 1 && false == girlsCalledArray[0])
				{
					girlsCalledArray[0] = true;
					ShowQuestNotification();
				}
				if(Difficulty > 1)
				{
					if(createdSoldier2 == 10 && false == girlsCalledArray[1])
					{
						girlsCalledArray[1] = true;
						ShowQuestNotification();
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade == 2 && false == girlsCalledArray[2])
					{
						girlsCalledArray[2] = true;
						ShowQuestNotification();
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Fills the five quest labels with localized texts for the level and race. Labels past the
	/// difficulty stay hidden through CheckDifficulty, and a level outside 1 to 10 gets empty
	/// texts.
	/// </summary>
	public void CheckQuests()
	{
		if(Human)
		{
			switch(gameLevel)
			{
			case 1:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("humanQuest1");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("humanQuest18");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("humanQuest22");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("humanQuest14");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("humanQuest7");

				break;
			case 2:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("humanQuest2");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("humanQuest4");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("humanQuest23");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("humanQuest6");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("humanQuest14");
				break;
			case 3:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("humanQuest3");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("humanQuest5");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("humanQuest22");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("humanQuest23");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("humanQuest15");
				break;
			case 4:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("humanQuest3");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("humanQuest13");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("humanQuest6");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("humanQuest21");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("humanQuest15");
				break;
			case 5:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("humanQuest13");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("humanQuest9");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("humanQuest17");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("humanQuest8");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("humanQuest16");
				break;
			case 6:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("humanQuest14");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("humanQuest21");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("humanQuest12");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("humanQuest11");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("humanQuest16");
				break;
			case 7:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("humanQuest15");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("humanQuest7");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("humanQuest19");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("humanQuest12");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("humanQuest16");
				break;
			case 8:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("humanQuest15");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("humanQuest9");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("humanQuest20");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("humanQuest21");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("humanQuest16");

				break;
			case 9:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("humanQuest17");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("humanQuest8");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("humanQuest10");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("humanQuest20");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("humanQuest16");
				break;
			case 10:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("humanQuest17");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("humanQuest11");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("humanQuest24");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("humanQuest12");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("humanQuest16");
				break;
			default:
				lblQuest1.Text =string.Empty;
				lblQuest2.Text = string.Empty;
				lblQuest3.Text = string.Empty;
				lblQuest4.Text = string.Empty;
				lblQuest5.Text = string.Empty;
				break;
			}
		}else
		{
			switch(gameLevel)
			{
			case 1:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("orcQuest24");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("orcQuest16");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("orcQuest8");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("orcQuest17");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("orcQuest23");
				
				break;
			case 2:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("orcQuest22");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("orcQuest13");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("orcQuest15");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("orcQuest7");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("orcQuest23");
				break;
			case 3:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("orcQuest22");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("orcQuest14");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("orcQuest7");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("orcQuest13");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("orcQuest23");
				break;
			case 4:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("orcQuest22");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("orcQuest12");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("orcQuest6");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("orcQuest17");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("orcQuest23");
				break;
			case 5:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("orcQuest22");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("orcQuest19");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("orcQuest17");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("orcQuest15");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("orcQuest23");
				break;
			case 6:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("orcQuest21");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("orcQuest14");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("orcQuest24");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("orcQuest13");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("orcQuest23");
				break;
			case 7:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("orcQuest3");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("orcQuest20");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("orcQuest11");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("orcQuest19");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("orcQuest22");
				break;
			case 8:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("orcQuest3");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("orcQuest10");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("orcQuest5");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("orcQuest18");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("orcQuest22");
				break;
			case 9:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("orcQuest2");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("orcQuest9");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("orcQuest18");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("orcQuest12");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("orcQuest21");
				break;
			case 10:
				lblQuest1.Text = LanguageManager.Instance.GetTextValue("orcQuest1");
				lblQuest2.Text = LanguageManager.Instance.GetTextValue("orcQuest4");
				lblQuest3.Text = LanguageManager.Instance.GetTextValue("orcQuest5");
				lblQuest4.Text = LanguageManager.Instance.GetTextValue("orcQuest12");
				lblQuest5.Text = LanguageManager.Instance.GetTextValue("orcQuest21");
				break;
			default:
				lblQuest1.Text = string.Empty;
				lblQuest2.Text = string.Empty;
				lblQuest3.Text = string.Empty;
				lblQuest4.Text = string.Empty;
				lblQuest5.Text = string.Empty;
				break;
			}
		}
	}

	/// <summary>
	/// Sets quest label opacity from the counters. Most goals show 1 while short of their target
	/// and 0.5 once met. A few conditions, such as ai.towersDestroy below 2 or createdSoldier1
	/// between 1 and 4, set 0.5 while they hold. victory is true during play, so win quests show at
	/// 1. Labels above the difficulty keep their last opacity.
	/// </summary>
	public void QuestOfLevel()
	{
		switch(gameLevel)
		{
		case 1:
			if(Human)
			{
				if(TowerWasBuilt < 1)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(!mainTowerDestroyed)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(victory)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(TowerWasMaxUpgrade < 2)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(createdSoldier2 < 10)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}else
			{
				if(ai.towersDestroy < 2)
				{
					lblQuest1.Opacity = 0.5f;
				}else
				{
					lblQuest1.Opacity = 1f;
				}
				if(createdSoldier2 < 15)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(createdSoldier3 < 10)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(createdSoldier1 > 0 && createdSoldier1 < 5)
					{
						lblQuest4.Opacity = 0.5f;
					}else
					{
						lblQuest4.Opacity = 1f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 5)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}
			break;
		case 2:
			if(Human)
			{
				if(TowerWasBuilt < 2)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(createdSoldier1 < 5)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(EnemyWasKilled < 10)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(createdSoldier2 < 5)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 2)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}else
			{
				if(TowerWasMaxUpgrade < 3)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(createdSoldier2 < 15)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(createdSoldier3 < 8)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(TowerWasDestroyed < 3)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 5)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}
			break;
		case 3:
			if(Human)
			{
				if(TowerWasBuilt < 3)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(createdSoldier1 < 10)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(victory)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(enemiesKilled < 10)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 3)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}else
			{
				if(TowerWasMaxUpgrade < 3)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(createdSoldier3 < 5)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(TowerWasDestroyed < 3)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(createdSoldier2 < 15)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 5)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}
			break;
		case 4:
			if(Human)
			{
				if(TowerWasBuilt < 3)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(TowerWasMaxUpgrade < 1)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(createdSoldier2 < 5)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(EnemyWasKilled < 15)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 3)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}else
			{
				if(TowerWasMaxUpgrade < 3)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(createdSoldier2 < 10)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(TowerWasDestroyed < 2)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(createdSoldier1 > 0 && createdSoldier1 < 5)
					{
						lblQuest4.Opacity = 0.5f;
					}else
					{
						lblQuest4.Opacity = 1f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 5)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}
			break;
		case 5:
			if(Human)
			{
				if(TowerWasMaxUpgrade < 1)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(createdSoldier3 < 5)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(ai.towersDestroy < 2)
				{
					lblQuest3.Opacity = 0.5f;
				}else
				{
					lblQuest3.Opacity = 1;
				}

				if(Difficulty > 1)
				{
					if(createdSoldier2 < 15)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 5)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}else
			{
				if(TowerWasMaxUpgrade < 3)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(EnemyWasKilled < 15)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(createdSoldier1 > 0 && createdSoldier1 < 5)
				{
					lblQuest3.Opacity = 0.5f;
				}else
				{
					lblQuest3.Opacity = 1f;
				}
				if(Difficulty > 1)
				{
					if(createdSoldier3 < 8)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 5)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}
			break;
		case 6:
			if(Human)
			{
				if(TowerWasMaxUpgrade < 2)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(EnemyWasKilled < 15)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(createdSoldier1 > 0 && createdSoldier1 < 5)
				{
					lblQuest3.Opacity = 0.5f;
				}else
				{
					lblQuest3.Opacity = 1f;
				}
				if(Difficulty > 1)
				{
					if(createdSoldier3 < 10)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 5)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}else
			{
				if(TowerWasMaxUpgrade < 2)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(createdSoldier3 < 5)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(ai.towersDestroy < 2)
				{
					lblQuest3.Opacity = 0.5f;
				}else
				{
					lblQuest3.Opacity = 1;
				}
				if(Difficulty > 1)
				{
					if(createdSoldier2 < 15)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 5)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}
			break;
		case 7:
			if(Human)
			{
				if(TowerWasMaxUpgrade < 3)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(createdSoldier2 < 10)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(TowerWasDestroyed < 2)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(createdSoldier1 > 0 && createdSoldier1 < 5)
					{
						lblQuest4.Opacity = 0.5f;
					}else
					{
						lblQuest4.Opacity = 1f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 5)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}else
			{
				if(TowerWasBuilt < 3)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(TowerWasMaxUpgrade < 1)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(createdSoldier2 < 5)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(EnemyWasKilled < 15)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 3)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}
			break;
		case 8:
			if(Human)
			{
				if(TowerWasMaxUpgrade < 3)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(createdSoldier3 < 5)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(TowerWasDestroyed < 3)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(EnemyWasKilled < 15)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 5)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}else
			{
				if(TowerWasBuilt < 3)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(createdSoldier1 < 10)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(victory)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(EnemyWasKilled < 10)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 2)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}
			break;
		case 9:
			if(Human)
			{
				if(ai.towersDestroy < 2)
				{
					lblQuest1.Opacity = 0.5f;
				}else
				{
					lblQuest1.Opacity = 1f;
				}
				if(createdSoldier2 < 15)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(createdSoldier3 < 8)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(TowerWasDestroyed < 3)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 5)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}else
			{
				if(TowerWasBuilt < 2)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(createdSoldier1 < 5)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(EnemyWasKilled < 10)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(createdSoldier2 < 10)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 2)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}
			break;
		case 10:
			if(Human)
			{
				if(ai.towersDestroy < 2)
				{
					lblQuest1.Opacity = 0.5f;
				}else
				{
					lblQuest1.Opacity = 1f;
				}
				if(createdSoldier3 < 10)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(victory)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(createdSoldier1 > 0 && createdSoldier1 < 5)
					{
						lblQuest4.Opacity = 0.5f;
					}else
					{
						lblQuest4.Opacity = 1f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 5)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}else
			{
				if(TowerWasBuilt < 1)
				{
					lblQuest1.Opacity = 1;
				}else
				{
					lblQuest1.Opacity = 0.5f;
				}
				if(!mainTowerDestroyed)
				{
					lblQuest2.Opacity = 1;
				}else
				{
					lblQuest2.Opacity = 0.5f;
				}
				if(victory)
				{
					lblQuest3.Opacity = 1;
				}else
				{
					lblQuest3.Opacity = 0.5f;
				}
				if(Difficulty > 1)
				{
					if(createdSoldier2 < 10)
					{
						lblQuest4.Opacity = 1;
					}else
					{
						lblQuest4.Opacity = 0.5f;
					}
				}
				if(Difficulty == 3)
				{
					if(TowerWasMaxUpgrade < 2)
					{
						lblQuest5.Opacity = 1;
					}else
					{
						lblQuest5.Opacity = 0.5f;
					}
				}
			}
			break;
		}
	}

	#endregion //Quests

	#region TowerProgressing
	/// <summary>
	/// Adds a tower only once. The townhall goes to index 0 and others to the end, which lets
	/// TellMeWhereToGo read the townhall as allAliveTowers[0].
	/// </summary>
	public void AddTowerToAlive(Tower twr)
	{
		if(!allAliveTowers.Contains(twr))
		{
			if(!twr.townhall)
			allAliveTowers.Add(twr);
			else
			allAliveTowers.Insert(0,twr);
		}
	}

	/// <summary>
	/// Removes the tower if present; a tower not in the list is ignored.
	/// </summary>
	public void RemoveTowerToAlive(Tower twr)
	{
		if(allAliveTowers.Contains(twr))
		{
			allAliveTowers.Remove(twr);
		}
	}

	/// <summary>
	/// In defence stance, once no player tower has an enemy in range, sends soldiers back to their
	/// own home.
	/// </summary>
	public void AllEnemyEscaped()
	{
		if(!Home.Attack)
		{
			Tower towerContainingEnemy = allAliveTowers.Where(g => g.enemyesInRange.Count>0).FirstOrDefault();
			if(towerContainingEnemy == null)
			{
				if (onDefenceAttackChanged != null)
				{
					if(human)
					{
						onDefenceAttackChanged (humanHome);
					}else
					{
						onDefenceAttackChanged (orcHome);
					}
				}
			}
		}
	}

	/// <summary>
	/// In defence stance with no enemy near any player tower, clears Attack and sends the given
	/// soldier home through StartControl, unless its isGenerate flag is set. A soldier without a
	/// matching character component is left alone.
	/// </summary>
	public void ReturnIfNeeded(GameObject mySoldier)
	{
		if(!Home.Attack)
		{
			Tower towerContainingEnemy = allAliveTowers.Where(g => g.enemyesInRange.Count>0).FirstOrDefault();
			if(towerContainingEnemy == null)
			{
				Attack = false;
				if(human)
				{
					HumanCharacter mySoldierScript = mySoldier.GetComponent<HumanCharacter>();
					if(mySoldier.GetComponent<HumanCharacter>() != null)
					{
						mySoldierScript = mySoldier.GetComponent<HumanCharacter>();
						if(!mySoldierScript.isGenerate)
						{
							mySoldierScript.StartControl(humanHome);
						}
					}
					if(mySoldier.GetComponent<HumanBossCharacter>() != null)
					{
						HumanBossCharacter mySoldierBossScript = mySoldier.GetComponent<HumanBossCharacter>();
						if(!mySoldierBossScript.isGenerate)
						{
							return;
						}
					}
				}
				else
				{
					if(mySoldier.GetComponent<OrcCharacter>() != null)
					{
						OrcCharacter mySoldierScript = mySoldier.GetComponent<OrcCharacter>();
						if(!mySoldierScript.isGenerate)
						{
							mySoldierScript.StartControl(orcHome);
						}
					}

					if(mySoldier.GetComponent<OrcBossCharacter>() != null)
					{
						OrcBossCharacter mySoldierScript = mySoldier.GetComponent<OrcBossCharacter>();
						if(!mySoldierScript.isGenerate)
						{
							mySoldierScript.StartControl(orcHome);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Picks a soldier's next target. First comes a random enemy at the townhall (index 0).
	/// Otherwise, when Attack is set, it is an enemy at the first busy tower, or the enemy home
	/// while Home.Attack holds; if neither, Defence runs and null returns. When not attacking, it
	/// is an enemy at the first busy tower (calling AttackOtherTarget if winningTheTower) or the
	/// own home. With no towers, isEnemy keeps the caller's value. A null result on level 5 falls
	/// back to Golem.
	/// </summary>
	public Transform TellMeWhereToGo(ref bool isEnemy)
	{
		Transform ret = null;

		if(allAliveTowers.Count > 0)
		{
			if(allAliveTowers[0].enemyesInRange.Count>0)
			{
				// Integer Random.Range excludes its max, so the index always lies within the range
				// list.
				ret = allAliveTowers[0].enemyesInRange[ UnityEngine.Random.Range(0, allAliveTowers[0].enemyesInRange.Count) ].transform;
				isEnemy = true;
			}else
			{
				Tower towerContainingEnemy = allAliveTowers.Where(g => g.enemyesInRange.Count>0).FirstOrDefault();
				if(Attack)
				{
					if(towerContainingEnemy != null)
					{
						ret = towerContainingEnemy.enemyesInRange[ UnityEngine.Random.Range(0, towerContainingEnemy.enemyesInRange.Count) ].transform;
						isEnemy = true;
					}else
					{
						isEnemy = false;
						if(human)
						{
							
							if(Home.Attack)
							{
								
								ret = orcHome;
							}else
							{
							if(Attack)
								Defence();
							}
						}else
						{
							if(Home.Attack)
							{
								ret = humanHome;
							}else
							{
								if(Attack)
								Defence();
							}
						}
					}
				}else
				{
					if(towerContainingEnemy != null)
					{
						if(towerContainingEnemy.winningTheTower)
						{
							ret = towerContainingEnemy.enemyesInRange[ UnityEngine.Random.Range(0, towerContainingEnemy.enemyesInRange.Count) ].transform;
							isEnemy = true; 
							AttackOtherTarget(ret);
						}else
						{
							ret = towerContainingEnemy.enemyesInRange[ UnityEngine.Random.Range(0, towerContainingEnemy.enemyesInRange.Count) ].transform;
							isEnemy = true;
						}
					}else
					{
						isEnemy = false;
						if(human)
						{	
							ret = humanHome;
						}else
						{
							ret = orcHome;
						}
					}
				}
			}
		}

		// The Golem fallback needs an object with that exact name in the level 5 scene; without it
		// the result stays null.
		if(ret == null)
		{
			if(gameLevel == 5)
			{
				GameObject mainTower = GameObject.Find("Golem");
				if(mainTower)
				{
					ret = mainTower.transform;
				}
			}
		}

		return ret;
	}
	#endregion //TowerProgressing

	#region videos and images
	/// <summary>
	/// Plays the bundled movie full screen with a black background and full controls.
	/// </summary>
	public void PlayDefeat()
	{
		Handheld.PlayFullScreenMovie("Defeat.mp4", Color.black, FullScreenMovieControlMode.Full);
	}
	
	public void PlayVictory()
	{
		Handheld.PlayFullScreenMovie("Victory.mp4", Color.black, FullScreenMovieControlMode.Full);
	}
	#endregion //videos and images
	#region StartDialog

	/// <summary>
	/// Handles a click on the start dialog. Dialog first refreshes the page; on human level 9 this
	/// advances ThirdLevel. The dialog then closes and time resumes, except on human level 9 while
	/// timesClicked is below 4. Trace: StartLevel shows page a (count 1); clicks show b (2) and c
	/// (3), and the fourth click closes it (4).
	/// </summary>
	public void StartGame()
	{
		Dialog();
		if(canClick)
		{
			if(gameLevel == 9 && Human)
			{
				if(timesClicked < 4)
				{
					pnlStartDialog.gameObject.SetActive(true);
				}else
				{
					pnlStartDialog.gameObject.SetActive(false);
					Time.timeScale = 1;
				}
			}
			else
			{
				pnlStartDialog.gameObject.SetActive(false);
				Time.timeScale = 1;
			}
		}
	}

	/// <summary>
	/// Sets the start dialog's speaker panel and text by level and race, then shows the dialog. Orc
	/// texts run in reverse, so level 1 uses lblOrcTextLevel10, which matches the orc campaign
	/// order in LevelProgressing. Human level 3 picks variant a when the Story pref is 0 or
	/// missing, and b otherwise.
	/// </summary>
	public void Dialog()
	{
		switch(gameLevel)
		{
			case 1:
				if(Human)
				{
					pnlOrcDialog.IsVisible = false;
					pnlHumanDialog.IsVisible = true;
					lblHumanText.Text = LanguageManager.Instance.GetTextValue("lblHumanTextLevel1");
				}
				else
				{
					pnlHumanDialog.IsVisible = false;
					pnlOrcDialog.IsVisible = true;
					lblOrcText.Text = LanguageManager.Instance.GetTextValue("lblOrcTextLevel10"); 
				}
				break;
			case 2:
				if(Human)
				{
					pnlOrcDialog.IsVisible = false;
					pnlHumanDialog.IsVisible = true;
					lblHumanText.Text = LanguageManager.Instance.GetTextValue("lblHumanTextLevel2");
				}
				else
				{
					pnlHumanDialog.IsVisible = false;
					pnlOrcDialog.IsVisible = true;
					lblOrcText.Text = LanguageManager.Instance.GetTextValue("lblOrcTextLevel9");
				}
				break;
			case 3:
				if(Human)
				{
					int story = PlayerPrefs.GetInt("Story"); 
					if(story == 0)
					{
						pnlOrcDialog.IsVisible = false;
						pnlHumanDialog.IsVisible = true;
						lblHumanText.Text = LanguageManager.Instance.GetTextValue("lblHumanTextLevel3a");
					}
					else
					{
						pnlOrcDialog.IsVisible = false;
						pnlHumanDialog.IsVisible = true;
						lblHumanText.Text = LanguageManager.Instance.GetTextValue("lblHumanTextLevel3b");
					}
				}
				else
				{
					pnlHumanDialog.IsVisible = false;
					pnlOrcDialog.IsVisible = true;
					lblOrcText.Text = LanguageManager.Instance.GetTextValue("lblOrcTextLevel8");
				}
				break;
			case 4:
				if(Human)
				{
					pnlOrcDialog.IsVisible = false;
					pnlHumanDialog.IsVisible = true;
					lblHumanText.Text = LanguageManager.Instance.GetTextValue("lblHumanTextLevel4");
				}
				else
				{
					pnlHumanDialog.IsVisible = false;
					pnlOrcDialog.IsVisible = true;
					lblOrcText.Text = LanguageManager.Instance.GetTextValue("lblOrcTextLevel7"); 
				}
				break;
			case 5:
				if(Human)
				{
					pnlOrcDialog.IsVisible = false;
					pnlHumanDialog.IsVisible = true;
					lblHumanText.Text = LanguageManager.Instance.GetTextValue("lblHumanTextLevel5"); 
				}
				else
				{
					pnlHumanDialog.IsVisible = false;
					pnlOrcDialog.IsVisible = true;
					lblOrcText.Text = LanguageManager.Instance.GetTextValue("lblOrcTextLevel6");
				}
				break;
			case 6:
				if(Human)
				{
					pnlOrcDialog.IsVisible = false;
					pnlHumanDialog.IsVisible = true;
					lblHumanText.Text = LanguageManager.Instance.GetTextValue("lblHumanTextLevel6");
				}
				else
				{
					pnlHumanDialog.IsVisible = false;
					pnlOrcDialog.IsVisible = true;
					lblOrcText.Text = LanguageManager.Instance.GetTextValue("lblOrcTextLevel5");
				}
				break;
			case 7:
				if(Human)
				{
					pnlOrcDialog.IsVisible = false;
					pnlHumanDialog.IsVisible = true;
					lblHumanText.Text = LanguageManager.Instance.GetTextValue("lblHumanTextLevel7"); 
				}
				else
				{
					pnlHumanDialog.IsVisible = false;
					pnlOrcDialog.IsVisible = true;
					lblOrcText.Text = LanguageManager.Instance.GetTextValue("lblOrcTextLevel4");
				}
				break;
			case 8:
				if(Human)
				{
					pnlOrcDialog.IsVisible = false;
					pnlHumanDialog.IsVisible = true;
					lblHumanText.Text = LanguageManager.Instance.GetTextValue("lblHumanTextLevel8");
				}
				else
				{
					pnlHumanDialog.IsVisible = false;
					pnlOrcDialog.IsVisible = true;
					lblOrcText.Text = LanguageManager.Instance.GetTextValue("lblOrcTextLevel3"); 
				}
				break;
			case 9:
				if(Human)
				{
					ThirdLevel();
				}
				else
				{
					pnlHumanDialog.IsVisible = false;
					pnlOrcDialog.IsVisible = true;
					lblOrcText.Text = LanguageManager.Instance.GetTextValue("lblOrcTextLevel2"); 
				}
				break;
			case 10:
				if(Human)
				{
					pnlOrcDialog.IsVisible = false;
					pnlHumanDialog.IsVisible = true;
					lblHumanText.Text = LanguageManager.Instance.GetTextValue("lblHumanTextLevel10");
				}
				else
				{
					pnlHumanDialog.IsVisible = false;
					pnlOrcDialog.IsVisible = true;
					lblOrcText.Text = LanguageManager.Instance.GetTextValue("lblOrcTextLevel1");
				}
				break;
		}
		pnlStartDialog.IsVisible = true;
	}

	/// <summary>
	/// Pages the human level 9 dialog by timesClicked, one page per call. Values 0 to 2 show three
	/// texts, the second on the orc panel. Value 3 closes the dialog and resumes time.
	/// </summary>
	public void ThirdLevel()
	{
		switch (gameLevel)
		{
		case 9:
			if(Human)
			{
				switch(timesClicked)
				{
				case 0:
					pnlOrcDialog.IsVisible = false;
					pnlHumanDialog.IsVisible = true;
					lblHumanText.Text = LanguageManager.Instance.GetTextValue("lblHumanTextLevel9a");
					timesClicked++;
					Debug.Log(timesClicked);
					break;
				case 1:
					pnlHumanDialog.IsVisible = false;
					pnlOrcDialog.IsVisible = true;
					lblOrcText.Text = LanguageManager.Instance.GetTextValue("lblHumanTextLevel9b");
					timesClicked++;
					Debug.Log(timesClicked);
					break;
				case 2:
					pnlOrcDialog.IsVisible = false;
					pnlHumanDialog.IsVisible = true;
					lblHumanText.Text = LanguageManager.Instance.GetTextValue("lblHumanTextLevel9c");
					timesClicked++;
					Debug.Log(timesClicked); 
					break;
				case 3:
					pnlStartDialog.gameObject.SetActive(false);
					timesClicked++;
					Time.timeScale = 1;
					Debug.Log(timesClicked);
					break;
				}
			}else
			{
				pnlStartDialog.gameObject.SetActive(false);
				StartGame();
				timesClicked = 0;
			}
			break;
		}
	}
	#endregion //StartDialog

	/// <summary>
	/// Sum of the current soldier counts, not of the created totals.
	/// </summary>
	public int NumberOfMilitary ()
	{
		return Soldier1 + Soldier2 + Soldier3;
	}

	#region quit

	/// <summary>
	/// Marks the player as out of the game in the PlayerInGame pref on quit.
	/// </summary>
	public void OnApplicationQuit()
	{
		PlayerPrefs.SetString("PlayerInGame","False");
	}
	
	#endregion
	
	#region Notifications
	/// <summary>
	/// Pays a social reward: state 1 (share) and state 3 (screenshot) give 100 coins, state 2
	/// (invite) 300. Each keeps a PlayerPrefs flag and a per-scene bool. Share and screenshot pay
	/// only while their flag is missing or 0. An invite with its flag already set pays 50 once per
	/// scene. With the flag missing, an invite pays 300 without any announcement. Other states do
	/// nothing.
	/// </summary>
	public void AwardPlayerFacebook(int state)
	{
		switch(state)
		{
		case 1:
			// daj sta se dobija za izvrsavanje quest-a
			if(PlayerPrefs.HasKey("FacebookPostShare"))
			{
				if(PlayerPrefs.GetInt("FacebookPostShare") == 0)
				{
					if(!fbShared)
					{
						PlayerPrefs.SetInt("FacebookPostShare",1);
						shop.AddCoins(100);
						lblAnouncement.Show();
						lblAnouncement.Text = LanguageManager.Instance.GetTextValue("lblVictoryAnoucementFacebookShare")+" 100 "+LanguageManager.Instance.GetTextValue("lblVictoryAnoucementCoins");
						lblAnouncement.GetComponent<dfTweenFloat>().Play();
						fbShared = true;
					}
				}
			}else
			{
				if(!fbShared)
				{
					PlayerPrefs.SetInt("FacebookPostShare",1);
					shop.AddCoins(100);
					lblAnouncement.Show();
					lblAnouncement.Text = LanguageManager.Instance.GetTextValue("lblVictoryAnoucementFacebookShare")+" 100 "+LanguageManager.Instance.GetTextValue("lblVictoryAnoucementCoins");
					lblAnouncement.GetComponent<dfTweenFloat>().Play();
					fbShared = true;
				}
			}
			break;
		case 2:
			// daj sta se dobija za izvrsavanje quest-a
			if(PlayerPrefs.HasKey("FacebookInvite"))
			{
				if(PlayerPrefs.GetInt("FacebookInvite") == 0)
				{
					if(!fbInvited)
					{
						PlayerPrefs.SetInt("FacebookInvite",1);
						shop.AddCoins(300);
						lblAnouncement.Show();
						lblAnouncement.Text = LanguageManager.Instance.GetTextValue("lblVictoryAnoucementFacebookInvite")+" 300 "+LanguageManager.Instance.GetTextValue("lblVictoryAnoucementCoins");
						lblAnouncement.GetComponent<dfTweenFloat>().Play();
						fbInvited = true;
					}
				}else
				{
					if(!fbInvited)
					{
						shop.AddCoins(50);
						lblAnouncement.Show();
						lblAnouncement.Text = LanguageManager.Instance.GetTextValue("lblVictoryAnoucementFacebookInvite")+" 50 "+LanguageManager.Instance.GetTextValue("lblVictoryAnoucementCoins");
						lblAnouncement.GetComponent<dfTweenFloat>().Play();
						fbInvited = true;
					}
				}
			}else
			{
				if(!fbInvited)
				{
					PlayerPrefs.SetInt("FacebookInvite",1);
					shop.AddCoins(300);
					fbInvited = true;
				}
			}
			if(!fbInvited)
			{
				shop.AddCoins(100);
				fbInvited = true;
			}
			break;
		case 3:
			// daj sta se dobija za izvrsavanje quest-a
			if(PlayerPrefs.HasKey("FacebookScreenShot"))
			{
				if(PlayerPrefs.GetInt("FacebookScreenShot") == 0)
				{
					if(!fbScreenshotted)
					{
						PlayerPrefs.SetInt("FacebookScreenShot",1);
						shop.AddCoins(100);
						lblAnouncement.Show();
						lblAnouncement.Text = LanguageManager.Instance.GetTextValue("lblVictoryAnoucementFacebookScreenShot")+" 100 "+LanguageManager.Instance.GetTextValue("lblVictoryAnoucementCoins");
						lblAnouncement.GetComponent<dfTweenFloat>().Play();
						fbScreenshotted = true;
					}
				}
			}else
			{
				if(!fbScreenshotted)
				{
					PlayerPrefs.SetInt("FacebookScreenShot",1);
					shop.AddCoins(100);
					lblAnouncement.Show();
					lblAnouncement.Text = LanguageManager.Instance.GetTextValue("lblVictoryAnoucementFacebookScreenShot")+" 100 "+LanguageManager.Instance.GetTextValue("lblVictoryAnoucementCoins");
					lblAnouncement.GetComponent<dfTweenFloat>().Play();
					fbScreenshotted = true;
				}
			}
			break;
		default:
			break;
		}
	}
	#endregion

	#region AwardingPlayer
	/// <summary>
	/// Grades the match at its end into 0 to 3 stars, pays the reward and saves the grade. A base
	/// condition, usually quests 1 to 3, must hold. On difficulty 2 a fourth goal lifts the grade
	/// to 2; on difficulty 3 goals four and five each add a star. Rewards: 100 coins, 200 coins, or
	/// 1 gem; 0 stars pays nothing. Example: human level 2, difficulty 3, base met, createdSoldier2
	/// at 3, TowerWasMaxUpgrade at 2: 2 stars, 200 coins.
	/// </summary>
	private int EndOfQuests()
	{
		int onlyOneStarDone = 0;
		switch(gameLevel)
		{
		case 1:
			if(Human)
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasBuilt>=1 && victory)
					{
						onlyOneStarDone=1;
						ShopCoins += 100;	
					}	
					break;
				case 2:
					if(TowerWasBuilt>=1 && victory)
					{
						if( TowerWasMaxUpgrade >= 2 )
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}
						else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					} 
					break;
					
				case 3:
					if(TowerWasBuilt>=1 && victory)
					{
						if( TowerWasMaxUpgrade >= 2 )
						{
							if(createdSoldier2 >= 10)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}
							else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}
						else
						{
							if(createdSoldier2 >= 10)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
							else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
				
			}
			else
			{
				switch (Difficulty)
				{
				case 1:
					// Orc level 1's base needs the AI to have destroyed fewer than 2 towers, plus
					// 15 and 10 creations of the second and third soldier types.
					if((ai.towersDestroy < 2 && createdSoldier2 >= 15 && createdSoldier3 >= 10))
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if((ai.towersDestroy < 2 && createdSoldier2 >= 15 && createdSoldier3 >= 10))
					{
						// createdSoldier1 must be between 1 and 4: building none, or five or more,
						// misses this goal.
						if(createdSoldier1 > 0 && createdSoldier1 < 5)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if((ai.towersDestroy < 2 && createdSoldier2 >= 15 && createdSoldier3 >= 10))
					{
						if(createdSoldier1 > 0 && createdSoldier1 < 5)
						{
							if(TowerWasMaxUpgrade>= 5)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade>= 5)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			break;
		case 2:
			if(Human)
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasBuilt>=2 && createdSoldier1 >= 5 && EnemyWasKilled >= 10)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
					
				case 2:
					if(TowerWasBuilt>=2 && createdSoldier1 >= 5 && EnemyWasKilled >= 10)
					{
						if(createdSoldier2 >= 5)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}
						else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasBuilt>=2 && createdSoldier1 >= 5 && EnemyWasKilled >= 10)
					{
						if(createdSoldier2 >= 5)
						{
							if(TowerWasMaxUpgrade >= 2)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 2)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			else
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasMaxUpgrade >= 3 && createdSoldier2 >= 15 && createdSoldier3 >= 8)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasMaxUpgrade >= 3 && createdSoldier2 >= 15 && createdSoldier3 >= 8)
					{
						if(TowerWasDestroyed >= 3)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}
						else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasMaxUpgrade >= 3 && createdSoldier2 >= 15 && createdSoldier3 >= 8)
					{
						if(TowerWasDestroyed >= 3)
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			break;
		case 3:
			if(Human)
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasBuilt>=3 && createdSoldier1 >= 10 && victory)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasBuilt>=3 && createdSoldier1 >= 10 && victory)
					{
						if(enemiesKilled >= 10)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasBuilt>=3 && createdSoldier1 >= 10 && victory)
					{
						if(enemiesKilled >= 10)
						{
							if(TowerWasMaxUpgrade >= 3)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 3)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			else
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasMaxUpgrade >= 3 && createdSoldier3 >= 5 && TowerWasDestroyed >= 3)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasMaxUpgrade >= 3 && createdSoldier3 >= 5 && TowerWasDestroyed >= 3)
					{
						if(createdSoldier2 >= 15)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}
						else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasMaxUpgrade >= 3 && createdSoldier3 >= 5 && TowerWasDestroyed >= 3)
					{
						if(createdSoldier2 >= 15)
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			break;
		case 4:
			if(Human)
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasBuilt>=3 && TowerWasMaxUpgrade >= 1 && createdSoldier2 >= 5)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasBuilt>=3 && TowerWasMaxUpgrade >= 1 && createdSoldier2 >= 5)
					{
						if(enemiesKilled >= 15)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasBuilt>=3 && TowerWasMaxUpgrade >= 1 && createdSoldier2 >= 5)
					{
						if(enemiesKilled >= 15)
						{
							if(TowerWasMaxUpgrade >= 3)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 3)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			else
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasMaxUpgrade >= 3 && createdSoldier2 >= 10 && TowerWasDestroyed >= 2)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasMaxUpgrade >= 3 && createdSoldier2 >= 10 && TowerWasDestroyed >= 2)
					{
						if(createdSoldier1 > 0 && createdSoldier1 < 5)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasMaxUpgrade >= 3 && createdSoldier2 >= 10 && TowerWasDestroyed >= 2)
					{
						if(createdSoldier1 > 0 && createdSoldier1 < 5)
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			break;
		case 5:
			if(Human)
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasMaxUpgrade >=1 && createdSoldier3 >= 5 && ai.towersDestroy < 2)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasMaxUpgrade >=1 && createdSoldier3 >= 5 && ai.towersDestroy < 2)
					{
						if(createdSoldier2 >= 15)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasMaxUpgrade >=1 && createdSoldier3 >= 5 && ai.towersDestroy < 2)
					{
						if(createdSoldier2 >= 15)
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			else
			{
				switch (Difficulty)
				{
				case 1:
					// Orc level 5 puts the createdSoldier1 1-to-4 goal into the base condition, so
					// building none or five or more grades the match 0 stars.
					if(TowerWasMaxUpgrade >= 3 && EnemyWasKilled >= 15 && createdSoldier1 > 0 && createdSoldier1 < 5)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasMaxUpgrade >= 3 && EnemyWasKilled >= 15 && createdSoldier1 > 0 && createdSoldier1 < 5)
					{
						if(createdSoldier3 >= 8)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}
						else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasMaxUpgrade >= 3 && EnemyWasKilled >= 15 && createdSoldier1 > 0 && createdSoldier1 < 5)
					{
						if(createdSoldier3 >= 8)
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			break;
		case 6:
			if(Human)
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasMaxUpgrade >=2 && EnemyWasKilled >= 15 && createdSoldier1 > 0 && createdSoldier1 < 5)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasMaxUpgrade >=2 && EnemyWasKilled >= 15 && createdSoldier1 > 0 && createdSoldier1 < 5)
					{
						if(createdSoldier3 >= 10)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasMaxUpgrade >=2 && EnemyWasKilled >= 15 && createdSoldier1 > 0 && createdSoldier1 < 5)
					{
						if(createdSoldier3 >= 10)
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			else
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasMaxUpgrade >= 2 && createdSoldier3 >= 5 && ai.towersDestroy < 2)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasMaxUpgrade >= 2 && createdSoldier3 >= 5 && ai.towersDestroy < 2)
					{
						if(createdSoldier2 >= 15)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}
						else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasMaxUpgrade >= 2 && createdSoldier3 >= 5 && ai.towersDestroy < 2)
					{
						if(createdSoldier2 >= 15)
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			break;
		case 7:
			if(Human)
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasMaxUpgrade >=3 && createdSoldier2 >= 10 && TowerWasDestroyed >= 2)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasMaxUpgrade >=3 && createdSoldier2 >= 10 && TowerWasDestroyed >= 2)
					{
						if(createdSoldier1 > 0 && createdSoldier1 < 5)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasMaxUpgrade >=3 && createdSoldier2 >= 10 && TowerWasDestroyed >= 2)
					{
						if(createdSoldier1 > 0 && createdSoldier1 < 5)
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			else
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasBuilt >= 3 && TowerWasMaxUpgrade >= 1 && createdSoldier2 >= 5)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasBuilt >= 3 && TowerWasMaxUpgrade >= 1 && createdSoldier2 >= 5)
					{
						if(EnemyWasKilled >= 15)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}
						else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasBuilt >= 3 && TowerWasMaxUpgrade >= 1 && createdSoldier2 >= 5)
					{
						if(EnemyWasKilled >= 15)
						{
							if(TowerWasMaxUpgrade >= 3)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 3)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			break;
		case 8:
			if(Human)
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasMaxUpgrade >=3 && createdSoldier3 >= 5 && TowerWasDestroyed >= 3)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasMaxUpgrade >=3 && createdSoldier3 >= 5 && TowerWasDestroyed >= 3)
					{
						if(EnemyWasKilled >= 15)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasMaxUpgrade >=3 && createdSoldier3 >= 5 && TowerWasDestroyed >= 3)
					{
						if(EnemyWasKilled >= 15)
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			else
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasBuilt >= 3 && createdSoldier1 >= 10 && victory)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasBuilt >= 3 && createdSoldier1 >= 10 && victory)
					{
						if(EnemyWasKilled >= 10)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}
						else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasBuilt >= 3 && createdSoldier1 >= 10 && victory)
					{
						if(EnemyWasKilled >= 10)
						{
							if(TowerWasMaxUpgrade >= 2)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 2)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			break;
		case 9:
			if(Human)
			{
				switch (Difficulty)
				{
				case 1:
					if(ai.towersDestroy < 2 && createdSoldier2 >= 15 && createdSoldier3 >= 8)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(ai.towersDestroy < 2 && createdSoldier2 >= 15 && createdSoldier3 >= 8)
					{
						if(TowerWasDestroyed >= 3)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(ai.towersDestroy < 2 && createdSoldier2 >= 15 && createdSoldier3 >= 8)
					{
						if(TowerWasDestroyed >= 3)
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			else
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasBuilt >= 2 && createdSoldier1 >= 5 && EnemyWasKilled >= 10)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasBuilt >= 2 && createdSoldier1 >= 5 && EnemyWasKilled >= 10)
					{
						if(createdSoldier2 >= 10)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}
						else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasBuilt >= 2 && createdSoldier1 >= 5 && EnemyWasKilled >= 10)
					{
						if(createdSoldier2 >= 10)
						{
							if(TowerWasMaxUpgrade >= 2)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 2)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			break;
		case 10:
			if(Human)
			{
				switch (Difficulty)
				{
				case 1:
					if(ai.towersDestroy < 2 && createdSoldier3 >= 10 && victory)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(ai.towersDestroy < 2 && createdSoldier3 >= 10 && victory)
					{
						if(createdSoldier1 > 0 && createdSoldier1 < 5)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}
						else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(ai.towersDestroy < 2 && createdSoldier3 >= 10 && victory)
					{
						if(createdSoldier1 > 0 && createdSoldier1 < 5)
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 5)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			else
			{
				switch (Difficulty)
				{
				case 1:
					if(TowerWasBuilt >=1 && victory)
					{
						onlyOneStarDone = 1;
						ShopCoins += 100;
					}
					break;
				case 2:
					if(TowerWasBuilt >=1 && victory)
					{
						if(createdSoldier2 >= 10)
						{
							onlyOneStarDone = 2;
							ShopCoins += 200;
						}
						else
						{
							onlyOneStarDone = 1;
							ShopCoins += 100;
						}
					}
					break;
				case 3:
					if(TowerWasBuilt >=1 && victory)
					{
						if(createdSoldier2 >= 10)
						{
							if(TowerWasMaxUpgrade >= 2)
							{
								onlyOneStarDone = 3;
								ShopGems++;
							}else
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}
						}else
						{
							if(TowerWasMaxUpgrade >= 2)
							{
								onlyOneStarDone = 2;
								ShopCoins += 200;
							}else
							{
								onlyOneStarDone = 1;
								ShopCoins += 100;
							}
						}
					}
					break;
				}
			}
			break;
		}
		// Saves the grade for this level; SaveStars keeps only an improvement over a stored entry.
		SaveStars(gameLevel, onlyOneStarDone);
		return onlyOneStarDone;
	}

	/// <summary>
	/// Keeps the best star count per level in the HumanStars or OrcStars pref, a JSON object keyed
	/// level1, level2 and so on. It only raises an existing entry: a missing pref, JSON that is not
	/// an object, or a missing key leaves everything unchanged. Example: stored level3 is 1 and the
	/// new grade is 2, so 2 is written back; a new grade of 1 writes nothing.
	/// </summary>
	public void SaveStars(int level, int numberOfStars)
	{
		Dictionary<string,object> tmp;
		object tmp2 = 0;
		if(Human)
		{
			if(PlayerPrefs.HasKey("HumanStars"))
			{
				tmp = MiniJSON.Json.Deserialize(PlayerPrefs.GetString("HumanStars")) as Dictionary<string, object>;
				if(tmp != null)
				{
					if(tmp.TryGetValue("level"+level,out tmp2))
					{
						int parsed = System.Convert.ToInt32(tmp2);
						if(parsed < numberOfStars)
						{
							tmp["level"+level] = numberOfStars;
							PlayerPrefs.SetString("HumanStars",MiniJSON.Json.Serialize(tmp));
						}
					}
				}
			}
		}else
		{
			if(PlayerPrefs.HasKey("OrcStars"))
			{
				tmp = MiniJSON.Json.Deserialize(PlayerPrefs.GetString("OrcStars")) as Dictionary<string, object>;
				if(tmp != null)
				{
					if(tmp.TryGetValue("level"+level,out tmp2))
					{
						int parsed = System.Convert.ToInt32(tmp2);
						if(parsed < numberOfStars)
						{
							tmp["level"+level] = numberOfStars;
							PlayerPrefs.SetString("OrcStars",MiniJSON.Json.Serialize(tmp));
						}
					}
				}
			}
		}
	}
	#endregion
	#region FoodByLevel
	
	/// <summary>
	/// Starting food per level and race; every case gives 1800. A level outside 1 to 10 leaves food
	/// at its default of 0, and the label is not refreshed.
	/// </summary>
	private void FoodByLevel(int gameLevel)
	{
		switch(gameLevel)
		{
		case 1:
			if(Human)
			{
				Food = 1800;
			}else
			{
				Food = 1800;
			}
			break;
		case 2:
			if(Human)
			{
				Food = 1800;
			}else
			{
				Food = 1800;
			}
			break;
		case 3:
			if(Human)
			{
				Food = 1800;
			}else
			{
				Food = 1800;
			}
			break;
		case 4:
			if(Human)
			{
				Food = 1800;
			}else
			{
				Food = 1800;
			}
			break;
		case 5:
			if(Human)
			{
				Food = 1800;
			}else
			{
				Food = 1800;
			}
			break;
		case 6:
			if(Human)
			{
				Food = 1800;
			}else
			{
				Food = 1800;
			}
			break;
		case 7:
			if(Human)
			{
				Food = 1800;
			}else
			{
				Food = 1800;
			}
			break;
		case 8:
			if(Human)
			{
				Food = 1800;
			}else
			{
				Food = 1800;
			}
			break;
		case 9:
			if(Human)
			{
				Food = 1800;
			}else
			{
				Food = 1800;
			}
			break;
		case 10:
			if(Human)
			{
				Food = 1800;
			}else
			{
				Food = 1800;
			}
			break;
		}
	}
	#endregion
	/// <summary>
	/// Player's trumpet: disables the button, then flies the race's creature from its start marker
	/// towards the finish. Each species is spawned from the Characters pool once and cached in
	/// eagleCreature or dragonCreature, so later calls reuse it even after the AI used
	/// trumpetCreature. Turning it inactive then active restarts it before FlyBird.Fly.
	/// ResetTrumpet returns the button after 150 s of scaled time. Nothing happens while
	/// isAITrumpetActive is set.
	/// </summary>
	public void Trumpet()
	{
		if(!isAITrumpetActive)
		{
			btnTrumpet.IsInteractive=false;
			btnTrumpet.IsEnabled=false;
			if(human)
			{
				if(trumpetCreature == null)
				{
					// Markers are found by name, so the scene needs EagleStart and EagleFinish, or
					// DragonStart and DragonFinish for orcs.
					trumpetCreatureStart = GameObject.Find("EagleStart");
					trumpetCreatureStop = GameObject.Find("EagleFinish");
					GameObject orlovi = Resources.Load("Prefabs/Characters/Human/WhiteEagle") as GameObject;
					trumpetCreature =  PoolManager.Pools["Characters"].Spawn(orlovi,trumpetCreatureStart.transform.position,trumpetCreatureStart.transform.rotation);
					if(eagleCreature == null)
					{
						eagleCreature=trumpetCreature;
					}

				}else
				{
					trumpetCreatureStart = GameObject.Find("EagleStart");
					trumpetCreatureStop = GameObject.Find("EagleFinish");
					
					if(eagleCreature == null)
					{
						GameObject orlovi = Resources.Load("Prefabs/Characters/Human/WhiteEagle") as GameObject;
						trumpetCreature =  PoolManager.Pools["Characters"].Spawn(orlovi,trumpetCreatureStart.transform.position,trumpetCreatureStart.transform.rotation);
						eagleCreature = trumpetCreature;
					}else
					{
						trumpetCreature = eagleCreature;
					}
				}
				cAudio.PlayMeteoEffect("Orao dolazi",cAudio.gameObject.transform.position);
				trumpetCreature.SetActive(false);
				trumpetCreature.SetActive(true);
				trumpetCreature.transform.position = trumpetCreatureStart.transform.position;
				FlyBird fb =trumpetCreature.GetComponent<FlyBird>();
				fb.transform.LookAt(trumpetCreatureStop.transform);
				fb.Fly();
			}else{
				if(trumpetCreature == null)
				{
					trumpetCreatureStart = GameObject.Find("DragonStart");
					trumpetCreatureStop = GameObject.Find("DragonFinish");
					GameObject zmajevi = Resources.Load("Prefabs/Characters/Orc/Dragon") as GameObject;
					trumpetCreature = PoolManager.Pools["Characters"].Spawn(zmajevi,trumpetCreatureStart.transform.position,trumpetCreatureStart.transform.rotation);
					if(dragonCreature == null)
					{
						dragonCreature=trumpetCreature;
					}
				}else
				{
					trumpetCreatureStart = GameObject.Find("DragonStart");
					trumpetCreatureStop = GameObject.Find("DragonFinish");
					
					if(dragonCreature == null)
					{
						GameObject zmajevi = Resources.Load("Prefabs/Characters/Orc/Dragon") as GameObject;
						trumpetCreature = PoolManager.Pools["Characters"].Spawn(zmajevi,trumpetCreatureStart.transform.position,trumpetCreatureStart.transform.rotation);
						dragonCreature = trumpetCreature;
					}else
					{
						trumpetCreature = dragonCreature;
					}
				}
				cAudio.PlayEffect("Zmaj Dolazak");
				trumpetCreature.SetActive(false);
				trumpetCreature.SetActive(true);
				trumpetCreature.transform.position = trumpetCreatureStart.transform.position;
				FlyBird fb =trumpetCreature.GetComponent<FlyBird>();
				fb.transform.LookAt(trumpetCreatureStop.transform);
				fb.Fly();
			}
			Invoke("ResetTrumpet",150);
		}
	}

	/// <summary>
	/// AI trumpet: the same flight with the opponent's creature (the eagle when the player is orc,
	/// the dragon when the player is human). It sets ai.trumpetUsed and leaves the player's button
	/// alone.
	/// </summary>
	public void TrumpetAI()
	{
		if(!isAITrumpetActive)
		{
			if(!human)
			{
				if(trumpetCreature == null)
				{
					trumpetCreatureStart = GameObject.Find("EagleStart");
					trumpetCreatureStop = GameObject.Find("EagleFinish");
					GameObject orlovi = Resources.Load("Prefabs/Characters/Human/WhiteEagle") as GameObject;
					trumpetCreature =  PoolManager.Pools["Characters"].Spawn(orlovi,trumpetCreatureStart.transform.position,trumpetCreatureStart.transform.rotation);
					ai.trumpetUsed = true;
					if(eagleCreature == null)
					{
						eagleCreature=trumpetCreature;
					}
				}else
				{
					trumpetCreatureStart = GameObject.Find("EagleStart");
					trumpetCreatureStop = GameObject.Find("EagleFinish");
					
					if(eagleCreature == null)
					{
						GameObject orlovi = Resources.Load("Prefabs/Characters/Human/WhiteEagle") as GameObject;
						trumpetCreature =  PoolManager.Pools["Characters"].Spawn(orlovi,trumpetCreatureStart.transform.position,trumpetCreatureStart.transform.rotation);
						eagleCreature = trumpetCreature;
					}else
					{
						trumpetCreature = eagleCreature;
					}
					ai.trumpetUsed = true;
				}
				cAudio.PlayMeteoEffect("Orao dolazi",cAudio.gameObject.transform.position);
				trumpetCreature.SetActive(false);
				trumpetCreature.SetActive(true);
				trumpetCreature.transform.position = trumpetCreatureStart.transform.position;
				FlyBird fb =trumpetCreature.GetComponent<FlyBird>();
				fb.transform.LookAt(trumpetCreatureStop.transform);
				fb.Fly();
			}else{
				if(trumpetCreature == null)
				{
					trumpetCreatureStart = GameObject.Find("DragonStart");
					trumpetCreatureStop = GameObject.Find("DragonFinish");
					GameObject zmajevi = Resources.Load("Prefabs/Characters/Orc/Dragon") as GameObject;
					trumpetCreature = PoolManager.Pools["Characters"].Spawn(zmajevi,trumpetCreatureStart.transform.position,trumpetCreatureStart.transform.rotation);
					ai.trumpetUsed = true;
					if(dragonCreature == null)
					{
						dragonCreature=trumpetCreature;
					}
				}else
				{
					trumpetCreatureStart = GameObject.Find("DragonStart");
					trumpetCreatureStop = GameObject.Find("DragonFinish");
					ai.trumpetUsed = true;
					if(dragonCreature == null)
					{
						GameObject zmajevi = Resources.Load("Prefabs/Characters/Orc/Dragon") as GameObject;
						trumpetCreature = PoolManager.Pools["Characters"].Spawn(zmajevi,trumpetCreatureStart.transform.position,trumpetCreatureStart.transform.rotation);
						dragonCreature = trumpetCreature;
					}else
					{
						trumpetCreature = dragonCreature;
					}
				}
				cAudio.PlayEffect("Zmaj Dolazak");
				trumpetCreature.SetActive(false);
				trumpetCreature.SetActive(true);
				trumpetCreature.transform.position = trumpetCreatureStart.transform.position;
				FlyBird fb =trumpetCreature.GetComponent<FlyBird>();
				fb.transform.LookAt(trumpetCreatureStop.transform);
				fb.Fly();
			}
		}
	}
	public bool isAITrumpetActive;

	/// <summary>
	/// Shows and enables the boss button only when Constants.UPDATE_VERSION is 2 or more; otherwise
	/// it hides and disables it.
	/// </summary>
	public void VersionUnlocks()
	{
		if(Constants.UPDATE_VERSION >= 2)
		{
			btnBoss.IsInteractive=true;
			btnBoss.IsEnabled=true;
			btnBoss.IsVisible = true;
		}else
		{
			btnBoss.IsInteractive=false;
			btnBoss.IsEnabled=false;
			btnBoss.IsVisible = false;
		}
	}

	/// <summary>
	/// Summons a boss: disables the button and creates soldier type 3 at spawn point 3 of the
	/// player's race, from the scene's PositionHandler. Its arrays need at least four entries. The
	/// button is re-enabled 300 s later through ResetBoss.
	/// </summary>
	public void OrcBoss()
	{
		if(Constants.UPDATE_VERSION >= 2)
		{
			btnBoss.IsInteractive=false;
			btnBoss.IsEnabled=false;
			PositionHandler spawn = FindObjectOfType(typeof(PositionHandler)) as PositionHandler;
			Home.CreateSoldier(human?spawn.humans[3]:spawn.orcs[3],3);
			Invoke("ResetBoss",300);
		}
	}
	/// <summary>
	/// Reached through Invoke from Trumpet, 150 s after a call.
	/// </summary>
	private void ResetTrumpet()
	{
		btnTrumpet.IsInteractive=true;
		btnTrumpet.IsEnabled=true;
	}
	private void ResetBoss()
	{
		btnBoss.IsInteractive=true;
		btnBoss.IsEnabled=true;
	}

	#region Score
	// The score server's address: the setting SCORE_SERVICE_URL (environment), else the game's own server.
	// The player's data travels in the request's body, not in the address.
	private static readonly string SCORE_SERVICE_URL = System.Environment.GetEnvironmentVariable("SCORE_SERVICE_URL") ?? "https://scores.example:11148/";
	/// <summary>
	/// Sent as the appid field in both score requests.
	/// </summary>
	private const int SCORE_APP_ID = 0;

	/// <summary>
	/// Posts the score as one form field, ht, holding JSON with nickname, email, score, appid and
	/// the device id, then logs the parsed reply.
	/// </summary>
	private IEnumerator SendScore()
	{
		Dictionary<string, object> ht = new Dictionary<string, object>();
		ht.Add ("nickname", PlayerPrefs.GetString("playerName"));
		ht.Add ("email", PlayerPrefs.GetString("userEmail"));
		ht.Add ("score", playerScore);
		ht.Add ("appid", SCORE_APP_ID);
		ht.Add ("UDID", SystemInfo.deviceUniqueIdentifier);
		WWWForm form = new WWWForm();
		form.AddField("ht", MiniJsonExtensions.dictionaryToJsonMiniJSON (ht));
		WWW www = new WWW (SCORE_SERVICE_URL + "Service/UserService/SetScore", form);
		yield return www;
		ht.Clear ();
		string response = GetStringForResponse (www.text);
		Debug.Log(response);
	}
	
	/// <summary>
	/// Refreshes playerScore from the server, adds this match's kills and posts the total. Example:
	/// server total 120 plus 15 kills sends 135. If the fetched reply isn't an integer, the old
	/// playerScore is used, which is 0 in a new scene.
	/// </summary>
	private IEnumerator SendMyScoreKillsToLeaderboard(int killedInThisGame)
	{
		yield return StartCoroutine(GetPlayerScore());
		playerScore += killedInThisGame;
		SendScoreNow();
	}

	/// <summary>
	/// Starts SendScore by name, only when the LoggedIn pref is 1.
	/// </summary>
	public void SendScoreNow()
	{
		if(LoggedIn)
		StartCoroutine("SendScore");
	}
	
	/// <summary>
	/// Fetches the stored total. playerScore changes only if the reply parses as an integer.
	/// </summary>
	private IEnumerator GetPlayerScore()
	{
		Dictionary<string, object> ht = new Dictionary<string, object> ();
		ht.Add ("nickname", PlayerPrefs.GetString("playerName"));
		ht.Add ("email", PlayerPrefs.GetString("userEmail"));
		ht.Add ("appid", SCORE_APP_ID);
		WWWForm form = new WWWForm();
		form.AddField("ht", MiniJsonExtensions.dictionaryToJsonMiniJSON (ht));
		WWW www = new WWW (SCORE_SERVICE_URL + "Service/UserService/GetPlayerScore", form);
		yield return www;
		ht.Clear ();
		string response = GetStringForResponse (www.text);
		int score;
		if(int.TryParse(response, out score))
		{
			playerScore = score;	
		}
	}
	
	/// <summary>
	/// Replies arrive as XML, and this returns the text of the first string element. With
	/// XmlResolver set to null, external references in the reply are not loaded. An empty reply is
	/// returned unchanged. Malformed XML, or a reply with no string element, throws.
	/// </summary>
	private string GetStringForResponse(string text) {
		if (text != string.Empty) {
			XmlDocument xml = new XmlDocument ();
			xml.XmlResolver = null;
			xml.LoadXml (text);

			return xml.GetElementsByTagName ("string") [0].InnerText;
		}
		return text;
	}
	
	#endregion //Score
	
	/// <summary>
	/// Ad module callbacks; each only prints the placement and, on failure, the error and the
	/// cached flag.
	/// </summary>
	void onModuleClosedEvent(string placement)
	{
		print ("onModuleClosed:" + placement);
	}
	void onModuleFailedEvent(string placement, string error, bool cached)
	{
		print ("onModuleFailed:" + placement + ":" + error + ":" + cached);
	}
	void onModuleLoadedEvent(string placement)
	{
		print ("onModuleLoaded:" + placement);
	}
	void onModuleCachedEvent(string placement)
	{
		print ("onModuleCached:" + placement);
	}
}
