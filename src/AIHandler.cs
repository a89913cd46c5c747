/*
 * Runs the computer-controlled side of a match. It spawns waves of soldiers through myHome, builds
 * and upgrades towers on tagged terrain slots, and tells listeners where soldiers should go by
 * raising onDefenceAttackChanged or onAttackObject with a target Transform. StartAwake must be
 * called first: it stores the DfManagerInGame, subscribes to time and weather events, loads
 * per-level numbers and starts AIStart, which runs BuildTowers alongside the wave loop. The attack
 * or defence stance lives on myHome through Attack, so spawning, AttackDefence, ReturnIfNeeded and
 * TellMeWhereToGo all read and flip one shared flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class AIHandler : MonoBehaviour
{
    /// <summary>
    /// When set, Start spawns 20 to 29 soldiers at once (the integer Random.Range excludes 30).
    /// Each comes from PoHandler.orcs at index 0 to 2, with level index + 1, whichever side is in
    /// play.
    /// </summary>
    public bool test;
	/// <summary>
	/// AIStart runs a fixed-interval AttackDefence loop for OnTime and the soldier-counting wave
	/// loop for NumberSoldiers; attackModel selects which.
	/// </summary>
	public enum ModelAttack
	{OnTime, NumberSoldiers}


    /// <summary>
    /// Slot count used as the modulus for every towerId step. The 5 here holds only until
    /// PositionInit replaces it with the number of terrain slots found.
    /// </summary>
    int towerModuo = 5;
    /// <summary>
    /// Wave counter that feeds the wave-size growth in AIStart. LevelSettings resets it to 1, and
    /// it rises by one each time a wave is sent to attack.
    /// </summary>
    int stepCount = 1;
    /// <summary>
    /// Latest weather flag from TimeAstralEvents, handed to RangeChange whenever a tower is built
    /// or upgraded; towers already standing are not updated when it changes.
    /// </summary>
    private bool rainOrFog;
	/// <summary>
	/// Seconds Povlacenje waits after its AttackDefence call.
	/// </summary>
	int defenceTime = 20; 
	/// <summary>
	/// Wave size bounds before growth. AIStart adds the growth term to both bounds and caps the
	/// upper one at 30.
	/// </summary>
	int minSoldiersPerWave = 4;
	int maxSoldiersPerWave = 10; 
	/// <summary>
	/// Exclusive upper bound of the roll in TowerCharacterIdFromLevel. A larger value makes the ids
	/// 1 and 2 more likely, for soldiers and towers alike.
	/// </summary>
	int startRandomNumber = 7;
    /// <summary>
    /// Seconds BuildTowers waits before each pass over the current slot.
    /// </summary>
    int towerBuildInterval = 10;
	/// <summary>
	/// Seconds between waves. StartAwake forces 20 for the first wave, and AIStart restores the
	/// level value from prvobitniWaveInterval after each wave.
	/// </summary>
	int waveInterval = 10;
	/// <summary>
	/// Cursor into towers and aiTowers, always advanced as (towerId + 1) % towerModuo. Builders
	/// store their tower at the value it has when they finish, not when they started, so it must
	/// not move while a builder runs.
	/// </summary>
	int towerId;

    /// <summary>
    /// Towers of this side counted as alive. AddTowerToAlive puts a townhall at index 0, which
    /// TellMeWhereToGo checks before any other tower.
    /// </summary>
    public List<Tower> listTower = new List<Tower>();

    private PositionHandler pHandler;
    /// <summary>
    /// Source of the soldier, tower and scaffold prefab arrays used here. StartAwake finds it in
    /// the scene, so it is null before that call.
    /// </summary>
    public PositionHandler PoHandler
    {
        get { return pHandler; }
        set { pHandler = value; }
    }

    /// <summary>
    /// Terrain slots of this side, found once by tag in PositionInit. BuildTowers treats a slot
    /// whose MeshRenderer is still enabled as unbuilt and disables the renderer when it starts
    /// building there.
    /// </summary>
    private GameObject[] towers;

	DfManagerInGame dfManager;

	/// <summary>
	/// Listeners get the Transform soldiers should head for. It can be null when a nearest-tower
	/// search finds nothing.
	/// </summary>
	public delegate void StrategyChangedDelegate(Transform transformDest);
	/// <summary>
	/// Raised by AttackDefence, Defence, AttackEnemyHome and AllEnemyEscaped. Every raise is
	/// guarded by a null check, so with no subscribers nothing is sent and AttackDefence plays no
	/// sound, though it still flips Attack.
	/// </summary>
	public event StrategyChangedDelegate onDefenceAttackChanged;
	/// <summary>
	/// Raised only by AttackOtherTarget, which also sets Attack to true.
	/// </summary>
	public event StrategyChangedDelegate onAttackObject;

    //Glavni object kojemu se prate pojLuda
    public HomeControl myHome;

    //Tornjevi unutar main prefaba
    public Tower[] aiTowers;

    
    /// <summary>
    /// Snapshots of all objects tagged orc and human. They are refreshed at the start of
    /// AttackDefence and TellMeWhereToGo and used to find the alive tower nearest to this side's
    /// soldiers.
    /// </summary>
    GameObject[] orcAllies;
    GameObject[] humanAllies;

    /// <summary>
    /// The flag lives on myHome, so every read and write goes through it and myHome must be
    /// assigned before any of them.
    /// </summary>
    public bool Attack
    {
        get { return myHome.Attack; }
        set { myHome.Attack = value; }
    }

    /// <summary>
    /// Soldiers counted as spawned by AIStart. The wave loop sets it to 0 once when it begins, and
    /// the code here only increments it afterwards. A value below 4 makes ReturnIfNeeded and
    /// TellMeWhereToGo pull soldiers back.
    /// </summary>
    public int liveSoldiers;
    public int towersDestroy;

    /// <summary>
    /// True until the first pass of the wave loop completes. The first wave spawns a soldier every
    /// 0.2 seconds, and the first attack always waits waveInterval instead of waiting out the day.
    /// </summary>
    bool isFirstAttack;

    /// <summary>
    /// Level value of waveInterval, saved right after LevelSettings and before StartAwake forces
    /// 20, then copied back after every wave. Example: level 4 with DfManagerInGame.Human set gives
    /// 13, so the first wave waits 20 seconds and later ones 13.
    /// </summary>
    int prvobitniWaveInterval;

    private CameraAudio cAudio;

	/// <summary>
	/// Only test spawning happens here. It reads PoHandler, which StartAwake assigns, so test mode
	/// needs StartAwake to have run before Unity calls Start.
	/// </summary>
	void Start ()
	{

        if (test)
        {
            int count = Random.Range(20, 30);
            for(int i =0; i<count; i++)
	        {
                int numChar = Random.Range(0, 3);
                myHome.CreateSoldier(PoHandler.orcs[numChar], numChar + 1);
	        }
        }

	}

	/// <summary>
	/// Entry point called with the game manager. dfManager is stored before
	/// CheckForTrumpetOrNewSpells because that reads its Difficulty. LevelSettings runs before
	/// waveInterval is saved, so the saved value is the level one.
	/// </summary>
	public void StartAwake(DfManagerInGame dfMan)
	{
		cAudio = FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
		dfManager = dfMan;

		PoHandler = FindObjectOfType(typeof (PositionHandler)) as PositionHandler;

        CheckForTrumpetOrNewSpells();

        // From here on, every time or weather event updates rainOrFog.
        dfManager.onTimeOrAstral += TimeAstralEvents;

        LevelSettings();

        prvobitniWaveInterval = waveInterval;

        isFirstAttack = true;

        // Every case on both sides sets 20, so the first wave interval is 20 seconds for any level
        // or side.
        if (DfManagerInGame.Human == true)
        {
            switch (DfManagerInGame.gameLevel)
            {
                case 1:
                    waveInterval = 20;
                    break;
                case 2:
                    waveInterval = 20;
                    break;
                case 3:
                    waveInterval = 20;
                    break;
                case 4:
                    waveInterval = 20;
                    break;
                case 5:
                    waveInterval = 20;
                    break;
                case 6:
                    waveInterval = 20;
                    break;
                case 7:
                    waveInterval = 20;
                    break;
                case 8:
                    waveInterval = 20;
                    break;
                case 9:
                    waveInterval = 20;
                    break;
                case 10:
                    waveInterval = 20;
                    break;
                default:
                    waveInterval = 20;
                    break;
            }
        }
        else
        {
            switch (DfManagerInGame.gameLevel)
            {
                case 1:
                    waveInterval = 20;
                    break;
                case 2:
                    waveInterval = 20;
                    break;
                case 3:
                    waveInterval = 20;
                    break;
                case 4:
                    waveInterval = 20;
                    break;
                case 5:
                    waveInterval = 20;
                    break;
                case 6:
                    waveInterval = 20;
                    break;
                case 7:
                    waveInterval = 20;
                    break;
                case 8:
                    waveInterval = 20;
                    break;
                case 9:
                    waveInterval = 20;
                    break;
                case 10:
                    waveInterval = 20;
                    break;
                default:
                    waveInterval = 20;
                    break;
            }
        }

        // The AI loops start only after all settings above are in place.
        StartCoroutine(AIStart());
    }

    /// <summary>
    /// Wave driver. BuildTowers is started first and runs on its own; the selected branch below
    /// then loops until DfManagerInGame.gameOver.
    /// </summary>
    IEnumerator AIStart()
	{
        StartCoroutine(BuildTowers());

        // Timed model: it only toggles attack and defence through AttackDefence every waveInterval
        // seconds, with no spawning.
        if (attackModel == ModelAttack.OnTime)
        {
            while (!DfManagerInGame.gameOver)
            {
                yield return new WaitForSeconds(waveInterval);
                AttackDefence();
            }
            yield return null;
        }
        // Soldier-count model. Each pass spawns a wave, then either waits while an attack is
        // running or waits and launches one.
        if (attackModel == ModelAttack.NumberSoldiers)
        {
            int next = 0;
            liveSoldiers = 0;
            towersDestroy = 0;

            while (!DfManagerInGame.gameOver)
            {
                // Growth term. stepWave is 3 - next while that is positive and 1 otherwise, and
                // next becomes stepCount / stepWave by integer division. One pass per stepCount
                // gives next 0, 0, 1, 2, 5 for stepCount 1 to 5; once next reaches 3, it equals
                // stepCount.
                int stepWave = 3 - next > 0 ? 3 - next : 1;
                next = Convert.ToInt32(stepCount / stepWave);

                // Integer Random.Range, so the result is whole and the upper bound is excluded.
                // Example: min 4, max 10 and next 2 give 6 to 11. With next 25 the upper bound is
                // capped to 30, so 29 is the only value.
                float randomNum = Random.Range(minSoldiersPerWave + next, maxSoldiersPerWave + next < 30 ? maxSoldiersPerWave + next : 30);
                if (myHome != null)
                {
                    float timeToNextSoldier = 0;
                    if (isFirstAttack)
                    {
                        timeToNextSoldier = 0.2f;
                    }
                    else
                    {
                        // The wave is spread over about twice waveInterval: 20 seconds and 8
                        // soldiers give 2 * 20 / 8 = 5 seconds between spawns.
                        timeToNextSoldier = 2 * waveInterval / randomNum;
                    }



                    // Stops at the wave size, when something sets Attack, or at game over.
                    // liveSoldiers is not reset per wave here, so soldiers still counted from
                    // earlier waves shorten this one.
                    while ((liveSoldiers < randomNum) && !Attack && !DfManagerInGame.gameOver)
                    {
                        yield return new WaitForSeconds(timeToNextSoldier);
                        // Same roll as for towers. The soldier level passed on is id + 1.
                        int characterId = TowerCharacterIdFromLevel();

                        if (DfManagerInGame.Human)
                        {
                            // Orc prefabs when DfManagerInGame.Human is true and human prefabs
                            // otherwise; characterId indexes either array.
                            myHome.CreateSoldier(PoHandler.orcs[characterId], characterId + 1);
                            liveSoldiers++;
                        }
                        else
                        {
                            myHome.CreateSoldier(PoHandler.humans[characterId], characterId + 1);
                            liveSoldiers++;
                        }
                    }
                    if (!DfManagerInGame.gameOver)
                    {
                        // An attack is already under way. With no live soldiers it is cleared at
                        // once; otherwise the loop waits one interval before spawning again.
                        if (Attack)
                        {
                            if (liveSoldiers == 0)
                            {
                                Attack = false;
                            }
                            else
                            {
                                yield return new WaitForSeconds(waveInterval);
                            }
                        }
                        else
                        {
                            // No attack yet. After the first wave, the DfManagerInGame.Human side
                            // waits in 5-second steps while dfManager reports day. Every other
                            // case waits waveInterval.
                            if (DfManagerInGame.Human == true && !isFirstAttack)
                            {
                                while (dfManager.Day == true)
                                {
                                    yield return new WaitForSeconds(5);
                                }    
                            }
                            else
                            {
                                Debug.Log("NAPAD ZA " + waveInterval + " SEKUNDI");
                                yield return new WaitForSeconds(waveInterval);
                            }
                            

                            // Povlacenje calls AttackDefence at once, which here flips Attack from
                            // false to true and sends listeners to the attack target.
                            StartCoroutine(Povlacenje());


                            // Only launched attacks advance the growth term.
                            stepCount++;
                        }
                        // Reached on every pass that ends before game over, whichever branch ran.
                        isFirstAttack = false;
                        waveInterval = prvobitniWaveInterval;
                    }
                }

            }
            yield return null;
        }
	}

	/// <summary>
	/// Runs AttackDefence immediately, so it flips Attack to the opposite state. The defenceTime
	/// wait after it has no further step.
	/// </summary>
	IEnumerator Povlacenje()
	{
		AttackDefence();

		yield return new WaitForSeconds(defenceTime);
	}

	/// <summary>
	/// Maps a roll from 0 to startRandomNumber - 1 onto ids: 0 to 5 give 0, 6 to 10 give 1, and 11
	/// and up give 2. With 7, only roll 6 gives 1 and 2 never occurs; with 20, six rolls give 0,
	/// five give 1 and nine give 2.
	/// </summary>
	int TowerCharacterIdFromLevel()
	{
	    int randNum = Random.Range(0, startRandomNumber);
        int characterId = 0;

        if (randNum > 5 && randNum <= 10)
        {
            characterId = 1;
        }
        else if (randNum > 10)
        {
            characterId = 2;
        }

	    return characterId;
	}

	/// <summary>
	/// Sends listeners at a given target and marks this side as attacking. Does nothing after game
	/// over.
	/// </summary>
	public void AttackOtherTarget(Transform target)
	{
		if (!DfManagerInGame.gameOver)
		{
			Attack = true;
			if (onAttackObject != null)
			{
				onAttackObject(target);
			}
		}
	}

	/// <summary>
	/// Toggles the stance. From attack, it clears Attack and sends listeners to this side's own
	/// home. From defence, it sets Attack, plays the attack sounds and sends an attack target
	/// chosen by version and difficulty.
	/// </summary>
	public void AttackDefence()
	{
        // Refreshed before the game-over check, so these arrays update even when nothing else
        // happens.
        orcAllies = GameObject.FindGameObjectsWithTag("orc");
        humanAllies = GameObject.FindGameObjectsWithTag("human");

		if (!DfManagerInGame.gameOver)
		{
			if (Attack)
			{
				Attack = false;
				if (onDefenceAttackChanged != null)
				{
					if (DfManagerInGame.Human == false)
					{
						onDefenceAttackChanged(dfManager.humanHome);
					}
					else
					{
						onDefenceAttackChanged(dfManager.orcHome);
					}
				}
			}
			else
			{
			    Attack = true;
				if (onDefenceAttackChanged != null)
				{
                    if (DfManagerInGame.Human == false)
					{
					    cAudio.PlayGameEffect ("Ljudi juris", dfManager.humanHome.position);
					    dfManager.CameraAudio.PlayGameEffect("BubnjeviOrci", dfManager.humanHome.position);

					    // With Constants.UPDATE_VERSION below 1, the target is always orcHome;
					    // from 1 on, dfManager.Difficulty picks it.
					    if (Constants.UPDATE_VERSION >= 1)
					    {
					        // Difficulty 1 and any unlisted value target orcHome. Difficulties 2
					        // and 3 target the alive tower nearest to any human-tagged object.
					        switch (dfManager.Difficulty)
					        {
                                case 1:
					                cAudio.PlayGameEffect("Ljudi juris", dfManager.humanHome.position);
					                dfManager.CameraAudio.PlayGameEffect("BubnjeviOrci", dfManager.humanHome.position);
                                    onDefenceAttackChanged(dfManager.orcHome);
					                break;
                                case 2:
                                    cAudio.PlayGameEffect("Ljudi juris", dfManager.humanHome.position);
                                    dfManager.CameraAudio.PlayGameEffect("BubnjeviOrci", dfManager.humanHome.position);
                                    Transform attackTarget = null;

                                    // Picks the alive tower nearest to any human ally. With no
                                    // allies or towers found, attackTarget stays null and
                                    // listeners receive null.
                                    float distanceTemp = Mathf.Infinity;
                                    for (int j = 0; j < humanAllies.Length; j++)
                                    {
                                        for (int i = 0; i < dfManager.allAliveTowers.Count; i++)
                                        {
                                            float distance = Vector3.Distance(humanAllies[j].transform.position,
                                                dfManager.allAliveTowers[i].transform.position);

                                            if (distance <= distanceTemp)
                                            {
                                                distanceTemp = distance;
                                                attackTarget = dfManager.allAliveTowers[i].transform;
                                            }
                                        }


                                    }
                                    
                                    onDefenceAttackChanged(attackTarget);
                                    break;
                                // Same nearest-tower search as case 2, with its own variables.
                                case 3:
                                    cAudio.PlayGameEffect("Ljudi juris", dfManager.humanHome.position);
                                    dfManager.CameraAudio.PlayGameEffect("BubnjeviOrci", dfManager.humanHome.position);
                                    Transform attackTargetS = null;

                                    float distanceTempS = Mathf.Infinity;
                                    for (int j = 0; j < humanAllies.Length; j++)
                                    {
                                        for (int i = 0; i < dfManager.allAliveTowers.Count; i++)
                                        {
                                            float distance = Vector3.Distance(humanAllies[j].transform.position,
                                                dfManager.allAliveTowers[i].transform.position);

                                            if (distance <= distanceTempS)
                                            {
                                                distanceTempS = distance;
                                                attackTargetS = dfManager.allAliveTowers[i].transform;
                                            }
                                        }


                                    }

                                    onDefenceAttackChanged(attackTargetS);
                                    break;
                                default:
					                onDefenceAttackChanged(dfManager.orcHome);
					                break;
					        }
					    }
					    else
					    {
					        onDefenceAttackChanged(dfManager.orcHome);
					    }
						
					}
					else
					{
					    // DfManagerInGame.Human is true here, so the attack targets humanHome or a
					    // tower near orc-tagged objects.
					    cAudio.PlayGameEffect("Orci juris", dfManager.orcHome.position);
					    dfManager.CameraAudio.PlayGameEffect("PojacanjeRog", dfManager.orcHome.position);
					   
					    if (Constants.UPDATE_VERSION >= 1)
					    {
					        // Difficulty 1 and unlisted values target humanHome. Difficulties 2
					        // and 3 pick the alive tower nearest to any orc-tagged object.
					        switch (dfManager.Difficulty)
					        {
                                case 1:
					                cAudio.PlayGameEffect("Ljudi juris", dfManager.humanHome.position);
					                dfManager.CameraAudio.PlayGameEffect("BubnjeviOrci", dfManager.humanHome.position);
                                    onDefenceAttackChanged(dfManager.humanHome);
					                break;
                                case 2:
                                    cAudio.PlayGameEffect("Ljudi juris", dfManager.humanHome.position);
                                    dfManager.CameraAudio.PlayGameEffect("BubnjeviOrci", dfManager.humanHome.position);
                                    Transform attackTarget = null;

                                    // With <= the later pair wins ties. Starting from infinity,
                                    // the first pair checked is always taken, so the result is
                                    // null only when one of the two collections is empty.
                                    float distanceTemp = Mathf.Infinity;
                                    for (int j = 0; j < orcAllies.Length; j++)
                                    {
                                        for (int i = 0; i < dfManager.allAliveTowers.Count; i++)
                                        {
                                            float distance = Vector3.Distance(orcAllies[j].transform.position,
                                                dfManager.allAliveTowers[i].transform.position);

                                            if (distance <= distanceTemp)
                                            {
                                                distanceTemp = distance;
                                                attackTarget = dfManager.allAliveTowers[i].transform;
                                            }
                                        }


                                    }

                                    onDefenceAttackChanged(attackTarget);
                                    break;
                                case 3:
                                    cAudio.PlayGameEffect("Ljudi juris", dfManager.humanHome.position);
                                    dfManager.CameraAudio.PlayGameEffect("BubnjeviOrci", dfManager.humanHome.position);
                                    Transform attackTargetS = null;

                                    float distanceTempS = Mathf.Infinity;
                                    for (int j = 0; j < orcAllies.Length; j++)
                                    {
                                        for (int i = 0; i < dfManager.allAliveTowers.Count; i++)
                                        {
                                            float distance = Vector3.Distance(orcAllies[j].transform.position,
                                                dfManager.allAliveTowers[i].transform.position);

                                            if (distance <= distanceTempS)
                                            {
                                                distanceTempS = distance;
                                                attackTargetS = dfManager.allAliveTowers[i].transform;
                                            }
                                        }


                                    }

                                    onDefenceAttackChanged(attackTargetS);
                                    break;
                                default:
					                onDefenceAttackChanged(dfManager.humanHome);
					                break;
					        }
					    }
					    else
					    {
					        onDefenceAttackChanged(dfManager.humanHome);
					    }
					}
				}
			}
		}
	}

	/// <summary>
	/// Unlike AttackDefence, this always ends in defence, whatever the current state, and sends
	/// listeners to this side's own home.
	/// </summary>
	public void Defence()
	{
		Attack = false;
		if (onDefenceAttackChanged != null)
		{
			if (DfManagerInGame.Human == false)
			{
				onDefenceAttackChanged(dfManager.humanHome);
			}
			else
			{
				onDefenceAttackChanged(dfManager.orcHome);
			}
		}
	}

    void PositionInit()
    {
        // The slots are looked up once. aiTowers is made here only when the inspector left it unset
        // or empty, so a filled array keeps its towers.
        if (towers == null)
        {
            // The slots carry the tag of this side: humanTeren when DfManagerInGame.Human is
            // false, orcTeren when it is true.
            if (DfManagerInGame.Human == false)
            {
                towers = GameObject.FindGameObjectsWithTag("humanTeren");
            }
            else
            {
                towers = GameObject.FindGameObjectsWithTag("orcTeren");
            }

            // towerModuo becomes the number of terrain slots found for the AI side. It is the
            // modulus for every towerId step and the size of a new aiTowers, so the two stay the
            // same length.
            if (towers != null)
                towerModuo = towers.Length;
            if (aiTowers == null || aiTowers.Length == 0)
                aiTowers = new Tower[towerModuo];
        }
    }
    /// <summary>
    /// Lets other code register a tower at a slot index. PositionInit runs first so aiTowers
    /// exists, and index has to lie within aiTowers.
    /// </summary>
    public void AddToAITowers(int index, Tower tow)
    {
        PositionInit();
        aiTowers[index] = tow;
    }

    /// <summary>
    /// Handles one slot per pass. After each towerBuildInterval wait it either starts building on a
    /// free slot or upgrades the tower already there, and moves on only when the slot has nothing
    /// left to do.
    /// </summary>
    IEnumerator BuildTowers()
	{
        PositionInit();

	    while (!DfManagerInGame.gameOver)
	    {
            yield return new WaitForSeconds(towerBuildInterval);

            // Disabling the renderer first keeps the next pass from building on this slot again.
            // The builder itself advances towerId when it finishes.
            MeshRenderer mesh = towers[towerId].transform.GetComponent<MeshRenderer>();

	        if (mesh != null && mesh.enabled == true)
	        {
	            mesh.enabled = false;

	            if (DfManagerInGame.Human)
	            {
					// The position goes in as x and z in a Vector2, with y passed separately; the
					// builder puts them back together.
					StartCoroutine(OrcTowerBuilder(TowerCharacterIdFromLevel(), new Vector2(towers[towerId].transform.position.x, towers[towerId].transform.position.z), towers[towerId].transform.position.y));
	            }
	            else
	            {
					StartCoroutine(HumanTowerBuilder(TowerCharacterIdFromLevel(), new Vector2(towers[towerId].transform.position.x, towers[towerId].transform.position.z), towers[towerId].transform.position.y));
	            }
	        }
	        else
	        {
	            // Slot already taken. A tower whose Upgrade still has a swapModel in its first
	            // option is upgraded and towerId stays, so later passes keep upgrading it until
	            // swapModel is null. Any other tower moves the cursor on. With no tower stored for
	            // the slot, towerId does not move.
	            Tower tower = aiTowers[towerId];
	            if (tower != null)
	            {
	                var towerUpgrade = tower.transform.transform.gameObject.GetComponent<Upgrade>();

	                if (towerUpgrade != null && towerUpgrade.options[0].swapModel != null)
	                {
	                    // The upgrade waits in half-second polls until the tower has no enemies in
	                    // range, and this pauses the whole build loop too.
	                    while (towerUpgrade.TowerScript.enemyesInRange.Count > 0)
	                    {
	                        yield return new WaitForSeconds(0.5f);
	                    }

	                    // RangeChange runs after LVLchange, so the upgraded tower gets the current
	                    // weather range.
	                    towerUpgrade.LVLchange();
	                    towerUpgrade.RangeChange(rainOrFog);
	                }
	                else
	                {
	                    towerId = (towerId + 1)%towerModuo;
	                }
	            }
	        }
			
	    }
         yield return null;
    }

    /// <summary>
    /// Builds at a terrain slot. A scaffold from PoHandler.skela[0] appears at the final spot, and
    /// the tower spawns at y = -2 under it. The tower rises until it is within 0.01 of yPos, then
    /// is started and given the current weather.
    /// </summary>
    public IEnumerator HumanTowerBuilder(int slot, Vector2 hitPos, float yPos)
    {
        GameObject newSkela = PoolManager.Pools["Towers"].Spawn(PoHandler.skela[0], new Vector3(hitPos.x, yPos, hitPos.y), Quaternion.identity);
        GameObject humanTower = PoolManager.Pools["Towers"].Spawn(PoHandler.humanPrefabTowers[slot], new Vector3(hitPos.x, -2f, hitPos.y), Quaternion.identity);
        Tower newTower = humanTower.GetComponent<Tower>();

        if (newTower != null)
        {
            // Each step moves Time.deltaTime * 8 per 0.1-second wait, and deltaTime is the last
            // frame's length, so speed follows frame rate. At 60 frames per second the step is
            // about 0.13, so rising from -2 to 0 takes about 1.5 seconds. MoveTowards never
            // overshoots, so the loop ends at the target.
            while (humanTower.transform.position.y <= yPos - 0.01f)
            {
                humanTower.transform.position = Vector3.MoveTowards(humanTower.transform.position,
                    new Vector3(hitPos.x, yPos, hitPos.y), Time.deltaTime * 8);

                yield return new WaitForSeconds(0.1f);
            }
        
           
            // TowerStart runs only once the tower has reached its spot, and built is set after it.
            newTower.TowerStart();
            newTower.built = true;
                
            newTower.upgrade.RangeChange(rainOrFog);
        }

        // Bookkeeping uses towerId as it is now. The tower goes into aiTowers and listTower, then
        // the cursor moves one slot with wrap-around, e.g. from 4 to 0 with five slots.
        PoolManager.Pools["Towers"].Despawn(newSkela);
        aiTowers[towerId] = humanTower.GetComponent<Tower>();
        AddTowerToAlive(aiTowers[towerId]);
        towerId = (towerId + 1) % towerModuo;
        yield return null;
    }

    /// <summary>
    /// Orc counterpart of the slot builder: the same steps with PoHandler.skela[1] and
    /// orcPrefabTowers.
    /// </summary>
    public IEnumerator OrcTowerBuilder(int slot, Vector2 hitPos, float yPos)
    {
        GameObject newSkela = PoolManager.Pools["Towers"].Spawn(PoHandler.skela[1], new Vector3(hitPos.x, yPos, hitPos.y), Quaternion.identity);
        GameObject orcTower = PoolManager.Pools["Towers"].Spawn(PoHandler.orcPrefabTowers[slot], new Vector3(hitPos.x, -2f, hitPos.y), Quaternion.identity);
        Tower newTower = orcTower.GetComponent<Tower>();

        if (newTower != null)
        {
            while (orcTower.transform.position.y <= yPos - 0.01f)
            {
                orcTower.transform.position = Vector3.MoveTowards(orcTower.transform.position,
                    new Vector3(hitPos.x, yPos, hitPos.y), Time.deltaTime * 8);

                yield return new WaitForSeconds(0.1f);
            }


            newTower.TowerStart();
            newTower.built = true;

            newTower.upgrade.RangeChange(rainOrFog);
        }

        PoolManager.Pools["Towers"].Despawn(newSkela);
        aiTowers[towerId] = orcTower.GetComponent<Tower>();
        AddTowerToAlive(aiTowers[towerId]);
        towerId = (towerId + 1) % towerModuo;
        yield return null;
    }

    //poziva se u scriptu TowerPlacement
    public void StartTowerBuilder(bool human, GameObject go, Vector3 pos)
	{
		// Picks the prefab-and-position builder for the chosen side; after game over nothing is
		// built.
		if (!DfManagerInGame.gameOver)
		{
			if (human)
			{
				StartCoroutine(HumanTowerBuilder(go, pos));
			}
			else
			{
				StartCoroutine(OrcTowerBuilder(go, pos));
			}
		}
	}

    /// <summary>
    /// Builds from a given prefab at a full Vector3 position. Unlike the slot builder, it also tags
    /// the tower humanTower. It still stores the result at the shared towerId and advances it.
    /// </summary>
    public IEnumerator HumanTowerBuilder(GameObject humanPrefab, Vector3 hitPos)
    {
        GameObject newSkela = PoolManager.Pools["Towers"].Spawn(PoHandler.skela[0], hitPos, Quaternion.identity);
        GameObject humanTower = PoolManager.Pools["Towers"].Spawn(humanPrefab, new Vector3(hitPos.x, -2f, hitPos.z), Quaternion.identity);
        Tower newTower = humanTower.GetComponent<Tower>();

        if (newTower != null)
        {
            while (humanTower.transform.position.y <= hitPos.y - 0.01f)
            {
                humanTower.transform.position = Vector3.MoveTowards(humanTower.transform.position,
                    hitPos, Time.deltaTime * 8);

                yield return new WaitForSeconds(0.1f);
            }


            newTower.TowerStart();
            newTower.tag = "humanTower";
            newTower.built = true;
            newTower.upgrade.RangeChange(rainOrFog);
        }

        PoolManager.Pools["Towers"].Despawn(newSkela);
        aiTowers[towerId] = humanTower.GetComponent<Tower>();
        AddTowerToAlive(aiTowers[towerId]);
        towerId = (towerId + 1) % towerModuo;
        yield return null;
    }

    /// <summary>
    /// Orc counterpart: a skela[1] scaffold and the orcTower tag.
    /// </summary>
    public IEnumerator OrcTowerBuilder(GameObject orcPrefab, Vector3 hitPos)
    {
        GameObject newSkela = PoolManager.Pools["Towers"].Spawn(PoHandler.skela[1], hitPos, Quaternion.identity);
        GameObject orcTower = PoolManager.Pools["Towers"].Spawn(orcPrefab, new Vector3(hitPos.x, -2f, hitPos.z), Quaternion.identity);
        Tower newTower = orcTower.GetComponent<Tower>();

        if (newTower != null)
        {
            while (orcTower.transform.position.y <= hitPos.y - 0.01f)
            {
                orcTower.transform.position = Vector3.MoveTowards(orcTower.transform.position,
                    hitPos, Time.deltaTime * 8);

                yield return new WaitForSeconds(0.1f);
            }


            newTower.TowerStart();
            newTower.tag = "orcTower";
            newTower.built = true;
            newTower.upgrade.RangeChange(rainOrFog);
        }

        PoolManager.Pools["Towers"].Despawn(newSkela);
        aiTowers[towerId] = orcTower.GetComponent<Tower>();
        AddTowerToAlive(aiTowers[towerId]);
        towerId = (towerId + 1) % towerModuo;
        yield return null;
    }


	/// <summary>
	/// Sends listeners to a given position without touching Attack; ignored after game over.
	/// </summary>
	public void AttackEnemyHome(Transform pos)
	{
		if (!DfManagerInGame.gameOver)
		{
			if (onDefenceAttackChanged != null)
				onDefenceAttackChanged(pos);
		}
	}

	//dolazi vrijeme ili promjena Atmosfera
	public void TimeAstralEvents(int idEvent, bool changeValue)
	{
	    // Any event kind stores changeValue, which later builds and upgrades pass to RangeChange.
	    rainOrFog = changeValue;
      
	}

	//defenceTime -> trajanje napada
	//minSoldiersPerWave -> koliko soldiers za napad
	//maxSoldiersPerWave -> max vojnika za napad
   
	public void LevelSettings()
	{

		// Sets the wave and build numbers per level and side, for levels 1 to 10 only. Any other
		// level keeps the field initialisers, which build a tower every 10 seconds and space waves
		// after the first 10 seconds apart. defenceTime is 20 and stepCount 1 in every case.
		switch (DfManagerInGame.gameLevel)
		{
				// Without DfManagerInGame.Human, level n uses the numbers the other side has at
				// level 11 - n. The one difference is waveInterval at level 7 (18) against level 4
				// (13).
				case 1:
					if (DfManagerInGame.Human)
					{
						stepCount = 1;
						defenceTime = 20;
						minSoldiersPerWave = 4;
						maxSoldiersPerWave = 10;
						towerBuildInterval = 150;
						waveInterval = 20;
						startRandomNumber = 7;

					}
					else
					{
						stepCount = 1;
						defenceTime = 20;
						minSoldiersPerWave = 15;
						maxSoldiersPerWave = 20;
						towerBuildInterval = 140;
						waveInterval = 15;
						startRandomNumber = 20;
					}
					break;
				case 2:
					if (DfManagerInGame.Human)
					{
						stepCount = 1;
						defenceTime = 20;
						minSoldiersPerWave = 5;
						maxSoldiersPerWave = 11;
						waveInterval = 20;
						towerBuildInterval = 145;
						startRandomNumber = 8;
					}
					else
					{
						stepCount = 1;
						defenceTime = 20;
						minSoldiersPerWave = 14;
						maxSoldiersPerWave = 20;
						waveInterval = 15;
						towerBuildInterval = 140;
						startRandomNumber = 18;
					}
					break;
				case 3:
					if (DfManagerInGame.Human)
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 6;
                        maxSoldiersPerWave = 12;
						waveInterval = 20;
						towerBuildInterval = 140;
						startRandomNumber = 9;
					}
					else
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 12;
                        maxSoldiersPerWave = 18;
						waveInterval = 16;
						towerBuildInterval = 125;
						startRandomNumber = 16;
					}
					break;
				case 4:
					if (DfManagerInGame.Human)
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 7;
                        maxSoldiersPerWave = 13;
						waveInterval = 13;
						towerBuildInterval = 135;
						startRandomNumber = 10;
					}
					else
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 10;
                        maxSoldiersPerWave = 16;
						waveInterval = 16;
						towerBuildInterval = 120;
						startRandomNumber = 15;
					}
					break;
				case 5:
					if (DfManagerInGame.Human)
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 8;
                        maxSoldiersPerWave = 14;
						waveInterval = 18;
						towerBuildInterval = 130;
						startRandomNumber = 12;
					}
					else
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 9;
                        maxSoldiersPerWave = 15;
						waveInterval = 18;
						towerBuildInterval = 125;
						startRandomNumber = 14;
					}
					break;
				case 6:
					if (DfManagerInGame.Human)
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 9;
                        maxSoldiersPerWave = 15;
						waveInterval = 18;
						towerBuildInterval = 125;
						startRandomNumber = 14;
					}
					else
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 8;
                        maxSoldiersPerWave = 14;
						waveInterval = 18;
						towerBuildInterval = 130;
						startRandomNumber = 12;
					}
					break;
				case 7:
					if (DfManagerInGame.Human)
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 10;
                        maxSoldiersPerWave = 16;
						waveInterval = 16;
						towerBuildInterval = 120;
						startRandomNumber = 15;
					}
					else
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 7;
                        maxSoldiersPerWave = 13;
						waveInterval = 18;
						towerBuildInterval = 135;
						startRandomNumber = 10;
					}
					break;
				case 8:
					if (DfManagerInGame.Human)
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 12;
                        maxSoldiersPerWave = 18;
						waveInterval = 16;
						towerBuildInterval = 125;
						startRandomNumber = 16;
					}
					else
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 6;
                        maxSoldiersPerWave = 12;
						waveInterval = 20;
						towerBuildInterval = 140;
						startRandomNumber = 9;
					}
					break;
				case 9:
					if (DfManagerInGame.Human)
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 14;
                        maxSoldiersPerWave = 20;
						waveInterval = 15;
						towerBuildInterval = 140;
						startRandomNumber = 18;
					}
					else
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 5;
                        maxSoldiersPerWave = 11;
						waveInterval = 20;
						towerBuildInterval = 145;
						startRandomNumber = 8;
					}
					break;
				case 10:
					if (DfManagerInGame.Human)
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 15;
                        maxSoldiersPerWave = 20;
						waveInterval = 15;
						towerBuildInterval = 140;
						startRandomNumber = 20;
					}
					else
					{
						stepCount = 1;
						defenceTime = 20;
                        minSoldiersPerWave = 4;
                        maxSoldiersPerWave = 10;
						waveInterval = 20;
						towerBuildInterval = 150;
						startRandomNumber = 7;
					}
					break;
		}
	}

	//dodaj tower u listu aktivnih
	public void AddTowerToAlive(Tower twr)
	{
		// Duplicates are ignored. A townhall goes to the front so TellMeWhereToGo checks it first;
		// other towers go to the end.
		if (!listTower.Contains(twr))
		{
			if (!twr.townhall)
				listTower.Add(twr);
			else
				listTower.Insert(0, twr);
		}
	}

	//izbrisi iz live liste
	public void RemoveTowerToAlive(Tower twr)
	{
		if (listTower.Contains(twr))
		{
			listTower.Remove(twr);
		}
	}

	/// <summary>
	/// Only acts while not attacking. If no tower in listTower has an enemy in range, listeners are
	/// sent back to this side's own home.
	/// </summary>
	public void AllEnemyEscaped()
	{
		if (myHome.Attack) return;

        // Yields the first tower in list order with any enemy in range, or null.
        var t = listTower.Where(g => g.enemyesInRange.Count > 0).FirstOrDefault();
        if (t == null && onDefenceAttackChanged != null)
		{
			if (DfManagerInGame.Human == false)
			{
				onDefenceAttackChanged(dfManager.humanHome);
			}
			else
			{
				onDefenceAttackChanged(dfManager.orcHome);
			}
		}
	}

	/// <summary>
	/// Acts only with fewer than 4 live soldiers. An ongoing attack is ended through Povlacenje,
	/// which flips Attack to false and sends listeners home. If no tower has an enemy in range,
	/// this soldier is sent back as well: a regular soldier goes to this side's home, a boss to
	/// whatever its GetMeTargetTower returns.
	/// </summary>
	public void ReturnIfNeeded(GameObject mySoldier)
	{
		if (liveSoldiers < 4) // kad imamo male soldiers zovemo nazad
		{
			if (Attack)
			{
				StartCoroutine(Povlacenje());
			}

			var t = listTower.Where(g => g.enemyesInRange.Count > 0).FirstOrDefault();

			if (t == null)
			{
				if (DfManagerInGame.Human == false)
				{
					if (mySoldier.GetComponent<HumanCharacter>() != null)
                        mySoldier.GetComponent<HumanCharacter>().StartControl(dfManager.humanHome);
					if (mySoldier.GetComponent<HumanBossCharacter>() != null)
						mySoldier.GetComponent<HumanBossCharacter>().StartControl(mySoldier.GetComponent<HumanBossCharacter>().GetMeTargetTower());
				}
				else
				{
					if (mySoldier.GetComponent<OrcCharacter>() != null)
					mySoldier.GetComponent<OrcCharacter>().StartControl(dfManager.orcHome);
					if (mySoldier.GetComponent<OrcBossCharacter>() != null)
						mySoldier.GetComponent<OrcBossCharacter>().StartControl(mySoldier.GetComponent<OrcBossCharacter>().GetMeTargetTower());
				}
			}
		}
	}

	//Bira jednog koji je pobjedio
	//ako je na obrani - kuci
	public Transform TellMeWhereToGo(ref bool isEnemy)
	{
        // Refreshed here because the nearest-tower searches below use them.
        orcAllies = GameObject.FindGameObjectsWithTag("orc");
        humanAllies = GameObject.FindGameObjectsWithTag("human");

		// Stays null, with isEnemy untouched, when listTower is empty. Checks run in order:
		// enemies at listTower[0] first; then, while attacking, enemies at the first tower that
		// has any, else a retreat or attack target; while defending, that tower's enemies or this
		// side's home.
		Transform destination = null;

		if (listTower.Count > 0)
		{
			// listTower[0] is the townhall when one was added, so its attackers take priority in
			// both stances.
			if (listTower[0].enemyesInRange.Count > 0)
			{			
				// The integer Random.Range excludes its upper bound, so this picks any index from 0
				// to Count - 1.
				destination = listTower[0].enemyesInRange[Random.Range(0, listTower[0].enemyesInRange.Count)].transform;
				isEnemy = true;
			}
			else
			{
				var t = listTower.Where(g => g.enemyesInRange.Count > 0).FirstOrDefault();

				if (Attack)
				{
					if (t != null)
					{
						destination = t.enemyesInRange[Random.Range(0, t.enemyesInRange.Count)].transform;
						isEnemy = true;
					}
					else
					{
						isEnemy = false;
						// Too few soldiers, so the soldier heads to this side's own home. The
						// attack is also called off through Povlacenje unless dfManager.Home
						// reports an attack.
						if (liveSoldiers < 4)//release
						{
							if (!dfManager.Home.Attack)
							{
								StartCoroutine(Povlacenje());
							}

							if (DfManagerInGame.Human)
							{
								destination = dfManager.orcHome;
							}
							else
							{
								destination = dfManager.humanHome;
							}
						}
                        else if (DfManagerInGame.Human == false)
                        {
                            // Enough soldiers: the target follows Constants.UPDATE_VERSION and
                            // difficulty as in AttackDefence. Difficulties 2 and 3 search for the
                            // alive tower nearest to any human-tagged object.
                            if (Constants.UPDATE_VERSION >= 1)
                            {
                                switch (dfManager.Difficulty)
                                {
                                    case 1:
                                        destination = dfManager.orcHome;
                                        break;
                                    case 2:
                                        // Finds the tower nearest to any ally. destination stays null if
                                        // no ally or no tower is left.
                                        float distanceTemp = Mathf.Infinity;
                                        for (int j = 0; j < humanAllies.Length && dfManager.allAliveTowers.Count > 0; j++)
                                        {
                                            for (int i = 0; i < dfManager.allAliveTowers.Count; i++)
                                            {
                                                float distance = Vector3.Distance(humanAllies[j].transform.position,
                                                    dfManager.allAliveTowers[i].transform.position);

                                                if (distance <= distanceTemp)
                                                {
                                                    distanceTemp = distance;
                                                    destination = dfManager.allAliveTowers[i].transform;
                                                }
                                            }
                                        }
                                        Debug.Log("Target uzet");
                                        break;
                                    case 3:
                                        // Same search as difficulty 2.
                                        float distanceTempS = Mathf.Infinity;
                                        for (int j = 0; j < humanAllies.Length && dfManager.allAliveTowers.Count > 0; j++)
                                        {
                                            for (int i = 0; i < dfManager.allAliveTowers.Count; i++)
                                            {
                                                float distance = Vector3.Distance(humanAllies[j].transform.position,
                                                    dfManager.allAliveTowers[i].transform.position);

                                                if (distance <= distanceTempS)
                                                {
                                                    distanceTempS = distance;
                                                    destination = dfManager.allAliveTowers[i].transform;
                                                }
                                            }
                                        }
                                        Debug.Log("Target uzet");
                                        break;
                                    default:
                                        destination = dfManager.orcHome;
                                        break;
                                }
                            }
                            else
                            {
                                destination = dfManager.orcHome;
                            }
                        }
                        else
                        {


                            // DfManagerInGame.Human is true here, so the target is humanHome or
                            // the alive tower nearest to any orc-tagged object.
                            if (Constants.UPDATE_VERSION >= 1)
                            {
                                switch (dfManager.Difficulty)
                                {
                                    case 1:
                                        destination = dfManager.humanHome;
                                        break;
                                    case 2:
                                        float distanceTemp = Mathf.Infinity;
                                        for (int j = 0; j < orcAllies.Length && dfManager.allAliveTowers.Count > 0; j++)
                                        {
                                            for (int i = 0; i < dfManager.allAliveTowers.Count; i++)
                                            {
                                                float distance = Vector3.Distance(orcAllies[j].transform.position,
                                                    dfManager.allAliveTowers[i].transform.position);

                                                if (distance <= distanceTemp)
                                                {
                                                    distanceTemp = distance;
                                                    destination = dfManager.allAliveTowers[i].transform;
                                                }
                                            }
                                        }
                                        Debug.Log("Target uzet");
                                        break;
                                    case 3:
                                        float distanceTempS = Mathf.Infinity;
                                        for (int j = 0; j < orcAllies.Length && dfManager.allAliveTowers.Count > 0; j++)
                                        {
                                            for (int i = 0; i < dfManager.allAliveTowers.Count; i++)
                                            {
                                                float distance = Vector3.Distance(orcAllies[j].transform.position,
                                                    dfManager.allAliveTowers[i].transform.position);

                                                if (distance <= distanceTempS)
                                                {
                                                    distanceTempS = distance;
                                                    destination = dfManager.allAliveTowers[i].transform;
                                                }
                                            }
                                        }
                                        Debug.Log("Target uzet");
                                        break;
                                    default:
                                        destination = dfManager.humanHome;
                                        break;
                                }
                            }
                            else
                            {
                                destination = dfManager.humanHome;
                            }
                        }
					}
				}
				else
				{
					// Defending. A tower with enemies in range sends the soldier at one of them,
					// unless winningTheTower is set on it; then no target is given.
					if (t != null)
					{
						if (!t.winningTheTower)
						{
							destination = t.enemyesInRange[Random.Range(0, t.enemyesInRange.Count)].transform;
							isEnemy = true;
						}
						else
						{
							destination = null;
							isEnemy = false;
						}
					}
                    else
					{
						// No tower is under attack, so soldiers return to this side's own home.
						isEnemy = false;
						if (DfManagerInGame.Human == false)
						{
							destination = dfManager.humanHome;
						}
						else
						{
							destination = dfManager.orcHome;
						}
					}
				}
			}
		}

		return destination;
	}

    /// <summary>
    /// Makes only the first pass of CheckIfCanTrumpet wait an extra 100 to 149 seconds.
    /// </summary>
    bool isFirstTrumpet = true;
    /// <summary>
    /// Calls dfManager.TrumpetAI whenever the AI trumpet is not active and trumpetUsed is false. It
    /// then holds trumpetUsed true for 100 to 149 seconds (the integer Random.Range excludes 150).
    /// The loop has no exit, game over included.
    /// </summary>
    private IEnumerator CheckIfCanTrumpet()
    {
        // While a summon is active (or trumpetUsed is true) a pass only waits a frame.
        while (true)
        {
            if (isFirstTrumpet)
            {
                int randFirst = Random.Range(100, 150);
                Debug.Log("Bot zove Trumpet za " + randFirst + " sekundi.");
                yield return new WaitForSeconds(randFirst);
                isFirstTrumpet = false;
            }

            if (dfManager.isAITrumpetActive == false)
            {
                int rand = Random.Range(100, 150);
                if (trumpetUsed == false)
                {
                    dfManager.TrumpetAI();
                    trumpetUsed = true;
                    Debug.Log("Bot zove Trumpet ponovo za " + rand + " sekundi.");
                    yield return new WaitForSeconds(rand);
                    trumpetUsed = false;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// True while a trumpet call is cooling down. Being public, a value written from outside is
    /// obeyed by the next pass, and true blocks calls until something clears it.
    /// </summary>
    public bool trumpetUsed;

    /// <summary>
    /// Spawns a boss of this side (prefab index 3, level 3) after each random wait between the
    /// Constants boss bounds. The loop has no end condition.
    /// </summary>
    private IEnumerator SpawnBoss()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(Constants.BOSS_MIN_WAIT_RANGE, Constants.BOSS_MAX_WAIT_RANGE));

            if (DfManagerInGame.Human == true)
            {
                myHome.CreateSoldier(PoHandler.orcs[3], 3);
                Debug.Log("Orc Boss Spawned");
            }
            else
            {
                myHome.CreateSoldier(PoHandler.humans[3], 3);
                Debug.Log("Human Boss Spawned");
            }
        }
    }

    private void CheckForTrumpetOrNewSpells()
    {
        // Trumpet calls need Constants.UPDATE_VERSION of at least 1, difficulty 3 and any game
        // level but 5. Bosses need at least 2 and difficulty 3. Both checks read dfManager, so
        // this must run after it is set.
        if (Constants.UPDATE_VERSION >= 1 && dfManager.Difficulty == 3 && DfManagerInGame.gameLevel != 5)
        {
            Debug.Log("Can summon trumpet in this version");
            StartCoroutine(CheckIfCanTrumpet());
        }
        if (Constants.UPDATE_VERSION >= 2 && dfManager.Difficulty == 3)
        {
            Debug.Log("Can summon bosses in this version");
            StartCoroutine(SpawnBoss());
        }
    }

   
    /// <summary>
    /// Read by AIStart to choose its loop; nothing in the code here assigns it again.
    /// </summary>
    private ModelAttack attackModel = ModelAttack.NumberSoldiers;
}
