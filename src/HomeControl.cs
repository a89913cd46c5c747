/*
 * Keeps one side's soldier stats and spawns that side's soldiers. CharacterInit runs from Start,
 * after Awake has found the DfManagerInGame. It fills characters from the JSON list saved in
 * PlayerPrefs, or from built-in defaults, and adds upgrades only when this home is the player's
 * side. It also copies each price into the TowerEvents entry whose seletcItem is the id plus 3.
 * CreateSoldier later spawns a pooled soldier after two seconds, gives it the matching entry and,
 * if Attack is set, sends it at the enemy home. rainOrFog, set through onTimeOrAstral, slows
 * soldiers spawned while it is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System.Linq;
using System;
using System.Globalization;

public class HomeControl : MonoBehaviour 
{
    /// <summary>
    /// Found once in Awake; every other method uses it, so none may run before Awake.
    /// </summary>
    private DfManagerInGame dfManager;
    /// <summary>
    /// True for the human home, false for the orc home; compared with DfManagerInGame.Human to tell
    /// whether this home is the player's.
    /// </summary>
    public bool human;
    /// <summary>
    /// Last value passed by onTimeOrAstral; read only when a soldier spawns, so soldiers already on
    /// the field keep their speed.
    /// </summary>
    private bool rainOrFog;
    /// <summary>
    /// Tower entries whose SpellCost mirrors a soldier's price; may be null, which each use checks.
    /// </summary>
    public TowerEvents[] tEvents;

    private bool attack;

    /// <summary>
    /// Setting it also drives sound and UI. For the player's home the button sprite follows the
    /// value. The "Borba" background effect on true, or IsEmptyEnemyOfRange on false, runs only
    /// while the other home (ai.myHome for the player's home, Home otherwise) is not attacking. The
    /// setter does not compare with the old value.
    /// </summary>
    public bool Attack
    {
        set
        {
            attack = value;
            if (DfManagerInGame.Human == human)
            {
                if (value)
                {
                    if(!dfManager.ai.myHome.Attack)
                        dfManager.CameraAudio.PlayBackgroundEffect("Borba");
                    dfManager.btnAttack.SpriteName = "attack";
                }
                else
                {
                    if(!dfManager.ai.myHome.Attack)
                        dfManager.IsEmptyEnemyOfRange(human);
                    dfManager.btnAttack.SpriteName = "defence";
                }
            }
            else
            {
                if (value)
                {
                    if (!dfManager.Home.Attack)
                        dfManager.CameraAudio.PlayBackgroundEffect("Borba");
                }
                else
                {
                    if (!dfManager.Home.Attack)
                        dfManager.IsEmptyEnemyOfRange(human);
                }
            }
        }
        get
        {
            return attack;
        }
    }

    /// <summary>
    /// Rebuilt from scratch by CharacterInit; CharacterLastOffer edits its entries in place, and
    /// BurnSoldier hands the entry found by id to each spawned soldier.
    /// </summary>
    public List<CharacterPropertis> characters;

    public void Awake()
    {
        dfManager = (DfManagerInGame)FindObjectOfType(typeof(DfManagerInGame));
    }

    void Start()
    {
        CharacterInit();
        // Events raised before Start are not seen, so rainOrFog stays false until the next event.
        dfManager.onTimeOrAstral += new DfManagerInGame.TimeAndAstralDelegate(TimeAstralEvents);
    }

    /// <summary>
    /// Resets one soldier to its base stats, then applies level 5 in all four stats, whatever
    /// levels are saved. The list is chosen by the player's side (DfManagerInGame.Human), not by
    /// this home's human flag. Example with default human id 1: damage 5+5=10, price 100-30=70,
    /// speed 1.2+0.5=1.7, health 100+25=125. An unknown id does nothing.
    /// </summary>
    public void CharacterLastOffer(int id)
    {
        CharacterPropertis chara = characters.Where(i => i.id == id).FirstOrDefault();
        if (chara != null)
        {
            if (DfManagerInGame.Human)
            {
                List<object> humanSoldiers;
                if (PlayerPrefs.HasKey("HumanSoldiers"))
                    humanSoldiers = Json.Deserialize(PlayerPrefs.GetString("HumanSoldiers")) as List<object>;
                else
                    humanSoldiers = Json.Deserialize(InitialHumanSoldier()) as List<object>;


                foreach (Dictionary<string, object> hS in humanSoldiers)
                {
                    int idc = Convert.ToInt32(hS["id"]);
                    if (idc == id)
                    {
                        chara.damage = Convert.ToInt32(hS["damage"]);
                        chara.price = Convert.ToInt32(hS["price"]);
                        // Parsed with the invariant culture, so "1.2" reads as 1.2 whatever the
                        // device locale.
                        chara.speed = (float)Convert.ToDouble(hS["speed"], CultureInfo.InvariantCulture);
                        chara.health = (float)Convert.ToDouble(hS["health"]);

						chara.damage += GetValueLevelDamage(5);
						chara.price += GetValueLevelPrice(5);
						chara.speed += GetValueLevelSpeed(5);
						chara.health += GetValueLevelStrenght(5);

                        if (tEvents != null)
                        {
                            // Tower entries are offset by 3 from soldier ids: soldier 1 updates
                            // the entry with seletcItem 4.
                            TowerEvents tw = tEvents.Where(idt => idt.seletcItem == chara.id + 3).FirstOrDefault();
                            if (tw != null)
                                tw.SpellCost = chara.price;
                        }
                    }
                }
            }
            else
            {
                List<object> orcSoldiers;
                if (PlayerPrefs.HasKey("OrcSoldiers"))
                    orcSoldiers = Json.Deserialize(PlayerPrefs.GetString("OrcSoldiers")) as List<object>;
                else
                    orcSoldiers = Json.Deserialize(InitialOrcSoldier()) as List<object>;

                foreach (Dictionary<string, object> oS in orcSoldiers)
                {
                    int idc = Convert.ToInt32(oS["id"]);
                    if (idc == id)
                    {
                        chara.damage = Convert.ToInt32(oS["damage"]);
                        chara.price = Convert.ToInt32(oS["price"]);
                        chara.speed = (float)Convert.ToDouble(oS["speed"], CultureInfo.InvariantCulture);
                        chara.health = (float)Convert.ToDouble(oS["health"]);

						chara.damage += GetValueLevelDamage(5);
						chara.price += GetValueLevelPrice(5);
						chara.speed += GetValueLevelSpeed(5);
						chara.health += GetValueLevelStrenght(5);

                        if (tEvents != null)
                        {
                            TowerEvents tw = tEvents.Where(idt => idt.seletcItem == chara.id + 3).FirstOrDefault();
                            if (tw != null)
                                tw.SpellCost = chara.price;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds this home's list from its own side's data. Per-soldier upgrades and tower prices are
    /// applied only when that side is the player's, so the AI home keeps base stats. An empty saved
    /// list leaves characters empty. Each element must be a JSON object, or the foreach cast
    /// throws.
    /// </summary>
    public void CharacterInit()
    {
        characters = new List<CharacterPropertis>();
        if (human)
        {
            List<object> humanSoldiers;
            if (PlayerPrefs.HasKey("HumanSoldiers"))
                humanSoldiers = Json.Deserialize(PlayerPrefs.GetString("HumanSoldiers")) as List<object>;
            else
                humanSoldiers = Json.Deserialize(InitialHumanSoldier()) as List<object>;


            foreach (Dictionary<string, object> hS in humanSoldiers)
            {
                CharacterPropertis cp = new CharacterPropertis();
                cp.id = Convert.ToInt32(hS["id"]);
                cp.damage = Convert.ToInt32(hS["damage"]);
                cp.price = Convert.ToInt32(hS["price"]);
                cp.speed = (float)Convert.ToDouble(hS["speed"], CultureInfo.InvariantCulture);
                cp.health = (float)Convert.ToDouble(hS["health"]);

                if(DfManagerInGame.Human)
                {
                    if (PlayerPrefs.HasKey("HumanSoldier" + cp.id.ToString()))
                    {
                        // Holds upgrade levels, not amounts: levels damage 2, price 3, speed 0,
                        // health 1 add 2 damage, -18 price, 0 speed and 5 health.
                        Dictionary<string, object> values = Json.Deserialize(PlayerPrefs.GetString("HumanSoldier" + cp.id.ToString())) as Dictionary<string, object>;
                        cp.damage += GetValueLevelDamage(Convert.ToInt32(values["damage"]));
                        cp.price += GetValueLevelPrice(Convert.ToInt32(values["price"]));
                        cp.speed += GetValueLevelSpeed(Convert.ToInt32(values["speed"]));
                        cp.health += GetValueLevelStrenght(Convert.ToInt32(values["health"]));
                    }

                    if (tEvents != null)
                    {
                        TowerEvents tw = tEvents.Where(idt => idt.seletcItem == cp.id + 3).FirstOrDefault();
                        if (tw != null)
                            tw.SpellCost = cp.price;
                    }
                }
                characters.Add(cp);
            }
        }
        else
        {
            List<object> orcSoldiers;
            if (PlayerPrefs.HasKey("OrcSoldiers"))
                orcSoldiers = Json.Deserialize(PlayerPrefs.GetString("OrcSoldiers")) as List<object>;
            else
                orcSoldiers = Json.Deserialize(InitialOrcSoldier()) as List<object>;

            foreach (Dictionary<string, object> oS in orcSoldiers)
            {
                CharacterPropertis cp = new CharacterPropertis();
                cp.id = Convert.ToInt32(oS["id"]);
                cp.damage = Convert.ToInt32(oS["damage"]);
                cp.price = Convert.ToInt32(oS["price"]);
                cp.speed = (float)Convert.ToDouble(oS["speed"], CultureInfo.InvariantCulture);
                cp.health = (float)Convert.ToDouble(oS["health"]);

                if(!DfManagerInGame.Human)
                {
                    if (PlayerPrefs.HasKey("OrcSoldier" + cp.id.ToString()))
                    {
                        Dictionary<string, object> values = Json.Deserialize(PlayerPrefs.GetString("OrcSoldier" + cp.id.ToString())) as Dictionary<string, object>;
                        cp.damage += GetValueLevelDamage(Convert.ToInt32(values["damage"]));
                        cp.price += GetValueLevelPrice(Convert.ToInt32(values["price"]));
                        cp.speed += GetValueLevelSpeed(Convert.ToInt32(values["speed"]));
                        cp.health += GetValueLevelStrenght(Convert.ToInt32(values["health"]));
                    }

                    if (tEvents != null)
                    {
                        TowerEvents tw = tEvents.Where(idt => idt.seletcItem == cp.id + 3).FirstOrDefault();
                        if (tw != null)
                            tw.SpellCost = cp.price;
                    }
                }

                characters.Add(cp);
            }
        }
    }

    /// <summary>
    /// idEvent is ignored: whichever event fires last decides the flag.
    /// </summary>
    public void TimeAstralEvents(int idEvent, bool changeValue)
    {
        rainOrFog = changeValue;
    }

    /// <summary>
    /// A coroutine cannot start on an inactive object, so the spawn is skipped while this home is
    /// inactive.
    /// </summary>
    public void CreateSoldier(GameObject soldierGO, int heroId)
    {
        if(this.gameObject.activeSelf)
            StartCoroutine(BurnSoldier(soldierGO, heroId)); 
    }

    /// <summary>
    /// The counters rise at once, before the two-second wait, and only for the player's side and
    /// hero ids 1 to 3. After the wait a pooled copy appears on this side's arc around the home.
    /// Both a regular and a boss component are looked up, and each one found gets its stats. If
    /// heroId is not in characters, Find gives null.
    /// </summary>
    private IEnumerator BurnSoldier(GameObject soldierGO, int heroId)
    {
        GameObject soldier;
        if (human)
        {
            if (DfManagerInGame.Human)
            {
                switch (heroId)
                {
                    case 1:
                        dfManager.Soldier1++;
                        break;
                    case 2:
                        dfManager.Soldier2++;
                        break;
                    case 3:
                        dfManager.Soldier3 = dfManager.Soldier3 + 1;
                        break;
                }
            }
            // Stopping coroutines during this wait leaves the counter already raised but spawns
            // nothing.
            yield return new WaitForSeconds(2);

            // Spawns on the human arc at radius POINT_ON_CIRCLE around this home; Spawn may return
            // null, which is checked below.
            soldier = PoolManager.Pools["Characters"].Spawn(soldierGO, Helpers.PointOnCircleHuman(Constants.POINT_ON_CIRCLE, transform.position), transform.rotation);

            if (soldier != null)
            {
                HumanCharacter humanSoldier = soldier.GetComponentInChildren<HumanCharacter>();
                HumanBossCharacter humanBoss = soldier.GetComponentInChildren<HumanBossCharacter>();
                if (humanSoldier != null)
                {
                    humanSoldier.CharacterProper =
                        this.characters.Find(f => f.id == heroId);
                    humanSoldier.StartHuman();
                    if (rainOrFog)
                    {
                        // Random.Range with ints excludes the max, so speed is 0.70 to 0.89. It is
                        // set after StartHuman, so it replaces any speed that call set.
                        humanSoldier.NavMesh.speed = UnityEngine.Random.Range(70, 90) / 100.0f;
                    }

                    // Only regular soldiers get StartControl here; bosses are started without a
                    // target.
                    if (Attack)
                        humanSoldier.StartControl(dfManager.orcHome);
                }
                if (humanBoss != null)
                {
                    humanBoss.CharacterProper =
                        this.characters.Find(f => f.id == heroId);
                    humanBoss.StartHuman();
                    if (rainOrFog)
                    {
                        humanBoss.NavMesh.speed = 1.5f;
                    }
                }
            }
        }
        else
        {
            if (!DfManagerInGame.Human)
            {
                switch (heroId)
                {
                    case 1:
                        dfManager.Soldier1++;
                        break;
                    case 2:
                        dfManager.Soldier2++;
                        break;
                    case 3:
                        dfManager.Soldier3 = dfManager.Soldier3 + 1;
                        break;
                }
            }
            yield return new WaitForSeconds(2);
            // Orcs use their own arc, angles 2.2 to 4.7 rad.
            soldier = PoolManager.Pools["Characters"].Spawn(soldierGO, Helpers.PointOnCircleOrc(Constants.POINT_ON_CIRCLE, transform.position), transform.rotation);

            if (soldier != null)
            {
                OrcCharacter orc = soldier.GetComponentInChildren<OrcCharacter>();
                OrcBossCharacter orcBoss = soldier.GetComponentInChildren<OrcBossCharacter>();
                if (orc != null)
                {
                    orc.CharacterProper =
                        this.characters.Find(f => f.id == heroId);
                    orc.StartOrc();
                    if (rainOrFog)
                    {
                        orc.NavMesh.speed = UnityEngine.Random.Range(70, 90) / 100.0f;
                    }

                    if (Attack)
                        orc.StartControl(dfManager.humanHome);
                }
                if (orcBoss != null)
                {
                    orcBoss.CharacterProper =
                        this.characters.Find(f => f.id == heroId);
                    orcBoss.StartOrc();
                    if (rainOrFog)
                    {
                        orcBoss.NavMesh.speed = 1.5f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Level n gives n extra damage for n from 1 to 5; any other level, including 0, gives 0.
    /// </summary>
    int GetValueLevelDamage(int damageLevel)
    {
        int damage = 0;
        switch (damageLevel)
        {
            case 1:
                damage = 1;
                break;
            case 2:
                damage = 2;
                break;
            case 3:
                damage = 3;
                break;
            case 4:
                damage = 4;
                break;
            case 5:
                damage = 5;
                break;
        }

        return damage;
    }

    /// <summary>
    /// Each level lowers the price by 6, down to -30 at level 5; other levels give 0.
    /// </summary>
    int GetValueLevelPrice(int priceLevel)
    {
        int price = 0;
        switch (priceLevel)
        {
            case 1:
                price = -6;
                break;
            case 2:
                price = -12;
                break;
            case 3:
                price = -18;
                break;
            case 4:
                price = -24;
                break;
            case 5:
                price = -30;
                break;
        }

        return price;
    }

    /// <summary>
    /// 0.1 speed per level, up to 0.5 at level 5; 0 outside 1 to 5.
    /// </summary>
    float GetValueLevelSpeed(int speedLevel)
    {
        float speed = 0.0f;
        switch (speedLevel)
        {
            case 1:
                speed = 0.1f;
                break;
            case 2:
                speed = 0.2f;
                break;
            case 3:
                speed = 0.3f;
                break;
            case 4:
                speed = 0.4f;
                break;
            case 5:
                speed = 0.5f;
                break;
        }

        return speed;
    }

    /// <summary>
    /// 5 health per level, up to 25 at level 5; 0 outside 1 to 5.
    /// </summary>
    float GetValueLevelStrenght(int strenghtLevel)
    {
        float stregnth = 0.0f;
        switch (strenghtLevel)
        {
            case 1:
                stregnth = 5.0f;
                break;
            case 2:
                stregnth = 10.0f;
                break;
            case 3:
                stregnth = 15.0f;
                break;
            case 4:
                stregnth = 20.0f;
                break;
            case 5:
                stregnth = 25.0f;
                break;
        }

        return stregnth;
    }

    public void StopHome()
    {
        // BurnSoldier is started with its enumerator, which a stop by name does not reach; it is
        // the only coroutine here.
        StopAllCoroutines();
    }

    /// <summary>
    /// Default human roster as JSON, used when PlayerPrefs has no HumanSoldiers; values are
    /// strings, which the readers turn into numbers with Convert.
    /// </summary>
    public string InitialHumanSoldier()
    {
        List<object> soldiers = new List<object>();
        Dictionary<string, string> soldier = new Dictionary<string,string>();
        soldier.Add("damage", "5");
        soldier.Add("price", "100");
        soldier.Add("speed", "1.2");
        soldier.Add("health", "100");
        soldier.Add("id", "1");
        soldiers.Add(soldier);

        soldier = new Dictionary<string, string>();
        soldier.Add("damage", "8");
        soldier.Add("price", "175");
        soldier.Add("speed", "1");
        soldier.Add("health", "150");
        soldier.Add("id", "2");
        soldiers.Add(soldier);

        soldier = new Dictionary<string, string>();
        soldier.Add("damage", "12");
        soldier.Add("price", "250");
        soldier.Add("speed", "0.8");
        soldier.Add("health", "200");
        soldier.Add("id", "3");
        soldiers.Add(soldier);

        return Json.Serialize(soldiers);
    }

    /// <summary>
    /// Same shape as the human defaults; only soldier 1 (damage 2, price 60) and soldier 2's price
    /// of 200 differ.
    /// </summary>
    public string InitialOrcSoldier()
    {
        List<object> soldiers = new List<object>();
        Dictionary<string, string> soldier = new Dictionary<string, string>();
        soldier.Add("damage", "2");
        soldier.Add("price", "60");
        soldier.Add("speed", "1.2");
        soldier.Add("health", "100");
        soldier.Add("id", "1");
        soldiers.Add(soldier);

        soldier = new Dictionary<string, string>();
        soldier.Add("damage", "8");
        soldier.Add("price", "200");
        soldier.Add("speed", "1");
        soldier.Add("health", "150");
        soldier.Add("id", "2");
        soldiers.Add(soldier);

        soldier = new Dictionary<string, string>();
        soldier.Add("damage", "12");
        soldier.Add("price", "250");
        soldier.Add("speed", "0.8");
        soldier.Add("health", "200");
        soldier.Add("id", "3");
        soldiers.Add(soldier);

        return Json.Serialize(soldiers);
    }
}
