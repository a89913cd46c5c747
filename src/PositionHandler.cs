/*
 * Turns taps and clicks into tower building, tower upgrades, soldier spawning, selling and attack
 * orders for whichever side DfManagerInGame.Human selects, and shows or hides the construction and
 * soldier-spot icons. Awake and Start tie it to the DfManagerInGame on the same GameObject, whose
 * tEvents, Food, Home and counters it reads and changes. Tower() raycasts a screen point and, by
 * the hit object's tag and the slot number, starts a builder coroutine, upgrades a standing tower
 * or creates a soldier, lowering Food by the price each time. The builder coroutines raise a
 * pooled tower out of the ground under a scaffold, then add the per-type bonuses that InitTowers
 * or TowerLastOffer put in towerUpdates through SetSettings. The rain-or-fog flag from the
 * time/astral event is handed to each tower's range when it is built or upgraded.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;
using System.Collections.Generic;
using System.Linq;
using System;
using MiniJSON;

public class PositionHandler : MonoBehaviour
{
    /// <summary>
    /// When set, Start spawns a random batch of soldiers at home right after the towers are
    /// initialised.
    /// </summary>
    public bool test;

    #region Private variables    
    /// <summary>
    /// Last value from the time/astral event; passed to RangeChange whenever a tower is built or
    /// upgraded.
    /// </summary>
    private bool rainOrFog;
    private dfPanel pnlConstruction;    // panel koji se prikazuje kada igrac odabere da bi se izgradio neki od elemenata 
    private RaycastHit hit;
    /// <summary>
    /// Taken from the same GameObject in Awake; every purchase, counter update and soldier spawn
    /// goes through it.
    /// </summary>
    private DfManagerInGame dfManager;
    #endregion

    #region Public variables
    /// <summary>
    /// Scaffold prefabs: index 0 is spawned over human builds, index 1 over orc builds.
    /// </summary>
    public GameObject[] skela;

    /// <summary>
    /// Indexed by slot number minus one; entry 2 gets a fixed yaw of -273 degrees when built.
    /// </summary>
    public GameObject[] orcPrefabTowers;    // objekti Orc kula

    /// <summary>
    /// Indexed by slot number minus one; entry 2 gets a fixed yaw of 273 degrees when built.
    /// </summary>
    public GameObject[] humanPrefabTowers;  // objekti Human kula

    /// <summary>
    /// Copied from dfManager in Start; InitTowers and TowerLastOffer look up the spell whose
    /// seletcItem equals a tower type to set its SpellCost.
    /// </summary>
    private TowerEvents[] tEvents;

    /// <summary>
    /// Per-type bonus offsets with ids 1 to 3, read by SetSettings. InitTowers rebuilds it from
    /// scratch, so that call also drops any entry TowerLastOffer inserted.
    /// </summary>
    public List<InitTower> towerUpdates;
    /// <summary>
    /// Soldier prefabs for each side, indexed by slotNumber % Constants.CHARACTER_INDEX_ON_GUI;
    /// CreateSoldier is passed that index plus one.
    /// </summary>
    public GameObject[] orcs;
    public GameObject[] humans;

    /// <summary>
    /// One-based tower type whose standing towers ConstructionSpots offers for upgrade: a slot with
    /// PositionId p qualifies when p % 3 == phTowerId - 1.
    /// </summary>
    [HideInInspector]
    public int phTowerId;

    
    #endregion

    #region Hidden Variables
    /// <summary>
    /// Terrain slot being built on. Tower() sets it and the slot-based builder reads it before its
    /// first yield, so it is consumed before Tower() returns.
    /// </summary>
    private GameObject positionObject;
    /// <summary>
    /// True while a slot-based builder coroutine runs, from its first step until the scaffold is
    /// despawned; Tower() refuses new builds and upgrades meanwhile. The prefab-based builders
    /// leave it untouched.
    /// </summary>
    private bool isBuilding;
    #endregion

    #region Properties

    /// <summary>
    /// Same reference Awake fills; assigning it after Start leaves the event subscription on the
    /// earlier manager.
    /// </summary>
    public DfManagerInGame DfManager
    {
        get { return dfManager; }
        set { dfManager = value; }
    }
    #endregion

    #region Lifecycle Events

    /// <summary>
    /// Needs DfManagerInGame on this GameObject and an active object named pnlConstruction carrying
    /// a dfPanel; GameObject.Find returns null otherwise and the GetComponent call then throws.
    /// </summary>
    private void Awake()
    {
        dfManager = transform.GetComponent<DfManagerInGame>();
        pnlConstruction = GameObject.Find("pnlConstruction").GetComponent<dfPanel>();
    }

    // Use this for initialization
    void Start()
    {
        // tEvents must be in place before InitTowers, which searches it for spells.
        tEvents = dfManager.tEvents;

        // From here on every time/astral event overwrites rainOrFog.
        dfManager.onTimeOrAstral += TimeAstralEvents;

        InitTowers();

        if (test)
        {
            // Integer Random.Range excludes the upper bound, so 20 to 29 soldiers.
            int range = UnityEngine.Random.Range(20, 30);

            for (int i = 0; i < range; i++)
            {
                // Type 0 to 2; CreateSoldier receives it plus one, so 1 to 3.
                int slot = UnityEngine.Random.Range(0, 3);

                dfManager.Home.CreateSoldier(humans[slot], slot + 1);
            }
        }
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Applies full level-5 bonuses to tower type id and sets its spell price. The new entry goes
    /// first, so SetSettings, which takes the first entry for an id, takes it over saved upgrades.
    /// </summary>
    public void TowerLastOffer(int id)
    {
        // Level 5 in each table gives damage +5, cost -100, radius +1.0 and shootDelay -0.25,
        // added to InitTower's own starting values.
        InitTower tower = new InitTower();
        tower.id = id;
        tower.damage += GetValueLevelDamage(5);
        tower.cost += GetValueLevelPrice(5);
        tower.radius += GetValueLevelRadius(5);
        tower.shootDelay += GetValueLevelShootDelay(5);

        towerUpdates.Insert(0, tower);

        // The spell price is the tower's cost plus a per-type base of 500, 600 or 700. If
        // InitTower's cost starts at 0, type 2 ends at 600 - 100 = 500. Ids outside 1 to 3 keep
        // the bare cost.
        int spellCost = tower.cost;

        // First spell bound to this tower type; when none is found, no price changes.
        TowerEvents spell = tEvents.Where(idt => idt.seletcItem == id).FirstOrDefault();

        if(spell != null)
        {
            switch(id)
            {
                case 1:
                    spellCost += 500;
                    break;
                case 2:
                    spellCost += 600;
                    break;
                case 3:
                    spellCost += 700;
                    break;
            }

            spell.SpellCost = spellCost;
        }
    }

    public void InitTowers()
    {
        // Rebuilds towerUpdates from the saved upgrade levels of the player's side and sets each
        // type's spell price. For types 1 to 3 the PlayerPrefs key is hTower or oTower plus the
        // id. Its JSON holds damage, cost, radius and shootDelay levels, which the GetValueLevel
        // tables turn into offsets. A type with no saved key gets no entry, and its spell costs
        // only the base 500, 600 or 700. Example: a saved cost level of 3 adds -60, so with
        // InitTower's cost starting at 0, type 1's spell costs 440.
        towerUpdates = new List<InitTower>();

        if(DfManagerInGame.Human)
        {
            for(int i = 1; i <= 3; i++)
            {
                int towerCost = 0;

                if (PlayerPrefs.HasKey("hTower" + i.ToString()))
                {
                    // All four keys must be present, because the indexer throws
                    // KeyNotFoundException on a missing one. JSON that is not an object leaves
                    // dict null, and the first lookup then throws.
                    Dictionary<string, object> dict = Json.Deserialize(PlayerPrefs.GetString("hTower" + i.ToString())) as Dictionary<string, object>;

                    InitTower tower = new InitTower();

                    tower.id = i;
                    // Levels outside 1 to 5 map to a zero bonus.
                    tower.damage += GetValueLevelDamage(Convert.ToInt32(dict["damage"]));
                    tower.cost += GetValueLevelPrice(Convert.ToInt32(dict["cost"]));
                    tower.radius += GetValueLevelRadius(Convert.ToInt32(dict["radius"]));
                    tower.shootDelay += GetValueLevelShootDelay(Convert.ToInt32(dict["shootDelay"]));

                    towerUpdates.Add(tower);

                    // Only a saved entry lowers the spell price; without one towerCost stays 0.
                    towerCost = tower.cost;
                }

                TowerEvents spell = tEvents.Where(idt => idt.seletcItem == i).FirstOrDefault();

                if (spell != null)
                {
                    switch (i)
                    {
                        case 1:
                            towerCost += 500;
                            break;
                        case 2:
                            towerCost += 600;
                            break;
                        case 3:
                            towerCost += 700;
                            break;
                    }

                    spell.SpellCost = towerCost;
                }
            }
        }
        else
        {
            // Same steps as the human branch, reading the oTower keys.
            for(int i = 1; i <= 3; i++)
            {
                int towerCost = 0;

                if (PlayerPrefs.HasKey("oTower" + i.ToString()))
                {
                    Dictionary<string, object> dict = Json.Deserialize(PlayerPrefs.GetString("oTower" + i.ToString())) as Dictionary<string, object>;

                    InitTower tower = new InitTower();

                    tower.id = i;
                    tower.damage += GetValueLevelDamage(Convert.ToInt32(dict["damage"]));
                    tower.cost += GetValueLevelPrice(Convert.ToInt32(dict["cost"]));
                    tower.radius += GetValueLevelRadius(Convert.ToInt32(dict["radius"]));
                    tower.shootDelay += GetValueLevelShootDelay(Convert.ToInt32(dict["shootDelay"]));

                    towerUpdates.Add(tower);

                    towerCost = tower.cost;
                }

                TowerEvents spell = tEvents.Where(idt => idt.seletcItem == i).FirstOrDefault();

                if (spell != null)
                {
                    switch (i)
                    {
                        case 1:
                            towerCost += 500;
                            break;
                        case 2:
                            towerCost += 600;
                            break;
                        case 3:
                            towerCost += 700;
                            break;
                    }

                    spell.SpellCost = towerCost;
                }
            }
        }

    }

    public void OnClick()
    {
        // Raycasts skip layers 2 and 8 and may hit any other layer; layer 2 is Unity's built-in
        // Ignore Raycast layer.
        int layerMask = 1 << 2 | 1 << 8;
        layerMask = ~layerMask;

        RaycastHit hit;
        // dobijanje ray-a iz pozicije misa na ekranu
        Ray rayCk = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Physics.Raycast reports the nearest collider within 50 units on the unmasked layers;
        // that one object's tag decides the action, and any tag not listed does nothing.
        if (Physics.Raycast(rayCk, out hit, 50, layerMask))
        {
            if(DfManagerInGame.Human)
            {
                switch(hit.transform.tag)
                {
                    case "humanTower":
                        // A tagged object without a Tower component is passed over.
                        Tower humanTower = hit.transform.GetComponent<Tower>();

                        if(humanTower != null)
                        {
                            humanTower.SellDialog();
                        }
                        break;
                    case "orc":
                    case "orcTower":
                        dfManager.AttackOtherTargetRay(hit.transform);
                        break;
                }
            }
            else
            {
                switch (hit.transform.tag)
                {
                    case "human":
                    case "humanTower":
                        dfManager.AttackOtherTargetRay(hit.transform);
                        break;
                    case "orcTower":
                        Tower orcTower = hit.transform.GetComponent<Tower>();

                        if (orcTower != null)
                        {
                            orcTower.SellDialog();
                        }
                        break;
                }
            }
        }
    }

    // metoda za izgradnju kule 
    /// <param name="positionTouch">Pozicija dodira na ekranu iz koje se pravi ray</param>
    /// <param name="slotNumber">Broj pritisnutog dugmeta na koje sadrza broj 1-6, ako je broj iza 3 tada je prozvano stvaranje jedinice</param>
    public void Tower(Vector3 positionTouch, int slotNumber, int price)
    {
        // Dispatches by hit tag and slot. On free terrain of its own side, a tower slot starts a
        // builder. On a tower of its own side, it upgrades when allowed. A soldier slot spawns a
        // soldier wherever the ray lands, even on enemy ground or on nothing. Food is lowered by
        // price each time an action goes ahead; this method does not compare price with Food.
        int layerMask = 1 << 2 | 1 << 8;
        layerMask = ~layerMask;

        RaycastHit hit;
        // dobijanje ray-a iz pozicije misa na ekranu
        Ray rayCk = Camera.main.ScreenPointToRay(positionTouch);

        // citanje podataka o tome sa cim koliderom sudarao ray, da bi se prepoznao teren na kom treba da se izgradi kula
        if (Physics.Raycast(rayCk, out hit, 50, layerMask))
        {
            #region Human

            if (DfManagerInGame.Human)
            {
                switch(hit.transform.tag)
                {
                    case "humanTeren":
                        if (slotNumber < Constants.CHARACTER_INDEX_ON_GUI) // broja manji od 3 prozvao je build kula na terenu
                        {
                            // isBuilding makes a second tap wait until the rising tower stands; a
                            // refused tap changes nothing and charges nothing.
                            if (!isBuilding)
                            {
                                // Counted when the build starts, before the tower exists.
                                dfManager.TowerWasBuilt++;

                                Vector2 hitPos = new Vector2(hit.transform.position.x, hit.transform.position.z);

                                PlayAudio(hitPos);

                                positionObject = hit.transform.gameObject;

                                // With the slot's mesh hidden and its collider off, later raycasts
                                // no longer land on it, so the same slot cannot be built twice.
                                // The builder links the slot to the new tower through
                                // positionObject and CSlotId.
                                positionObject.GetComponent<MeshRenderer>().enabled = false;
                                positionObject.GetComponent<BoxCollider>().enabled = false;

                                Debug.Log("Ugasio sam teren game object");

                                dfManager.Food -= price;

                                // Slots are 1-based and the prefab array is 0-based, so slot 1
                                // builds prefab 0. The coroutine runs to its first yield inside
                                // StartCoroutine, so it reads positionObject and sets isBuilding
                                // before this call returns.
                                StartCoroutine(
                                    HumanTowerBuilder(slotNumber - 1, hitPos, hit.transform.position.y
                                ));
                            }
                        }

                        // The two slot tests exclude each other, so a tap either builds or spawns
                        // a soldier, never both.
                        if (slotNumber >= Constants.CHARACTER_INDEX_ON_GUI) // dugmici korisnickog interfejsa pozivaju pravljenje jedinica
                        {
                            // korisnicki interfejs ima iste jedinice na panelima  
                            // modulo uzima ostatak koji odredjuje idex jedinice iz niza jedinica
                            int humanSoldierIndex = slotNumber % Constants.CHARACTER_INDEX_ON_GUI;

                            dfManager.Home.CreateSoldier(humans[humanSoldierIndex], humanSoldierIndex + 1);

                            PlayAudio(hit.transform.position);

                            dfManager.Food -= price;
                        }
                        break;
                    case "humanTower":
                        if (slotNumber < Constants.CHARACTER_INDEX_ON_GUI)  // broja manji od 3 prozvao je build kula na terenu
                        {
                            Upgrade humanTower = hit.transform.gameObject.GetComponent<Upgrade>();

                            // An upgrade goes ahead only under all of these conditions. The
                            // tower's type must match the pressed slot (towerID % 3 == slotNumber
                            // - 1, so towerIDs 0, 3, 6 match slot 1). No enemy may be in range,
                            // and the tower must have finished rising. Its first option must have
                            // a swap model, and no build may be running. A refused upgrade charges
                            // nothing.
                            if (
                                humanTower != null
                                &&
                                humanTower.TowerScript.towerID % 3 == slotNumber - 1
                                &&
                                humanTower.TowerScript.enemyesInRange.Count == 0            // nema neprijatelja u dometu
                                &&
                                humanTower.TowerScript.built == true
                                &&
                                humanTower.options[0].swapModel != null
                                && !isBuilding
                            )
                            {
                                // Option ids 4 to 9 add to TowerWasMaxUpgrade; ids 1 to 3 do not.
                                if (humanTower.options[0].id > 3)
                                {
                                    dfManager.TowerWasMaxUpgrade += 1;
                                }

                                dfManager.Food -= price;
                                humanTower.LVLchange();
                                // RangeChange receives the weather flag current at the moment of
                                // the upgrade.
                                humanTower.RangeChange(rainOrFog);
                            }
                        }

                        if (slotNumber >= Constants.CHARACTER_INDEX_ON_GUI) // dugmici korisnickog interfejsa pozivaju pravljenje jedinica
                        {
                            // korisnicki interfejs ima iste jedinice na panelima  
                            // modulo uzima ostatak koji odredjuje idex jedinice iz niza jedinica
                            int humanSoldierIndex = slotNumber % Constants.CHARACTER_INDEX_ON_GUI;

                            dfManager.Home.CreateSoldier(humans[humanSoldierIndex], humanSoldierIndex + 1);

                            PlayAudio(hit.transform.position);

                            dfManager.Food -= price;
                        }
                        break;
                    // On enemy ground or enemy towers only soldier slots do anything; tower slots
                    // are ignored.
                    case "orcTeren":
                    case "orcTower":
                        if (slotNumber >= Constants.CHARACTER_INDEX_ON_GUI) // dugmici korisnickog interfejsa pozivaju pravljenje jedinica
                        {
                            // korisnicki interfejs ima iste jedinice na panelima  
                            // modulo uzima ostatak koji odredjuje idex jedinice iz niza jedinica
                            int humanSoldierIndex = slotNumber % Constants.CHARACTER_INDEX_ON_GUI;

                            dfManager.Home.CreateSoldier(humans[humanSoldierIndex], humanSoldierIndex + 1);

                            PlayAudio(hit.transform.position);

                            dfManager.Food -= price;
                        }
                        break;
                }

            #endregion
            } 
            else
            {
                #region Orc

                switch (hit.transform.tag) 
                {
                    case "orcTeren":
                        if (slotNumber < Constants.CHARACTER_INDEX_ON_GUI) // broja manji od 3 prozvao je build kula na terenu
                        {
                            if (!isBuilding)
                            {
                                dfManager.TowerWasBuilt++;

                                Vector2 hitPos = new Vector2(hit.transform.position.x, hit.transform.position.z);

                                positionObject = hit.transform.gameObject;

                                positionObject.GetComponent<MeshRenderer>().enabled = false;
                                positionObject.GetComponent<BoxCollider>().enabled = false;

                                dfManager.Food -= price;

                                StartCoroutine(OrcTowerBuilder(slotNumber - 1, hitPos, hit.transform.position.y));
                            }
                        }

                        if (slotNumber >= Constants.CHARACTER_INDEX_ON_GUI) // dugmici korisnickog interfejsa pozivaju pravljenje jedinica
                        {
                            // korisnicki interfejs ima iste jedinice na panelima  
                            // modulo uzima ostatak koji odredjuje idex jedinice iz niza jedinica
                            int orcSoldierIndex = slotNumber % Constants.CHARACTER_INDEX_ON_GUI;

                            // Orc soldiers use the orcs array with the same modulo index.
                            dfManager.Home.CreateSoldier(orcs[orcSoldierIndex], orcSoldierIndex + 1);

                            PlayAudio(hit.transform.position);

                            dfManager.Food -= price;
                        }
                        break;

                    case "orcTower":
                        // The condition always holds when the raycast hit something, so this
                        // branch behaves the same as the human upgrade case: built refuses an
                        // upgrade while the tower is still rising, and the outer isBuilding test
                        // while a new tower is.
                        if (hit.transform.gameObject != null)    // ako postoji game object to je kula
                        {
                            if (slotNumber < Constants.CHARACTER_INDEX_ON_GUI)  // broja manji od 3 prozvao je build kula na terenu
                            {
                                if (!isBuilding)
                                {
                                    Upgrade orcTower = hit.transform.gameObject.GetComponent<Upgrade>();

                                    if (
                                        orcTower != null
                                        &&
                                        orcTower.TowerScript.towerID % 3 == slotNumber - 1
                                        &&
                                        orcTower.TowerScript.enemyesInRange.Count == 0            // nema neprijatelja u dometu
                                        &&
                                        orcTower.TowerScript.built == true
                                        &&
                                        orcTower.options[0].swapModel != null
                                        && !isBuilding
                                    )
                                    {
                                        if (orcTower.options[0].id > 3)
                                        {
                                            dfManager.TowerWasMaxUpgrade += 1;
                                        }

                                        dfManager.Food -= price;
                                        orcTower.LVLchange();
                                        orcTower.RangeChange(rainOrFog);
                                    }
                                }
                            }

                            if (slotNumber >= Constants.CHARACTER_INDEX_ON_GUI) // dugmici korisnickog interfejsa pozivaju pravljenje jedinica
                            {
                                // korisnicki interfejs ima iste jedinice na panelima  
                                // modulo uzima ostatak koji odredjuje idex jedinice iz niza jedinica
                                int orcSoldierIndex = slotNumber % Constants.CHARACTER_INDEX_ON_GUI;

                                dfManager.Home.CreateSoldier(orcs[orcSoldierIndex], orcSoldierIndex + 1);

                                PlayAudio(hit.transform.position);

                                dfManager.Food -= price;
                            }
                            break;
                        }
                        break;

                    // On human ground or human towers the orc side can only spawn soldiers.
                    case "humanTeren":
                    case "humanTower":
                        if (slotNumber >= Constants.CHARACTER_INDEX_ON_GUI) // dugmici korisnickog interfejsa pozivaju pravljenje jedinica
                        {
                            // korisnicki interfejs ima iste jedinice na panelima  
                            // modulo uzima ostatak koji odredjuje idex jedinice iz niza jedinica
                            int orcSoldierIndex = slotNumber % Constants.CHARACTER_INDEX_ON_GUI;

                            dfManager.Home.CreateSoldier(orcs[orcSoldierIndex], orcSoldierIndex + 1);

                            PlayAudio(hit.transform.position);

                            dfManager.Food -= price;
                        }
                        break;
                }

                #endregion

            }
        }
        else // local pointer
        {
            // Nothing was hit: tower slots are ignored, soldier slots still spawn at home, and the
            // sound plays at that side's home position.
            if (slotNumber >= Constants.CHARACTER_INDEX_ON_GUI) // dugmici korisnickog interfejsa pozivaju pravljenje jedinica
            {
                if (DfManagerInGame.Human)
                {
                    // korisnicki interfejs ima iste jedinice na panelima  
                    // modulo uzima ostatak koji odredjuje idex jedinice iz niza jedinica
                    int humanSoldierIndex = slotNumber % Constants.CHARACTER_INDEX_ON_GUI;

                    dfManager.Home.CreateSoldier(humans[humanSoldierIndex], humanSoldierIndex + 1);

                    PlayAudio(dfManager.humanHome.position);

                    dfManager.Food -= price;
                }
                else
                {
                    // korisnicki interfejs ima iste jedinice na panelima  
                    // modulo uzima ostatak koji odredjuje idex jedinice iz niza jedinica
                    int orcSoldierIndex = slotNumber % Constants.CHARACTER_INDEX_ON_GUI;

                    dfManager.Home.CreateSoldier(orcs[orcSoldierIndex], orcSoldierIndex + 1);

                    PlayAudio(dfManager.orcHome.position);

                    dfManager.Food -= price;
                }
            }
        }
    }

    // Tower builder
    public IEnumerator HumanTowerBuilder(int slot, Vector2 hitPos, float yPos)
    {
        // Set on the first step, before any yield, so Tower() already sees it when StartCoroutine
        // returns.
        isBuilding = true;

        Debug.Log("Pravim Kulu");

        // The scaffold stands at the slot's height while the tower, spawned at y -2, rises through
        // it.
        GameObject newSkela = PoolManager.Pools["Towers"]
            .Spawn(skela[0], new Vector3(hitPos.x, yPos, hitPos.y), Quaternion.identity);

        GameObject humanTower = PoolManager.Pools["Towers"]
            .Spawn(humanPrefabTowers[slot], new Vector3(hitPos.x, -2f, hitPos.y), Quaternion.identity);

        // The third prefab (slot 2) is given a yaw of 273 degrees; the orc builder uses -273.
        if (slot == 2)
        {
            humanTower.transform.localRotation = Quaternion.Euler(
                    humanTower.transform.localRotation.x,
                    273,
                    humanTower.transform.localRotation.z
                );

            Debug.Log("kula rotacija " + humanTower.transform.localRotation);
        }

        Tower newTower = humanTower.GetComponent<Tower>();

        if (newTower != null)
        {
            // PositionId records the tower's towerID on the slot. ConstructionSpots reads this
            // value to pick icons, and -1 there marks a free slot.
            positionObject.GetComponent<CSlotId>().PositionId = newTower.towerID;
            newTower.positionObject = positionObject;

            // Each step moves at most 8 × deltaTime toward the slot, then waits 0.1 s. At 60 fps
            // that is about 0.13 units a step, so rising from -2 to a slot at y 0 takes about 15
            // steps, roughly 1.5 s. The loop ends once the tower is within 0.01 below the target;
            // a slot at or below -2.01 skips the rise.
            while (humanTower.transform.position.y < yPos - 0.01f)
            {
                humanTower.transform.position = Vector3.MoveTowards(

                    humanTower.transform.position,
                    new Vector3(hitPos.x, yPos, hitPos.y),
                    Time.deltaTime * 8f
                );

                yield return new WaitForSeconds(0.1f);
            }

            newTower.TowerStart();

            // The towerUpdates bonuses go onto upgrade.options[0] after TowerStart, once the tower
            // stands.
            SetSettings(newTower);

            // Component.tag sets the GameObject's tag, which OnClick and Tower() switch on; built
            // then allows upgrades.
            newTower.tag = "humanTower";
            newTower.built = true;

            newTower.upgrade.RangeChange(rainOrFog);
        }

        // Despawned even when the prefab has no Tower; in that case the slot's mesh and collider
        // stay off and PositionId is unchanged.
        PoolManager.Pools["Towers"].Despawn(newSkela);

        isBuilding = false;

        Debug.Log("Kula je napravljena");

        yield return null;
    }

    public IEnumerator OrcTowerBuilder(int slot, Vector2 hitPos, float yPos)
    {
        // Orc counterpart of the slot builder: skela[1], orcPrefabTowers, the orcTower tag and a
        // yaw of -273 for slot 2.
        isBuilding = true;

        Debug.Log("Pravim kulu");

        GameObject newSkela = PoolManager.Pools["Towers"]
            .Spawn(skela[1], new Vector3(hitPos.x, yPos, hitPos.y), Quaternion.identity);

        GameObject orcTower = PoolManager.Pools["Towers"]
            .Spawn(orcPrefabTowers[slot], new Vector3(hitPos.x, -2f, hitPos.y), Quaternion.identity);

        if(slot == 2)
        {
            orcTower.transform.localRotation = Quaternion.Euler(
                    orcTower.transform.localRotation.x,
                    -273,
                    orcTower.transform.localRotation.z
                );

            Debug.Log("kula rotacija " + orcTower.transform.localRotation);
        }

        Tower newTower = orcTower.GetComponent<Tower>();

        if (newTower != null)
        {
            positionObject.GetComponent<CSlotId>().PositionId = newTower.towerID;

            newTower.positionObject = positionObject;

            while (orcTower.transform.position.y < yPos - 0.01f)
            {
                orcTower.transform.position = Vector3.MoveTowards(
                    orcTower.transform.position, 
                    new Vector3(hitPos.x, yPos, hitPos.y),
                    Time.deltaTime * 8f
                );

                yield return new WaitForSeconds(0.1f);
            }

            newTower.TowerStart();

            SetSettings(newTower);

            newTower.tag = "orcTower";
            newTower.built = true;

            newTower.upgrade.RangeChange(rainOrFog);
        }

        PoolManager.Pools["Towers"].Despawn(newSkela);

        isBuilding = false;

        Debug.Log("Kula je napravljena");

        yield return null;
    }

    // Tower builder
    public void StartTowerBuilder(bool human, GameObject go, Vector3 pos)
    {
        // Plays the sound at pos, then starts the prefab-based builder for the chosen side. Those
        // builders never set isBuilding, so Tower() can still start a slot build while one of them
        // runs.
        if (human)
        {
            PlayAudio(pos);

            StartCoroutine(HumanTowerBuilder(go, pos));
        }
        else
        {
            PlayAudio(pos);

            StartCoroutine(OrcTowerBuilder(go, pos));
        }
    }

    public IEnumerator HumanTowerBuilder(GameObject humanPrefab, Vector3 hitPos)
    {
        // Raises humanPrefab to hitPos under a scaffold. It finds the terrain slot itself: the
        // first humanTeren object whose x and z exactly equal hitPos's. It neither hides that slot
        // nor sets positionObject, the tag or isBuilding.
        Debug.Log("Upgradeujem Kulu");

        GameObject newSkela = PoolManager.Pools["Towers"].Spawn(skela[0], hitPos, Quaternion.identity);

        GameObject humanTower = PoolManager.Pools["Towers"]
            .Spawn(humanPrefab, new Vector3(hitPos.x, -2f, hitPos.z), Quaternion.identity);

        Tower newTower = humanTower.GetComponent<Tower>();

        if (newTower != null)
        {
            // A tower taken again from the pool is still marked built from its last use; while it
            // rises it is not, so it cannot be upgraded again before it stands.
            newTower.built = false;

            // Exact float comparison: a slot whose position differs by any rounding is not
            // matched, and then no PositionId is written.
            GameObject pozicija = GameObject.FindGameObjectsWithTag("humanTeren")
                .Where(ht => ht.transform.position.x == hitPos.x && ht.transform.position.z == hitPos.z)
                .FirstOrDefault();

            if (pozicija != null)
            {
                pozicija.GetComponent<CSlotId>().PositionId = newTower.towerID;
            }

            // Same 8 × deltaTime per 0.1 s rise as the slot builder, here toward hitPos itself, so
            // scaffold and tower end at the same point.
            while (humanTower.transform.position.y < hitPos.y - 0.01f)
            {
                humanTower.transform.position = Vector3.MoveTowards(humanTower.transform.position, hitPos, Time.deltaTime * 8);

                yield return new WaitForSeconds(0.1f);
            }

            newTower.TowerStart();

            SetSettings(newTower);

            newTower.built = true;

            newTower.upgrade.RangeChange(rainOrFog);
        }

        PoolManager.Pools["Towers"].Despawn(newSkela);

        Debug.Log("Kula Upgradeovana");

        yield return null;
    }

    public IEnumerator OrcTowerBuilder(GameObject orcPrefab, Vector3 hitPos)
    {
        // Orc counterpart of the prefab-based builder, searching orcTeren slots with the same
        // exact x/z match.
        Debug.Log("Upgradeujem Kulu");

        GameObject newSkela = PoolManager.Pools["Towers"].Spawn(skela[1], hitPos, Quaternion.identity);

        GameObject orcTower = PoolManager.Pools["Towers"]
            .Spawn(orcPrefab, new Vector3(hitPos.x, -2f, hitPos.z), Quaternion.identity);

        Tower newTower = orcTower.GetComponent<Tower>();

        if (newTower != null)
        {
            newTower.built = false;

            GameObject pozicija = GameObject.FindGameObjectsWithTag("orcTeren")
                .Where(ht => ht.transform.position.x == hitPos.x && ht.transform.position.z == hitPos.z)
                .FirstOrDefault();

            if (pozicija != null)
            {
                pozicija.GetComponent<CSlotId>().PositionId = newTower.towerID;
            }

            while (orcTower.transform.position.y < hitPos.y - 0.01f)
            {
                Debug.Log("------------------------ PositionHandler OrcTowerBuilder");
                orcTower.transform.position = Vector3.MoveTowards(orcTower.transform.position, hitPos, Time.deltaTime * 8);

                yield return new WaitForSeconds(0.1f);
            }

            newTower.TowerStart();

            SetSettings(newTower);

            newTower.built = true;

            newTower.upgrade.RangeChange(rainOrFog);

            PoolManager.Pools["Towers"].Despawn(newSkela);

            Debug.Log("Kula Upgradeovana");

            yield return null;
        }
    }

    /// <summary>
    /// Zaokruzuje poziciju pogotka na cele brojeve po x i z osi
    /// </summary>
    private Vector2 GetPos(Vector3 hitPos)
    {
        // Mathf.RoundToInt sends halves to the even integer, so (2.5, y, 3.5) gives (2, 4); y is
        // dropped.
        return new Vector2(Mathf.RoundToInt(hitPos.x), Mathf.RoundToInt(hitPos.z) );
    }

    private void PlayAudio(Vector3 pos)
    {
        // Plays the TowerShoot game effect at pos through the manager's camera audio.
        dfManager.CameraAudio.PlayGameEffect("TowerShoot", pos);
    }

    /// <summary>
    /// Koristimo za prikaz slotova za izgradnju kula
    /// </summary>
    /// <param name="show">Prikazivanje liste izgradnje</param>
    public void ConstructionSpots(bool show)
    {
        // Shows or hides the construction panel together with the icons over terrain slots. Each
        // constructionSpot icon follows a terrain object through dfFollowObject.attach, and that
        // object's CSlotId decides whether the icon shows.
        if (show)
        {
            pnlConstruction.Show();
            pnlConstruction.GetComponent<dfTweenFloat>().Play();

            CSlotId positionId = null;

            // Icons that fail both tests keep their current visibility; only the hide branch turns
            // every icon off.
            foreach (GameObject slot in GameObject.FindGameObjectsWithTag("constructionSpot"))
            {
                // Every icon needs a dfFollowObject whose attach has a CSlotId; otherwise this
                // loop throws.
                GameObject parentPosition = slot.GetComponent<dfFollowObject>().attach;

                positionId = parentPosition.GetComponent<CSlotId>();

                // A free slot always shows its icon. A built slot shows only with PositionId 0 to
                // 5 whose remainder by 3 equals phTowerId - 1. For example, phTowerId 2 shows
                // slots holding 1 or 4, and PositionId 6 or above never shows.
                if(positionId.PositionId == -1) // ikonica prvog klika za teren izgradnje
                {
                    slot.GetComponent<dfSprite>().Show();
                }
                else if(positionId.PositionId < 6 && positionId.PositionId >= 0 && positionId.PositionId % 3 == phTowerId - 1) // ikonica only upgrade
                {
                    slot.GetComponent<dfSprite>().Show();
                }
            }
            
        }
        else
        {
            // Opacity is zeroed along with Hide; the show branch only calls Show and plays the
            // panel's dfTweenFloat.
            pnlConstruction.Opacity = 0;
            pnlConstruction.Hide();

            foreach (GameObject slot in GameObject.FindGameObjectsWithTag("constructionSpot"))
            {
                slot.GetComponent<dfSprite>().Hide();
            }
        }
    }

    private void SetSettings(Tower tower)
    {
        // Adds the matching towerUpdates offsets to upgrade.options[0]. Option ids 1 to 9 map to
        // type (id - 1) % 3 + 1, so 5 gives 2 and 7 gives 1. Any other id gives type 0, which no
        // entry has, so nothing changes. Offsets are added rather than assigned, so each call adds
        // them again to what options[0] already holds.
        int idTower = 0;

        switch(tower.upgrade.options[0].id)
        {
            case 1:
            case 4:
            case 7:
                idTower = 1;
                break;
            case 2:
            case 5:
            case 8:
                idTower = 2;
                break;
            case 3:
            case 6:
            case 9:
                idTower = 3;
                break;
        }

        // When the type has no entry, for example because nothing was saved, options[0] keeps the
        // prefab's values.
        InitTower setValue = towerUpdates.Where(tu => tu.id == idTower).FirstOrDefault();

        if (setValue != null)
        {
            tower.upgrade.options[0].cost += setValue.cost;
            tower.upgrade.options[0].damage += setValue.damage;
            tower.upgrade.options[0].radius += setValue.radius;
            tower.upgrade.options[0].shootDelay += setValue.shootDelay;
        }
    }

    public void SoldiersSpot(bool show)
    {
        // Shows or hides the construction panel together with the first object tagged soldierSpot;
        // a missing spot only skips its sprite, and the panel still changes.
        GameObject posToSpawn = GameObject.FindGameObjectWithTag("soldierSpot");

        if (show)
        {
            pnlConstruction.Show();
            pnlConstruction.GetComponent<dfTweenFloat>().Play();

            if (posToSpawn != null)
            {
                posToSpawn.GetComponent<dfSprite>().Show();
            }
        }
        else
        {
            pnlConstruction.Opacity = 0;
            pnlConstruction.Hide();

            if (posToSpawn != null)
            {
                posToSpawn.GetComponent<dfSprite>().Hide();
            }
        }
    }
    #endregion

    #region Event handlers

    public void TimeAstralEvents(int idEvent, bool changeValue)
    {
        // idEvent is ignored: any event sets rainOrFog to changeValue. Only towers built or
        // upgraded afterwards receive the new flag through RangeChange; this handler does not
        // touch standing towers.
        rainOrFog = changeValue;
    }
    #endregion

    #region Private methods

    private int GetValueLevelDamage(int damageLevel)
    {
        // Each GetValueLevel table maps saved levels 1 to 5 linearly and any other level,
        // including 0 and negatives, to 0. Damage returns the level itself, so level 3 gives +3.
        int value = 0;

        switch(damageLevel)
        {
            case 1:
                value = 1;
                break;
            case 2:
                value = 2;
                break;
            case 3:
                value = 3;
                break;
            case 4:
                value = 4;
                break;
            case 5:
                value = 5;
                break;
        }

        return value;
    }

    private int GetValueLevelPrice(int priceLevel)
    {
        // Cost drops 20 per level, so level 4 gives -80.
        int value = 0;

        switch (priceLevel)
        {
            case 1:
                value = -20;
                break;
            case 2:
                value = -40;
                break;
            case 3:
                value = -60;
                break;
            case 4:
                value = -80;
                break;
            case 5:
                value = -100;
                break;
        }

        return value;
    }

    private float GetValueLevelRadius(int radiusLevel)
    {
        // Radius grows 0.2 per level, so level 2 gives +0.4.
        float value = 0;

        switch (radiusLevel)
        {
            case 1:
                value = 0.2f;
                break;
            case 2:
                value = 0.4f;
                break;
            case 3:
                value = 0.6f;
                break;
            case 4:
                value = 0.8f;
                break;
            case 5:
                value = 1.0f;
                break;
        }

        return value;
    }

    private float GetValueLevelShootDelay(int shootDelayLevel)
    {
        // Shoot delay drops 0.05 per level, so level 5 gives -0.25; SetSettings adds this negative
        // value, which shortens the delay.
        float value = 0;

        switch (shootDelayLevel)
        {
            case 1:
                value = -0.05f;
                break;
            case 2:
                value = -0.1f;
                break;
            case 3:
                value = -0.15f;
                break;
            case 4:
                value = -0.2f;
                break;
            case 5:
                value = -0.25f;
                break;
        }

        return value;
    }
    #endregion
}
