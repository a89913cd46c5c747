/*
 * Drives one pooled unit tagged "human" in a tower battle: it moves with a NavMeshAgent, plays
 * randomly chosen clips, fights whatever heads its range list and shows its health on a pooled
 * progress bar. One of StartHuman, StartSoldier or StartOther has to run first, because they find
 * the DfManagerInGame, fetch the agent and subscribe to the manager's events, whose handlers then
 * steer the unit through StartControl, StartControlPosition and CheckIfMyTargetDead. Targets pass
 * through two pieces of shared state: enemyesInRange, whose entry at index 0 is the current
 * target, and mydestination, which Update chases every frame until the colliders touch. DirectMe
 * decides the next move whenever a target is lost. OnDeath with RemoveCharacter, or DeActivated,
 * undoes the subscriptions and returns the unit and its bar to their pools.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;

public class HumanCharacter : MonoBehaviour
{
    private GameObject enemyTransform;
    public GameObject pozicijaCilja;
    /// <summary>
    /// Keeps DoRepathOnMesh looping while true. AttackEnemy, StartDefend and StartControl clear it
    /// on arrival. StartZemljotres moves it into isDestReacherActiveSliding while the unit is
    /// halted, so that repathing resumes afterwards.
    /// </summary>
    public bool isDestReacherActive;
    public bool isDestReacherActiveSliding;
    private DfManagerInGame dfManager;
    public CharacterPropertis propertis;
    public GameObject mydestination;
    private NavMeshAgent navMesh;
    /// <summary>
    /// When true, the unit uses NobodyInRangeReinforsment instead of NobodyInRange, ignores
    /// StartControlPosition, skips DirectMe in StartSoldier and is left out of the Soldier counters
    /// in RemoveCharacter.
    /// </summary>
    public bool isGenerate;
    public Animation anim;
    public AnimationClip walkAnim;
    public AnimationClip dieAnim;
    public AnimationClip defenseAnim;
    public AnimationClip attackAnim;
    public GameObject deathEffect;
    public GameObject hitEffect;
    public dfProgressBar progress;
    /// <summary>
    /// The destination DoRepathOnMesh sends to the agent again when the unit stalls. It is set
    /// alongside every destination that StartControl gives to a tower.
    /// </summary>
    private Vector3 posTargeta = Vector3.zero;
    /// <summary>
    /// Position sampled at the previous DoRepathOnMesh check, used to measure how far the unit
    /// moved between checks.
    /// </summary>
    private Vector3 lastPos = Vector3.zero;
    public float health = 100.0f;
    /// <summary>
    /// Seconds between stall checks. It grows by 0.1 on each check where the unit barely moved, for
    /// example 1.2, 1.3, 1.4, and snaps back to 1.2 once the unit moves again.
    /// </summary>
    private float repathTime = 1.2f;
    /// <summary>
    /// Ordered target list. Index 0 is the current target for DirectMe and CreateDamage, so code
    /// that picks a target moves it to the front rather than appending it.
    /// </summary>
    public List<GameObject> enemyesInRange = new List<GameObject>();

    /// <summary>
    /// Each clip setter also registers the clip with the Animation under its own name, which
    /// anim.Play(name) and anim[name] need later on.
    /// </summary>
    public AnimationClip AttackAnim
    {
        get { return attackAnim; }
        set { attackAnim = value; anim.AddClip(attackAnim, attackAnim.name); }
    }
    public AnimationClip WalkAnim
    {
        get { return walkAnim; }
        // Reads propertis.speed, so propertis must be assigned before WalkAnim is set.
        set { walkAnim = value; anim.AddClip(walkAnim, walkAnim.name); anim[walkAnim.name].speed = propertis.speed; }
    }
    public AnimationClip DieAnim
    {
        get { return dieAnim; }
        set { dieAnim = value; anim.AddClip(dieAnim, dieAnim.name); }
    }
    public AnimationClip DefenseAnim
    {
        get { return defenseAnim; }
        set { defenseAnim = value; anim.AddClip(defenseAnim, defenseAnim.name); }
    }
    /// <summary>
    /// Writing a value updates the bar as a percentage of propertis.health and runs OnDeath at zero
    /// or below. OnDeath's collider check keeps a second lethal write from repeating the death.
    /// </summary>
    public float HealthBar
    {
        get { return health; }
        set
        {
            health = value;
            if (progress != null)
                progress.Value = value != 0 ? 100.0f * value / propertis.health : 0;
            if (health <= 0)
                OnDeath();
        }
    }

    public CharacterPropertis CharacterProper
    {
        get { return propertis; }
        set { propertis = value; }
    }
    public NavMeshAgent NavMesh
    {
        get { return navMesh; }
        set { navMesh = value; }
    }

    /// <summary>
    /// Subscribed to onDayNight by every Start method but performs no action.
    /// </summary>
    public void DayNightControl(bool day)
    {
    }

    /// <summary>
    /// Takes a bar from the "ProgressBars" pool, attaches it to this unit through dfFollowObject,
    /// and parents it under the manager's GUI.
    /// </summary>
    public void SetProgressBar()
    {
        // Always uses the first prefab in progressBars. The spawn position is irrelevant because
        // dfFollowObject places the bar.
        GameObject progressGO = PoolManager.Pools["ProgressBars"].Spawn(dfManager.progressBars[0], new Vector3(0, 0, 0), Quaternion.identity);
        dfFollowObject fobject = progressGO.GetComponent<dfFollowObject>();
        if (fobject != null)
        {
            fobject.attach = this.transform.gameObject;
            fobject.transform.parent = dfManager.GUI.transform;
            progress = progressGO.GetComponent<dfProgressBar>();
            progress.ProgressColor = new Color32(0, 255, 255, 255);
            fobject.enabled = true;
        }
        // Runs through the HealthBar setter, so a bar that was found shows 100. If the prefab had
        // no dfFollowObject, progress stays null and the setter skips the bar.
        HealthBar = propertis.health;
    }

    /// <summary>
    /// Setup for a commanded unit. Besides the shared subscriptions, it listens to strategy and
    /// attack orders and parks the agent on its own position before DirectMe picks a first goal.
    /// </summary>
    public void StartHuman()
    {
        this.gameObject.tag = "human";
        dfManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
        // The static Human flag selects who commands this unit: the manager itself, or its ai
        // handler.
        if (DfManagerInGame.Human)
        {
            dfManager.onDefenceAttackChanged += new DfManagerInGame.StrategyChangedDelegate(StartControl);
            dfManager.onAttackObject += new DfManagerInGame.StrategyChangedDelegate(StartControlPosition);
        }
        else
        {
            dfManager.ai.onDefenceAttackChanged += new AIHandler.StrategyChangedDelegate(StartControl);
            dfManager.ai.onAttackObject += new AIHandler.StrategyChangedDelegate(StartControlPosition);
            
        }
        dfManager.onDayNight += new DfManagerInGame.DayNightDelegate(DayNightControl);
        dfManager.onCharDied += new DfManagerInGame.CharacterDiedDelegate(CheckIfMyTargetDead);
        dfManager.onTimeOrAstral += new DfManagerInGame.TimeAndAstralDelegate(TimeAstralEvents);
        // Pooled objects come back with the lists and targets from their previous life, so these
        // are reset here.
        enemyesInRange.Clear();
        mydestination = null;
        navMesh = this.GetComponent<NavMeshAgent>();
        navMesh.enabled = true;
        // The destination is set to the current position and the agent is stopped, so a path left
        // over from before despawning is not resumed.
        if (navMesh.isActiveAndEnabled)
        {
            navMesh.destination = transform.position;
            posTargeta = transform.position;
            isDestReacherActive = false;
            navMesh.Stop();
        }
        collider.enabled = true;
        navMesh.speed = propertis.speed;
        dfManager.onGameOver += new DfManagerInGame.GameOverDelegate(OnDeath);
        // Integer Random.Range excludes its upper bound. Defense clips come from indices 3–4,
        // attack clips from 5–7, death clips from 0–2 and walk clips from 8–10, so humanClip needs
        // at least 11 entries.
        DefenseAnim = dfManager.humanClip[UnityEngine.Random.Range(3, 5)];
        AttackAnim = dfManager.humanClip[UnityEngine.Random.Range(5, 8)];
        DieAnim = dfManager.humanClip[UnityEngine.Random.Range(0, 3)];
        // Runs after navMesh.speed is set, and relies on propertis as the WalkAnim setter does.
        WalkAnim = dfManager.humanClip[UnityEngine.Random.Range(8, 11)];
        anim.Play(defenseAnim.name);
        SetProgressBar();
        DirectMe();

    }

    /// <summary>
    /// Runs for every reported death. It drops the dead unit from this unit's targets and then asks
    /// DirectMe for a new goal, even when the death was unrelated to this unit.
    /// </summary>
    void CheckIfMyTargetDead(GameObject deadEnemy)
    {
        if (enemyesInRange.Contains(deadEnemy))
        {
            mydestination = null;
            if (navMesh.isActiveAndEnabled)
            {
                StopCoroutine("DestinationReached");
                // Removal happens only while the agent is enabled. If the entry stays, OnDeath has
                // already retagged it "Untagged", and DirectMe drops it from the front later.
                enemyesInRange.Remove(deadEnemy);
            }
            
        }
        else if (mydestination == deadEnemy)
        {
            mydestination = null;
            if (navMesh.isActiveAndEnabled)
            {
                StopCoroutine("DestinationReached");
            }
        }
        if (navMesh.isActiveAndEnabled)
        {
            DirectMe();
        }
    }
    
    /// <summary>
    /// Picks the next action. If the first target touches this unit's collider, it attacks.
    /// Otherwise it walks toward that target through mydestination, which Update then chases. With
    /// no targets left, it asks for a goal through NobodyInRange, or through
    /// NobodyInRangeReinforsment for generated units.
    /// </summary>
    void DirectMe()
    {
        // Only the first entry is checked, and only one dead ("Untagged") entry is dropped per
        // call.
        if (enemyesInRange.Count > 0)
            if (enemyesInRange[0].tag == "Untagged")
                enemyesInRange.RemoveAt(0);
        if (enemyesInRange.Count > 0)
        {
            // Faces the agent's current destination, not the target itself. Update turns the unit
            // toward the target once it starts chasing.
            transform.LookAt(navMesh.destination);
            if (collider.bounds.Intersects(enemyesInRange[0].collider.bounds))
            {
                AttackEnemy();
            }
            else
            {
                // Random start frames between 0 and 16 seconds keep walking units out of step with
                // each other.
                this.anim[this.walkAnim.name].time = UnityEngine.Random.Range(0, 17);
                this.anim.Play(this.walkAnim.name);
                if (enemyesInRange.Count > 0)
                {
                    mydestination = enemyesInRange[0];
                    StartCoroutine("DestinationReached");
                }
                else if(!isGenerate)
                {
                    NobodyInRange();
                }
                else
                {
                    NobodyInRangeReinforsment();
                }
            }
        }
        else if(!isGenerate)
        {
            NobodyInRange();
        }
        else
        {
            NobodyInRangeReinforsment();    
        }
    }
    /// <summary>
    /// Generated units without targets march on orcHome.
    /// </summary>
    void NobodyInRangeReinforsment()
    {
        StartControl(dfManager.orcHome);
    }
    /// <summary>
    /// Asks the manager, or the ai handler when the Human flag is off, where to go next. The ref
    /// flag tells whether the returned transform is an enemy to attack or a tower to move to.
    /// </summary>
    void NobodyInRange()
    {
        bool isEnemy = false;
        Transform tower;
        if (DfManagerInGame.Human)
            tower = dfManager.TellMeWhereToGo(ref isEnemy);
        else
            tower = dfManager.ai.TellMeWhereToGo(ref isEnemy);

        if (tower != null)
        {
            if (isEnemy)
            {
                // Moves the enemy to index 0 without duplicating it.
                if (!enemyesInRange.Contains(tower.gameObject))
                    enemyesInRange.Insert(0, tower.gameObject);
                else
                {
                    enemyesInRange.RemoveAt(enemyesInRange.IndexOf(tower.gameObject));
                    enemyesInRange.Insert(0, tower.gameObject);
                }
            }
            // Any exception in the steps below clears the targets and falls back to a home. In
            // attack mode the unit goes to orcHome, otherwise to humanHome, and it defends in
            // place when that home is missing.
            try
            {
                if (navMesh != null)
                {
                    if (!isEnemy)//is tower
                    {
                        transform.LookAt(navMesh.destination);
                        // Touching a friendly tower makes the unit defend only if that tower is a
                        // townhall. Touching any other friendly tower does nothing, and an
                        // untouched one becomes the StartControl goal.
                        if (tower.tag == "humanTower")
                        {
                            // Both branches of the Human check run the same steps.
                            if (DfManagerInGame.Human)
                            {
                                if (collider.bounds.Intersects(tower.collider.bounds))
                                {

                                    Tower tow = tower.GetComponent<Tower>();
                                    if (tow != null && tow.townhall)
                                    {

                                        StartDefend();
                                    }
                                }
                                else
                                {
                                    StartControl(tower);
                                }
                            }
                            else
                            {
                                if (collider.bounds.Intersects(tower.collider.bounds))
                                {
                                    Tower tow = tower.GetComponent<Tower>();
                                    if (tow != null && tow.townhall)
                                    {

                                        StartDefend();
                                    }
                                }
                                else
                                {
                                    StartControl(tower);
                                }
                            }
                            
                        }
                        else
                        {
                            // Any tower not tagged "humanTower" is attacked on contact and
                            // approached through StartControl otherwise.
                            if (DfManagerInGame.Human)
                                if (collider.bounds.Intersects(tower.collider.bounds))
                                {
                                    FightAfterCollision(tower.gameObject);
                                }
                                else
                                    StartControl(tower);
                            else
                                if (collider.bounds.Intersects(tower.collider.bounds))
                                {
                                    FightAfterCollision(tower.gameObject);
                                }
                                else
                                    StartControl(tower);
                        }
                    }
                    else
                    {
                        // An enemy is attacked on contact. Otherwise the unit chases it through
                        // mydestination, which Update tracks frame by frame.
                        transform.LookAt(navMesh.destination);
                        if (collider.bounds.Intersects(tower.collider.bounds))
                        {
                            StartAttack(tower.gameObject);
                        }
                        else
                        {
                            anim[walkAnim.name].time = UnityEngine.Random.Range(0, 17);
                            anim.Play(walkAnim.name);
                            mydestination = tower.gameObject;
                            StartCoroutine("DestinationReached");
                        }
                    }
                }
            }
            catch
            {
                enemyesInRange.Clear();
                Debug.Log("Orc navMesh Error ");
                if (DfManagerInGame.Human)
                {
                    if (dfManager.Home.Attack)
                    {
                        if (dfManager.orcHome)
                            StartControl(dfManager.orcHome);
                        else
                            StartDefend();
                    }
                    else if(dfManager.humanHome)
                            StartControl(dfManager.humanHome);
                        else
                            StartDefend();
                }
                else
                {
                    if (dfManager.ai.myHome.Attack)
                    {
                        if (dfManager.orcHome)
                            StartControl(dfManager.orcHome);
                        else
                            StartDefend();
                    }
                    else if (dfManager.humanHome)
                        StartControl(dfManager.humanHome);
                    else
                        StartDefend();
                }
            }
        }
        else
        {
            // A null answer sends the unit back to humanHome.
            StartControl(dfManager.humanHome);
        }
    }
    /// <summary>
    /// Setup like StartHuman, but without the strategy and attack-order subscriptions and without
    /// parking the agent. Generated units wait for orders instead of calling DirectMe.
    /// </summary>
    public void StartSoldier()
    {
        this.gameObject.tag = "human";
        dfManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
        dfManager.onDayNight += new DfManagerInGame.DayNightDelegate(DayNightControl);
        dfManager.onCharDied += new DfManagerInGame.CharacterDiedDelegate(CheckIfMyTargetDead);
        dfManager.onTimeOrAstral += new DfManagerInGame.TimeAndAstralDelegate(TimeAstralEvents);
        enemyesInRange.Clear();
        mydestination = null;
        navMesh = this.GetComponent<NavMeshAgent>();
        navMesh.enabled = true;
        collider.enabled = true;
        navMesh.speed = propertis.speed;
        dfManager.onGameOver += new DfManagerInGame.GameOverDelegate(OnDeath);
        DefenseAnim = dfManager.humanClip[UnityEngine.Random.Range(3, 5)];
        AttackAnim = dfManager.humanClip[UnityEngine.Random.Range(5, 8)];
        DieAnim = dfManager.humanClip[UnityEngine.Random.Range(0, 3)];
        WalkAnim = dfManager.humanClip[UnityEngine.Random.Range(8, 11)];
        // Registers every clip from index 5 to 10, that is all attack and walk clips, so later
        // random picks can play without their setters being called.
        for (int i = 5; i < 11; i++)
            anim.AddClip(dfManager.humanClip[i], dfManager.humanClip[i].name);
        anim.Play(defenseAnim.name);
        SetProgressBar();
        if(!isGenerate)
            DirectMe();

    }

    /// <summary>
    /// Minimal setup. It picks no clips, sets up no bar, and leaves the agent's enabled state as it
    /// was, with the agent's height set to 0.
    /// </summary>
    public void StartOther()
    {
        this.gameObject.tag = "human";
        dfManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
        dfManager.onDayNight += new DfManagerInGame.DayNightDelegate(DayNightControl);
        dfManager.onCharDied += new DfManagerInGame.CharacterDiedDelegate(CheckIfMyTargetDead);
        dfManager.onTimeOrAstral += new DfManagerInGame.TimeAndAstralDelegate(TimeAstralEvents);
        enemyesInRange.Clear();
        mydestination = null;
        collider.enabled = true;
        navMesh = this.GetComponent<NavMeshAgent>();
        navMesh.height = 0;
        navMesh.speed = propertis.speed;
        dfManager.onGameOver += new DfManagerInGame.GameOverDelegate(OnDeath);
        DirectMe();
    }
    /// <summary>
    /// Trigger contact starts fights. Orcs are always engaged. Enemy towers are engaged only when
    /// this side is attacking. A townhall of this side clears the targets and either defends or, if
    /// the tower still has enemies, asks DirectMe.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (HealthBar > 0)
        {
            switch (other.transform.tag)
            {
                case "orcTower":
                    // The player side reads dfManager.Home.Attack, and the AI side reads
                    // dfManager.ai.myHome.Attack.
                    if ((DfManagerInGame.Human && dfManager.Home.Attack) || (!DfManagerInGame.Human && dfManager.ai.myHome.Attack))
                    {
                        FightAfterCollision(other.gameObject);
                    }
                    break;
                case "orc":
                    FightAfterCollision(other.gameObject);
                    break;
                case "humanTower":
                    // The isGenerate test applies only to the player side. The AI side reads
                    // dfManager.ai.Attack, not myHome.
                    if ((!isGenerate && DfManagerInGame.Human && !dfManager.Home.Attack) || (!DfManagerInGame.Human && !dfManager.ai.Attack))
                    {
                        Tower tow = other.transform.GetComponent<Tower>();
                        if(tow != null && tow.townhall)
                        {
                            enemyesInRange.Clear();
                            if (tow.enemyesInRange.Count == 0)
                            {
                                StartDefend();
                            }
                            else
                            {
                                DirectMe();
                            }
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Only difficulty 1 reacts to targets leaving the trigger. Difficulties 2 and 3 keep them in
    /// the list.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        switch (dfManager.Difficulty)
        {
            case 1:
                {
                    switch (other.transform.tag)
                    {
                        case "orcTower":
                            if (enemyesInRange.Contains(other.gameObject))
                            {
                                enemyesInRange.Remove(other.gameObject);
                            }
                            break;
                        case "orc":
                            enemyesInRange.Remove(other.gameObject);
                            // Re-evaluation is deferred by a short Invoke instead of running
                            // DirectMe inside the trigger callback.
                            Invoke("DirectMe", 0.02f);
                            break;
                    }
                }
                break;
            case 2:
                break;
            case 3:
                break;
        }
    }

    /// <summary>
    /// Puts the enemy at index 0 without a duplicate, makes it mydestination, stops the agent and
    /// attacks. Because the colliders touch, Update then calls AttackEnemy and clears
    /// mydestination.
    /// </summary>
    void FightAfterCollision(GameObject enemy)
    {
        if (!enemyesInRange.Contains(enemy))
        {
            enemyesInRange.Insert(0, enemy);
        }
        else
        {
            enemyesInRange.RemoveAt(enemyesInRange.IndexOf(enemy));
            enemyesInRange.Insert(0, enemy);
        }
        mydestination = enemy;
        if (navMesh.isActiveAndEnabled)
        {
            navMesh.Stop();
        }
        transform.LookAt(enemy.transform);
        AttackEnemy();
    }

    /// <summary>
    /// Stall watchdog for tower moves. If the unit moved 0.2 units or less since the last check,
    /// the stored target is sent to the agent again and the next wait grows. The flag is read only
    /// after each wait, so clearing it ends the loop up to one interval later.
    /// </summary>
    IEnumerator DoRepathOnMesh()
    {
        while (isDestReacherActive)
        {
            if (Vector3.Distance(lastPos, transform.position) <= 0.2f)
            {
                navMesh.destination = posTargeta;
                repathTime += 0.1f;
            }
            else
            {
                repathTime = 1.2f;
            }
            lastPos = transform.position;
            yield return new WaitForSeconds(repathTime);
        }
    }

    /// <summary>
    /// Order to go to a building. If the building already touches the unit, the unit stops and then
    /// either defends at a friendly tower or fights anything else. Otherwise it walks to a point
    /// computed from the tower's position and starts DoRepathOnMesh.
    /// </summary>
    public void StartControl(UnityEngine.Transform transf)
    {
        if (gameObject.activeSelf)
        {
            enemyesInRange.Clear();
            // Unity's StopCoroutine(string) stops only coroutines started with the string
            // overload, which is why these coroutines are started by name.
            StopCoroutine("DestinationReached");
            StopCoroutine("DoRepathOnMesh");
            if (collider.bounds.Intersects(transf.collider.bounds))
            {
                if (navMesh.isActiveAndEnabled)
                {
                    navMesh.destination = transform.position;
                    posTargeta = transform.position;
                    isDestReacherActive = false;
                    navMesh.Stop();
                }
                if (transf.tag == "humanTower")
                {
                    DefenseAnim = dfManager.humanClip[UnityEngine.Random.Range(3, 5)];

                    // Defenders take the rotation of humanHome, so units at the home all face the
                    // same way.
                    transform.rotation = dfManager.humanHome.rotation;
                    anim.Play(defenseAnim.name);
                }
                else
                {
                    FightAfterCollision(transf.gameObject);
                }
            }
            else
            {
                this.anim[walkAnim.name].time = UnityEngine.Random.Range(0, 17);
                this.anim.Play(walkAnim.name);
                try
                {
                    if (navMesh.isActiveAndEnabled)
                    {
                        mydestination = null;
                        if (transf.tag == "orcTower")
                        {
                            // A tower named "MainTower" passes Constants.POINT_ON_CIRCLE to the
                            // helper. Other towers pass 0.5f.
                            if (transf.name == "MainTower")
                                navMesh.destination = Helpers.PointOnCircleOrc(Constants.POINT_ON_CIRCLE, transf.position);
                            else
                                navMesh.destination = Helpers.PointOnCircleOrc(0.5f, transf.position);
                            posTargeta = navMesh.destination;
                            isDestReacherActive = true;
                            StartCoroutine("DoRepathOnMesh");
                        }
                        else if (transf.tag == "humanTower")
                        {
                            if (transf.name == "MainTower")
                                navMesh.destination = Helpers.PointOnCircleHuman(Constants.POINT_ON_CIRCLE, transf.position);
                            else
                                navMesh.destination = Helpers.PointOnCircleHuman(0.5f, transf.position);
                            posTargeta = navMesh.destination;
                            isDestReacherActive = true;
                            StartCoroutine("DoRepathOnMesh");
                        }
                        // For targets with any other tag, the destination is left unchanged and
                        // the unit only turns toward it.
                        transform.LookAt(navMesh.destination);
                    }
                }
                catch
                {
                    // Recovery path. It fetches the agent again and sets a destination using
                    // Constants.POINT_ON_CIRCLE, but it starts no repath coroutine.
                    if (gameObject.activeSelf)
                    {
                        navMesh = this.GetComponent<NavMeshAgent>();
                        mydestination = null;
                        if (transf.tag == "orcTower")
                        {
                            navMesh.destination = Helpers.PointOnCircleOrc(Constants.POINT_ON_CIRCLE, transf.position);
                        }
                        else if (transf.tag == "humanTower")
                        {
                            navMesh.destination = Helpers.PointOnCircleHuman(Constants.POINT_ON_CIRCLE, transf.position);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Order to attack one object, ignored by generated units. On contact it fights only orcs and
    /// enemy towers. Otherwise it puts the object at index 0 and sets mydestination, so Update
    /// follows the object even if it moves.
    /// </summary>
    public void StartControlPosition(UnityEngine.Transform transf)
    {
        if(gameObject.activeSelf && !isGenerate)
        {
            StopCoroutine("DoRepathOnMesh");
            StopCoroutine("DestinationReached");
            // When the object touches the unit but has another tag, nothing else happens. The
            // coroutines above are still stopped.
            if (collider.bounds.Intersects(transf.collider.bounds))
            {
                
                if (transf.tag == "orcTower" || transf.tag == "orc")
                {
                    FightAfterCollision(transf.gameObject);
                }
            }
            else
            {
                this.anim[walkAnim.name].time = UnityEngine.Random.Range(0, 17);
                this.anim.Play(walkAnim.name);
                try
                {
                    if (navMesh.isActiveAndEnabled)
                    {
                        navMesh.destination = transf.position;
                        transform.LookAt(navMesh.destination);
                    }
                }
                catch
                {
                    if (gameObject.activeSelf)
                    {
                        navMesh = this.GetComponent<NavMeshAgent>();
                        navMesh.destination = transf.position;
                    }
                }
                if (!enemyesInRange.Contains(transf.gameObject))
                {
                    enemyesInRange.Insert(0, transf.gameObject);
                    mydestination = transf.gameObject;
                    StartCoroutine("DestinationReached");
                }
                else
                {
                    enemyesInRange.RemoveAt(enemyesInRange.IndexOf(transf.gameObject));
                    enemyesInRange.Insert(0, transf.gameObject);
                    mydestination = transf.gameObject;
                    StartCoroutine("DestinationReached");
                }
                this.anim[walkAnim.name].time = UnityEngine.Random.Range(0, 17);
                this.anim.Play(walkAnim.name);
            }
        }
    }
    /// <summary>
    /// Chases mydestination every frame until the colliders touch. It then attacks enemies or
    /// defends at friendly objects, and clears mydestination so this reaction runs only once.
    /// </summary>
    void Update()
    {
        if (mydestination != null && mydestination.activeSelf)
        {
            if (!collider.bounds.Intersects(mydestination.collider.bounds))
            {
                try
                {
                    if (navMesh.isActiveAndEnabled)
                    {
                        navMesh.SetDestination(mydestination.transform.position);
                        transform.LookAt(navMesh.destination);
                    }
                    else
                        mydestination = null;
                }
                catch
                {
                    Debug.Log("ovde puca");
                }
            }
            else
            {
                if (mydestination.tag == "orc" || mydestination.tag == "orcTower")
                    AttackEnemy();
                else
                    StartDefend();

                mydestination = null;
            }
        }
    }
    /// <summary>
    /// Waits one frame and ends. Callers start and stop it by name.
    /// </summary>
    IEnumerator DestinationReached()
    {
        yield return null;
    }
    /// <summary>
    /// Ignores damage once health has reached zero. Otherwise it spawns the hit effect and lowers
    /// HealthBar. For example, health 30 and damage 12 leave 18; reaching zero or less runs OnDeath
    /// through the setter.
    /// </summary>
    public void Hit(float damage)
    {
        if (HealthBar <= 0)
        {
            return;
        }


        if (health > 0)
        {
            OnHit();
        }
        HealthBar -= damage;
    }
    void OnHit()
    {
        if (hitEffect)
            PoolManager.Pools["Particles"].Spawn(hitEffect, transform.position, hitEffect.transform.rotation);
    }

    /// <summary>
    /// Deals one strike to the target at index 0, with damage drawn from Random.Range between
    /// CharacterProper.damage - 1 and CharacterProper.damage.
    /// </summary>
    public void CreateDamage()
    {
        if (enemyesInRange.Count > 0)
        {
            // The target's height is replaced by the unit's own, so the unit turns only around its
            // vertical axis.
            transform.LookAt(new Vector3(enemyesInRange[0].transform.position.x, transform.position.y, enemyesInRange[0].transform.position.z)); 
            switch (enemyesInRange[0].gameObject.tag)
            {
                case "orc":
                    OrcCharacter orc = null;
                    OrcBossCharacter orcBoss = null;
                    // An "orc"-tagged object may carry an OrcCharacter, an OrcBossCharacter or a
                    // GolemCharacter. Each component that is present receives its own hit.
                    if (enemyesInRange[0].GetComponent<OrcCharacter>() != null)
                    {
                        orc = enemyesInRange[0].GetComponent<OrcCharacter>();
                    }
                    if (enemyesInRange[0].GetComponent<OrcBossCharacter>() != null)
                    {
                        orcBoss = enemyesInRange[0].GetComponent<OrcBossCharacter>();
                    }
                    if (orc != null)
                    {
                        orc.Hit(UnityEngine.Random.Range(this.CharacterProper.damage - 1, this.CharacterProper.damage));
                    }
                    if (orcBoss != null)
                    {
                        orcBoss.Hit(UnityEngine.Random.Range(this.CharacterProper.damage - 1, this.CharacterProper.damage));
                    }
                    // The list is checked again before the golem lookup.
                    if (enemyesInRange.Count > 0)
                    {
                        GolemCharacter golem = null;
                        if (enemyesInRange[0].GetComponent<GolemCharacter>() != null)
                        {
                            golem = enemyesInRange[0].GetComponent<GolemCharacter>();
                        }
                        if (golem != null)
                        {
                            golem.Hit(UnityEngine.Random.Range(this.CharacterProper.damage - 1, this.CharacterProper.damage));
                        }
                    }
                    break;
                case "orcTower":
                    {
                        Tower tower = enemyesInRange[0].GetComponent<Tower>();
                        if (tower != null)
                        {
                            tower.Hit(UnityEngine.Random.Range(this.CharacterProper.damage - 1, this.CharacterProper.damage));
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Appends the enemy at the end of the list, not the front. If the list already holds it,
    /// nothing happens, not even the attack.
    /// </summary>
    public void StartAttack(GameObject enemy)
    {
        if (enemyesInRange.Count == 0 || !enemyesInRange.Contains(enemy))
        {
            enemyesInRange.Add(enemy);
            AttackEnemy();
        }
    }

    /// <summary>
    /// Halts movement and picks a new random attack clip for every attack. The random start time
    /// between 0 and 19 seconds keeps attackers out of step.
    /// </summary>
    void AttackEnemy()
    {
        isDestReacherActive = false;
        if (navMesh.isActiveAndEnabled)
        {
            navMesh.Stop();
        }
        AttackAnim = dfManager.humanClip[UnityEngine.Random.Range(5, 8)];
        anim[attackAnim.name].time = UnityEngine.Random.Range(0, 20);
        this.anim.Play(attackAnim.name);
    }
    public void StartDefend() 
    {
        // The flag is cleared even for inactive units, which ends any running DoRepathOnMesh loop
        // at its next check.
        isDestReacherActive = false;
        if (gameObject.activeSelf && navMesh != null)
        {
            enemyesInRange.Clear();
            if (navMesh.isActiveAndEnabled)
            {
                navMesh.Stop();
            }
            // Faces the same way as humanHome, matching StartControl's defend pose.
            transform.rotation = dfManager.humanHome.rotation;
            anim.Play(DefenseAnim.name);
        }
    }
    /// <summary>
    /// Also used as the onGameOver handler, so it runs whether or not health reached zero. The tag
    /// change comes first so that other units' DirectMe drops this one. The collider is disabled to
    /// stop further triggers, so a unit already dead is not taken through its death again.
    /// </summary>
    void OnDeath()
    {

        this.gameObject.tag = "Untagged";
        if (gameObject.activeSelf && collider.enabled)
        {
            collider.enabled = false;
            enemyesInRange.Clear();
            mydestination = null;
            if (navMesh.isActiveAndEnabled)
            {
                navMesh.Stop();
                navMesh.enabled = false;
            }
            StopAllCoroutines();
            dfManager.OnCharDied(this.gameObject);
            // Started after StopAllCoroutines, so the removal sequence is not cancelled with the
            // other coroutines.
            StartCoroutine("RemoveCharacter");
            // Only the AI side adds food when one of these units dies.
            if(!DfManagerInGame.Human)
                dfManager.Food += 25;
        }
    }

    /// <summary>
    /// Immediate removal without animation. It unsubscribes from every event, which StartHuman,
    /// StartSoldier and StartOther subscribe again, and sends the unit and its bar back to their
    /// pools.
    /// </summary>
    public void DeActivated()
    {
        if (navMesh != null && navMesh.isActiveAndEnabled)
            navMesh.Stop();
        if (!DfManagerInGame.Human)
        {
            dfManager.ai.onDefenceAttackChanged -= new AIHandler.StrategyChangedDelegate(StartControl);
            dfManager.ai.onAttackObject -= new AIHandler.StrategyChangedDelegate(StartControlPosition);
        }
        else
        {
            dfManager.onDefenceAttackChanged -= new DfManagerInGame.StrategyChangedDelegate(StartControl);
            dfManager.onAttackObject -= new DfManagerInGame.StrategyChangedDelegate(StartControlPosition);
        }
        dfManager.onDayNight -= new DfManagerInGame.DayNightDelegate(DayNightControl);
        dfManager.onCharDied -= new DfManagerInGame.CharacterDiedDelegate(CheckIfMyTargetDead);
        dfManager.onTimeOrAstral -= new DfManagerInGame.TimeAndAstralDelegate(TimeAstralEvents);
        dfManager.onGameOver -= new DfManagerInGame.GameOverDelegate(OnDeath);
        enemyesInRange.Clear();
        PoolManager.Pools["Characters"].Despawn(this.gameObject);
        // The bar is returned only while it is still active, so a bar already despawned is not
        // despawned a second time.
        if (progress != null && progress.transform.gameObject.activeSelf)
        {
            PoolManager.Pools["ProgressBars"].Despawn(progress.transform.gameObject);
            dfFollowObject fobject = progress.transform.GetComponent<dfFollowObject>();

            if (fobject != null)
            {
                fobject.attach = null;
                fobject.transform.parent = PoolManager.Pools["ProgressBars"].transform;
            }
            progress = null;
        }
    }
    /// <summary>
    /// Finishes a death. Units with no health left show the death effect and clip; units removed at
    /// game over with health left show the defense clip facing home. It then returns the bar, drops
    /// every subscription and updates the counters, and despawns the body after ten more seconds.
    /// </summary>
    IEnumerator RemoveCharacter()
    {
        enemyesInRange.Clear();
        if (!DfManagerInGame.Human)
        {
            dfManager.ai.onDefenceAttackChanged -= new AIHandler.StrategyChangedDelegate(StartControl);
            dfManager.ai.onAttackObject -= new AIHandler.StrategyChangedDelegate(StartControlPosition);
        }
        else
        {
            dfManager.onDefenceAttackChanged -= new DfManagerInGame.StrategyChangedDelegate(StartControl);
            dfManager.onAttackObject -= new DfManagerInGame.StrategyChangedDelegate(StartControlPosition);
        }
        // health above zero here means OnDeath came from onGameOver, not from damage.
        if (health <= 0)
        {
            if (deathEffect)
                PoolManager.Pools["Particles"].Spawn(deathEffect, transform.position, Quaternion.identity);
            if (dieAnim)
            {
                anim.Play(dieAnim.name);
                yield return new WaitForSeconds(dieAnim != null ? dieAnim.length : 1);
            }
        }
        else
        {
            if (defenseAnim)
            {
                transform.rotation = dfManager.humanHome.rotation;
                anim.Play(defenseAnim.name);
                yield return new WaitForSeconds(defenseAnim != null ? defenseAnim.length : 1);
            }
        }
        // StartOther sets up no bar, so a unit it started may have none.
        if (progress != null)
        {
            PoolManager.Pools["ProgressBars"].Despawn(progress.transform.gameObject);
            dfFollowObject fObject = progress.transform.GetComponent<dfFollowObject>();
            if (fObject != null)
            {
                fObject.attach = null;
                fObject.transform.parent = PoolManager.Pools["ProgressBars"].transform;
            }
        }
        progress = null;
        dfManager.onDayNight -= new DfManagerInGame.DayNightDelegate(DayNightControl);
        dfManager.onCharDied -= new DfManagerInGame.CharacterDiedDelegate(CheckIfMyTargetDead);
        dfManager.onTimeOrAstral -= new DfManagerInGame.TimeAndAstralDelegate(TimeAstralEvents);
        dfManager.onGameOver -= new DfManagerInGame.GameOverDelegate(OnDeath);
        // On the player side, the counter matching propertis.id 1, 2 or 3 is decremented, except
        // for generated units. Any other id changes nothing.
        if (DfManagerInGame.Human && dfManager)
        {
            switch (propertis.id)
            {
                case 1:
                    {
                        if (!isGenerate)
                            dfManager.Soldier1--;
                        break;
                    }
                case 2:
                    {
                        if(!isGenerate)
                            dfManager.Soldier2--;
                        break;
                    }
                case 3:
                    {
                        if (!isGenerate)
                            dfManager.Soldier3--;
                        break;
                    }
            }
        }
        else
        {
            // On the AI side, a death counts as a kill. Killed rises only when LoggedIn is set,
            // while EnemyWasKilled and liveSoldiers always change.
            if(dfManager.LoggedIn)
                dfManager.Killed++;
            dfManager.EnemyWasKilled++;
            dfManager.ai.liveSoldiers--;
        }
        // The body stays in the scene ten seconds before returning to the "Characters" pool.
        yield return new WaitForSeconds(10.0f);
        PoolManager.Pools["Characters"].Despawn(this.gameObject);
    }
    /// <summary>
    /// Events 1 and 2 set the agent speed to a random value while active and restore
    /// propertis.speed when they end. Event 3 starts StartZemljotres. Ids 4 to 8 have no effect.
    /// </summary>
    public void TimeAstralEvents(int idEvent, bool valueChange)
    {
        switch (idEvent)
        {
            case 1:
                {
                    if (transform.gameObject.activeSelf)
                    {
                        if (valueChange)
                        {
                            // Integer Random.Range(70, 90) yields 70 to 89, so the speed becomes
                            // 0.70 to 0.89 regardless of propertis.speed.
                            navMesh.speed = UnityEngine.Random.Range(70, 90) / 100f;
                        }
                        else
                        {
                            navMesh.speed = propertis.speed;
                        }
                    }
                    break;
                }
            case 2:
                {
                    if (transform.gameObject.activeSelf)
                    {
                        if (valueChange)
                        {
                            navMesh.speed = UnityEngine.Random.Range(70, 90) / 100f;
                        }
                        else
                        {
                            navMesh.speed = propertis.speed;
                        }
                    }
                    break;
                }
            case 3:
                {
                    if (transform.gameObject.activeSelf)
                        StartCoroutine(StartZemljotres(valueChange));
                }
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
        }
    }
    /// <summary>
    /// Halts the unit for seven seconds while the death clip plays. If the unit survives, it
    /// resumes walking, restarts repathing if it was running and asks DirectMe for a goal.
    /// </summary>
    IEnumerator StartZemljotres(bool valueEvent)
    {
        if (navMesh.isActiveAndEnabled)
        {
            navMesh.Stop();
            // The sliding flag remembers that a tower move was in progress. Clearing
            // isDestReacherActive lets DoRepathOnMesh end during the pause.
            if (isDestReacherActive)
            {
                isDestReacherActive = false;
                isDestReacherActiveSliding = true;
            }
        }
        anim.Play(dieAnim.name);
        yield return new WaitForSeconds(7);
        // A unit that died during the pause is left to its removal sequence.
        if (health > 0)
        {
            this.anim[walkAnim.name].time = UnityEngine.Random.Range(0, 17);
            this.anim.Play(walkAnim.name);
            if (isDestReacherActiveSliding)
            {
                isDestReacherActiveSliding = false;
                isDestReacherActive = true;
                StartCoroutine("DoRepathOnMesh");
            }
            DirectMe();
        }
    }
    /// <summary>
    /// Sets the agent speed to propertis.speed scaled by slowFactor, unless it is slower already, and
    /// restarts the coroutine named "Slow" with slowTime. Dead or dying units are skipped.
    /// </summary>
    public void Slow(float slowTime, float slowFactor)
    {
        if (health <= 0 || !gameObject.activeSelf || (dieAnim && anim.IsPlaying(dieAnim.name)))
            return;
        float originalSpeed = propertis.speed;
        // For example, with propertis.speed 4 and slowFactor 0.5, the new speed is 2. An agent
        // already at 1.5 is left unchanged, and its current slow timer keeps running.
        if (navMesh.speed >= originalSpeed * slowFactor)
        {
            navMesh.speed = originalSpeed * slowFactor;
            StopCoroutine("Slow");
            StartCoroutine("Slow", slowTime);
        }
    }
    /// <summary>
    /// vars[0] is the total damage, vars[1] the total duration and vars[2] the number of hits. The
    /// first hit lands at once, and the rest are spread across the duration.
    /// </summary>
    public IEnumerator DamageOverTime(float[] vars)
    {
        // Both divisors fall back to 1 at the low end. With vars[2] of 1 or less, the whole damage
        // lands as a single hit and the loop never runs.
        float del = vars[2] - 1 > 0 ? vars[2] - 1 : 1, dtdmg = vars[2] > 0 ? vars[2] : 1;
        // For example, {30, 4, 5} gives delay 4 / 4 = 1 and damage 30 / 5 = 6, which is five hits
        // of 6 at one-second intervals, totalling 30 over 4 seconds.
        float delay = vars[1] / del, dotDmg = vars[0] / dtdmg;
        Hit(dotDmg);
        for (int i = 0; i < vars[2] - 1; ++i)
        {
            yield return new WaitForSeconds(delay);
            Hit(dotDmg);
        }
    }
}
