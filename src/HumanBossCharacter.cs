/*
 * Drives one pooled knight boss unit that spawns, plays an entrance sequence, walks to the nearest
 * tower tagged "orcTower" and fights it until it or its target dies. StartHuman resets the unit,
 * subscribes to the manager's death and game-over events, loads animations and spawns a health
 * bar, then starts PlayStartingAnimationForHuman. That coroutine hands control to StartControl,
 * DirectMe and DestinationReached, which share enemyesInRange (index 0 is the current target) and
 * mydestination. Damage flows through Hit and the HealthBar setter into OnDeath, which starts
 * RemoveCharacter to despawn the unit after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HumanBossCharacter : MonoBehaviour {
    /// <summary>
    /// While true, the DoRepathOnMesh loop keeps running; AttackEnemy and reaching a stop point set
    /// it false, which ends that loop at its next check.
    /// </summary>
    public bool isDestReacherActive = false; // flag if target is reacher
    public bool isDestReacherActiveSliding = false; // flag if target is reacher
    /// <summary>
    /// Found by FindObjectOfType in StartHuman, so every other method assumes StartHuman has
    /// already run.
    /// </summary>
    public DfManagerInGame dfManager;

    public CharacterPropertis propertis; // karkteristike heroja hp je staviti 10 to je pocetni hp
    public int damage; // damage koji hero ostvaruje

    //za ai
    public GameObject mydestination; // destinacija na koju kretemo
    /// <summary>
    /// StartHuman and both catch blocks fetch this again with GetComponent; OnDeath disables it,
    /// and most calls check isActiveAndEnabled first.
    /// </summary>
    public NavMeshAgent navMesh; // navmesh
    /// <summary>
    /// When true, the entrance sequence skips DirectMe, StartControlPosition does nothing, and
    /// RemoveCharacter leaves the soldier counters unchanged.
    /// </summary>
    public bool isGenerate = false;

    //Zahtevane promenljive za animiranje
    public Animation anim;
    public AnimationClip walkAnim;
    public AnimationClip dieAnim;
    public AnimationClip defenseAnim;
    public AnimationClip attackAnim;
    public AnimationClip swordOutAnim;
    public AnimationClip saluteAnim;

    /// <summary>
    /// Polled by PlayStartingAnimationForHuman while it waits for each entrance clip to finish.
    /// </summary>
    private bool animPlaying;

    public GameObject deathEffect;
    // Damage effect
    public GameObject hitEffect;

    #region LIST_FOR_REACH_MESH
    // Lista za resavanje problema kada se kolajder nalazi na destinaciji 
    public List<GameObject> enemyesInRange = new List<GameObject>();
    #endregion
    //setovanje pozicije

    public dfProgressBar progress;

    /// <summary>
    /// Last destination given to the agent; DoRepathOnMesh re-issues it whenever the unit stalls.
    /// </summary>
    private Vector3 posTargeta = Vector3.zero;
    /// <summary>
    /// Position sampled at the previous DoRepathOnMesh check, used to measure movement between
    /// checks.
    /// </summary>
    private Vector3 lastPos = Vector3.zero;

    // variable for HealthBar
    public float health = 1200.0f;
    /// <summary>
    /// Full-health reference for the bar: a health of 750 against 1500 shows 50 percent. StartHuman
    /// resets it to 1500 before SetProgressBar copies it into health.
    /// </summary>
    public float hbHealth = 1500.0f;
    /// <summary>
    /// Grows by 0.1 on each stalled DoRepathOnMesh check and returns to 1.2 once the unit moves
    /// again.
    /// </summary>
    private float repathTime = 1.2f;

    #region ATTACK_ANIMATION

    public AnimationClip AttackAnim {
        get {
            return this.attackAnim;
        }
        set {
            this.attackAnim = value;
            // Each animation setter registers the clip with the Animation component under the
            // clip's own name, because Play and the indexer look clips up by that name.
            this.anim.AddClip(this.attackAnim, this.attackAnim.name);
            // The attack clip plays at 0.6 speed here; AttackEnemy later sets it to 0.8 just
            // before playing.
            this.anim[this.attackAnim.name].speed = 0.6f;
        }
    }

    #endregion

    #region WALK_ANIMATION

    public AnimationClip WalkAnim {
        get {
            return this.walkAnim;
        }
        set {
            this.walkAnim = value;
            this.anim.AddClip(this.walkAnim, this.walkAnim.name);
            // Walk plays at 0.55 speed and die at 0.8, while defense, sword-out and salute keep
            // their default speed.
            this.anim[this.walkAnim.name].speed = 0.55f;
        }
    }

    #endregion

    #region DIE_ANIMATION

    public AnimationClip DieAnim {
        get {
            return this.dieAnim;
        }
        set {
            this.dieAnim = value;
            this.anim.AddClip(this.dieAnim, this.dieAnim.name);
            this.anim[this.dieAnim.name].speed = 0.8f;
        }
    }

    #endregion

    #region DEFENSE_ANIMATION

    public AnimationClip DefenseAnim {
        get {
            return this.defenseAnim;
        }
        set {
            this.defenseAnim = value;
            this.anim.AddClip(this.defenseAnim, this.defenseAnim.name);
        }
    }

    #endregion

    #region SWORD_OUT

    public AnimationClip SwordOutAnim {
        get {
            return this.swordOutAnim;
        }
        set {
            this.swordOutAnim = value;
            this.anim.AddClip(this.swordOutAnim, this.swordOutAnim.name);
        }
    }

    #endregion

    #region SALUTE_ANIMATION

    public AnimationClip SaluteAnim {
        get {
            return this.saluteAnim;
        }
        set {
            this.saluteAnim = value;
            this.anim.AddClip(this.saluteAnim, this.saluteAnim.name);
        }
    }

    #endregion

    #region HEALTH_BAR

    public float HealthBar {
        get {
            return this.health;
        }
        set {
            this.health = value;
            if (this.progress != null) {
                // Converts health to a percentage of hbHealth: 1365 of 1500 gives 91. A value of
                // exactly zero shows 0.
                this.progress.Value = value != 0 ? (100 * value) / hbHealth : 0;
            }

            // Any assignment that leaves health at or below zero triggers death, including damage
            // from Hit. OnDeath's collider check keeps a later call from running the teardown
            // again.
            if (this.health <= 0) {
                this.OnDeath();
            }
        }
    }

    #endregion

    #region CHARACTER_PROPERTIES

    // karkteristike heroja hp je staviti 10 to je pocetni hp
    public CharacterPropertis CharacterProper {
        get {
            return this.propertis;
        }
        set {
            this.propertis = value;
        }
    }

    #endregion

    #region NAV_MESH

    public NavMeshAgent NavMesh {
        get {
            return this.navMesh;
        }
        set {
            this.navMesh = value;
        }
    }

    #endregion

    /// <summary>
    /// Spawns the first bar prefab from the "ProgressBars" pool, pins it 2.4 units above this
    /// object under the GUI, and tints it cyan.
    /// </summary>
    public void SetProgressBar() {
        GameObject progressGO = PoolManager.Pools["ProgressBars"].Spawn(this.dfManager.progressBars[0], new Vector3(0.0f, 1.0f, 0.0f), Quaternion.identity);
        dfFollowObject fObject = progressGO.GetComponent<dfFollowObject>();
        // The bar is only wired up when the prefab carries a dfFollowObject; otherwise progress
        // keeps its previous value.
        if (fObject != null) {
            fObject.attach = this.gameObject;
            fObject.transform.parent = this.dfManager.GUI.transform;
            this.progress = progressGO.GetComponent<dfProgressBar>();
            this.progress.ProgressColor = new Color32(0, 255, 255, 255);
            fObject.enabled = true;
            fObject.offset.y = 2.4f;
        }

        // Refills health to hbHealth, which also sets the bar to 100 percent.
        this.HealthBar = this.hbHealth;
    }

    /// <summary>
    /// Loads the clips through the property setters so each one is added to the Animation
    /// component. The attack clip is chosen at random, and AttackEnemy picks again on each attack.
    /// </summary>
    private void LoadHumanBossAnimations() {
        // load die animation
        this.DieAnim = (AnimationClip)Resources.Load("Prefabs/Characters/HumanBossAnimacije/knight_Dying");
        this.DefenseAnim = (AnimationClip)Resources.Load("Prefabs/Characters/HumanBossAnimacije/knight_combat_mode");

        // load random attack animation
        int rndAnimation = Random.Range(0, 3);
        switch (rndAnimation) {
            case 0: {
                    this.attackAnim = (AnimationClip)Resources.Load("Prefabs/Characters/HumanBossAnimacije/knight_specal_attack_A");
                    break;
                }
            case 1: {
                    this.attackAnim = (AnimationClip)Resources.Load("Prefabs/Characters/HumanBossAnimacije/knight_swing_mid_left");
                    break;
                }
            case 2: {
                    this.attackAnim = (AnimationClip)Resources.Load("Prefabs/Characters/HumanBossAnimacije/knight_swing_mid_right");
                    break;
                }
            default:
                break;
        }
        this.WalkAnim = (AnimationClip)Resources.Load("Prefabs/Characters/HumanBossAnimacije/knight_Run");
        this.SwordOutAnim = (AnimationClip)Resources.Load("Prefabs/Characters/HumanBossAnimacije/knight_sword_out_01");
        this.SaluteAnim = (AnimationClip)Resources.Load("Prefabs/Characters/HumanBossAnimacije/knight_salute");
    }

    /// <summary>
    /// Resets a pooled unit for a new life. Because objects are reused, the target list,
    /// destination, agent, collider and health must all be reset here.
    /// </summary>
    public void StartHuman() {
        // seting tag
        this.gameObject.tag = "human";
        // find reference
        this.dfManager = (DfManagerInGame)FindObjectOfType(typeof(DfManagerInGame));

        #region SETTING_NAV_MESH
        // Stale targets from a previous life would otherwise be attacked first.
        this.enemyesInRange.Clear();
        this.mydestination = null;
        this.navMesh = this.GetComponent<NavMeshAgent>();
        this.navMesh.enabled = true;
        if (this.navMesh.isActiveAndEnabled) {
            // Pins the agent to its current spot and stops it, so the unit stays in place during
            // the entrance animations.
            this.navMesh.destination = this.transform.position;
            this.posTargeta = this.transform.position;
            this.isDestReacherActive = false;
            this.navMesh.Stop();
        }
        #endregion
        #region COLLIDER
        // OnDeath turns the collider off; re-enabling it here also re-arms OnDeath's one-time
        // guard.
        this.collider.enabled = true;
        #endregion
        this.navMesh.speed = 1.0f;
        #region EVENTS
        // Subscribed on every StartHuman. RemoveCharacter and DeActivated unsubscribe both handlers,
        // so a pooled object does not collect duplicate handlers across spawns.
        this.dfManager.onGameOver += this.OnDeath;
        // When any character dies, CheckIfMyTargetDead drops it from this unit's targets.
        this.dfManager.onCharDied += this.CheckIfMyTargetDead;
        #endregion
        #region LOAD_ANIMATIONS
        this.LoadHumanBossAnimations();
        // loading orc prop. and adding animations
        this.hbHealth = 1500f;
        // Set before SetProgressBar, because that call copies hbHealth into health.
        this.damage = 135;
        #endregion
        // This overrides the speed of 1.0 set above, so the unit moves at 2.0.
        this.navMesh.speed = 2.0f;
        this.SetProgressBar();
        // start game
        // position on island
        StartCoroutine(PlayStartingAnimationForHuman());
    }

    /// <summary>
    /// Plays sword-out, then salute, polling every 0.2 s until each clip stops, and only then lets
    /// the unit move or fight.
    /// </summary>
    IEnumerator PlayStartingAnimationForHuman () {
        this.navMesh.Stop();
        anim.Play(this.swordOutAnim.name);
        animPlaying = true;
        while (animPlaying) {
            if (anim.IsPlaying(this.swordOutAnim.name)) {
                animPlaying = true;
            } else {
                animPlaying = false;
            }
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(0.2f);
        anim.Play(this.saluteAnim.name);
        animPlaying = true;
        while (animPlaying) {
            if (anim.IsPlaying(this.saluteAnim.name)) {
                animPlaying = true;
            } else {
                animPlaying = false;
            }
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds (0.2f);
        Debug.Log("Zavrsile su se animacije");
        if (isGenerate == false) {
            this.DirectMe();
        }
        // When DfManagerInGame.Human is set, targets come from the AI's tower list; otherwise they
        // come from the manager's list of all living towers.
        if (DfManagerInGame.Human) {
            this.StartControl(this.GetMeTargetTowerAI());
        } else {
            this.StartControl(this.GetMeTargetTower());
        }
        Debug.Log(this.navMesh.destination.ToString());
    }


    /// <summary>
    /// Handler for the manager's onCharDied. It clears mydestination if the dead object was this
    /// unit's target, then re-plans while the agent is still enabled.
    /// </summary>
    private void CheckIfMyTargetDead(GameObject deadEnemy) {

        //list is not null and it contains deadEnemy
        if (this.enemyesInRange.Contains(deadEnemy)) {
            this.mydestination = null;
            if (this.navMesh.isActiveAndEnabled) {
                // Works by name because DestinationReached is always started with the string
                // overload, which is the only way StopCoroutine by name can stop it.
                this.StopCoroutine("DestinationReached");
                this.enemyesInRange.Remove(deadEnemy);
                Debug.Log("Removing " + deadEnemy.name);
            }
        }
        else if (this.mydestination == deadEnemy) {
            this.mydestination = null;
            if (this.navMesh.isActiveAndEnabled) {
                this.StopCoroutine("DestinationReached");
            }
        }

        // if I am still not dead direct me !
        if (this.navMesh.isActiveAndEnabled) {
            // A disabled agent means this unit is already dead, so no new orders are given.
            this.DirectMe();
        }

    }

    /// <summary>
    /// Picks the next action from the front of enemyesInRange. If that enemy touches this unit it
    /// attacks, otherwise it walks toward it, and with no enemies it heads for the nearest tower.
    /// </summary>
    private void DirectMe() {
        // Dead characters are re-tagged "Untagged" (as OnDeath does here), so one dead entry at
        // the front is dropped before choosing a target.
        if (enemyesInRange.Count > 0 && enemyesInRange [0].tag == "Untagged") {
            enemyesInRange.RemoveAt (0);
        }
        if (this.enemyesInRange.Count > 0) {
            this.transform.LookAt(this.navMesh.destination);
            if (this.collider.bounds.Intersects(this.enemyesInRange[0].collider.bounds)) {
                this.AttackEnemy();
            }
            else {
            
                this.anim.Play(this.walkAnim.name);
                if (this.enemyesInRange.Count > 0) {

                    this.mydestination = this.enemyesInRange[0];
                    // Started by name so CheckIfMyTargetDead, StartControl and
                    // StartControlPosition can stop it.
                    this.StartCoroutine("DestinationReached");
                }
                else {

                    // list may become empty after above code. if it is. set new target

                    // find tower to attack
                    if (DfManagerInGame.Human) {
                        this.StartControl(this.GetMeTargetTowerAI());
                    } else {
                        this.StartControl(this.GetMeTargetTower());
                    }

                }
            }
        }
        else {
            // find tower to attack
            if (DfManagerInGame.Human) {
                this.StartControl(this.GetMeTargetTowerAI());
            } else {
                this.StartControl(this.GetMeTargetTower());
            }

        }

    }

    #region TRIGGERZ

    /// <summary>
    /// Only live units react, and only to colliders tagged "orcTower"; other tags are ignored.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (this.HealthBar > 0) {
            switch (other.transform.tag) {
                case "orcTower":
                    FightAfterCollision(other.gameObject);
                    break;
            }
        }
    }

    /// <summary>
    /// Moves the enemy to index 0, because CreateDamage always strikes the first entry, then stops
    /// the agent, faces the enemy and starts an attack.
    /// </summary>
    void FightAfterCollision(GameObject enemy) {

        // add to enemy in range list if it is not in.
        // if we have it in our list, move it to top ( because we want to prioritize enemies we are collided with )
        if (!this.enemyesInRange.Contains(enemy)) {
            this.enemyesInRange.Insert(0, enemy);
        }
        else {
            // If the enemy is already in the list, it is removed and reinserted so it appears once
            // and ends up first.
            this.enemyesInRange.RemoveAt(this.enemyesInRange.IndexOf(enemy));
            this.enemyesInRange.Insert(0, enemy);
        }

        // set target
        this.mydestination = enemy;

        // stop navmesh
        if (this.navMesh.isActiveAndEnabled) {
            this.navMesh.Stop();
        }

        this.transform.LookAt(enemy.transform);

        this.AttackEnemy();


    }

    /// <summary>
    /// Every 1.2 s, if the unit moved 0.5 units or less since the last check, re-sends posTargeta
    /// to the agent to nudge it out of a stall. The loop runs until isDestReacherActive is cleared.
    /// </summary>
    IEnumerator DoRepathOnMesh() {
        while (isDestReacherActive) {
            if (Vector3.Distance(this.lastPos, this.transform.position) <= 0.5f) {
                this.navMesh.destination = this.posTargeta;
                this.repathTime = this.repathTime + 0.1f;
            }
            else {
                this.repathTime = 1.2f;
            }

            this.lastPos = this.transform.position;
            yield return new WaitForSeconds(1.2f);
        }
    }

    #endregion
    // start control characters
    public void StartControl(Transform transf) {
        // Sends the unit toward transf, or makes it hold or fight if it already overlaps transf.
        // The target list and movement coroutines are reset first, so only the new order runs.
        if (gameObject.activeSelf) {
            this.enemyesInRange.Clear(); // clear enemy list
            this.StopCoroutine("DestinationReached");
            this.StopCoroutine("DoRepathOnMesh");
            // check if there's collider in transform
            if (transf.GetComponent<SphereCollider> () != null && collider.bounds.Intersects (transf.collider.bounds)) {
                // Only targets with a SphereCollider count as reached on overlap; any other target
                // makes the unit walk.
                if (this.navMesh.isActiveAndEnabled) {
                    this.navMesh.destination = this.transform.position;
                    this.posTargeta = this.transform.position;
                    this.isDestReacherActive = false;
                    this.navMesh.Stop();
                }
                // GetMeTargetTower and GetMeTargetTowerAI return this unit's own transform when no
                // towers remain, so the unit takes orcHome's facing and plays defense, as it does
                // at a "humanTower".
                if (transf.tag == "humanTower" || transf == this.transform) {
                    this.transform.rotation = this.dfManager.orcHome.rotation;
                    this.anim.Play(this.defenseAnim.name);
                } else {
                    this.FightAfterCollision (transf.gameObject);
                }
            } else {

                this.anim.Play (this.walkAnim.name);

                try {
                    if (this.navMesh.isActiveAndEnabled) {

                        this.mydestination = null;

                        if (transf.tag == "orcTower") {

                            // point for boss. some random circle.
                            if (transf.name == "MainTower") {
                                // For a tower named "MainTower" the circle helper gets
                                // Constants.POINT_ON_CIRCLE; other towers get 0.5.
                                this.navMesh.destination = Helpers.PointOnCircleHuman (Constants.POINT_ON_CIRCLE, transf.position);

                            } else {
                                this.navMesh.destination = Helpers.PointOnCircleHuman (0.5f, transf.position);
                            }
                            // Saved so DoRepathOnMesh can re-issue it, and the flag keeps that
                            // loop running until AttackEnemy clears it.
                            this.posTargeta = this.navMesh.destination;
                            this.isDestReacherActive = true;
                            this.StartCoroutine ("DoRepathOnMesh");
                        }
                        // Targets not tagged "orcTower" keep the agent's current destination; the
                        // unit only turns toward it.
                        this.transform.LookAt (this.navMesh.destination);
                    }
                } catch {

                    // If the agent call throws, this fallback re-fetches the agent and picks a
                    // point around the tower with the helper that matches the tag.
                    if (gameObject.activeSelf) {
                        this.navMesh = this.GetComponent<NavMeshAgent> ();
                        this.mydestination = null;
                        if (transf.tag == "orcTower") {
                            this.navMesh.destination = Helpers.PointOnCircleOrc (Constants.POINT_ON_CIRCLE, transf.position);
                        } else if (transf.tag == "humanTower") {
                            this.navMesh.destination = Helpers.PointOnCircleHuman (Constants.POINT_ON_CIRCLE, transf.position);
                        }
                    }
                }
            }
        }
    }



    /// <summary>
    /// Orders a walk to a given object and tracks it with DestinationReached. Only non-generated
    /// units obey this order.
    /// </summary>
    public void StartControlPosition(Transform transf) {
        if (this.gameObject.activeSelf && !isGenerate) {

            this.StopCoroutine("DoRepathOnMesh");
            this.StopCoroutine("DestinationReached");
            // check if there's collider in transform
            if (this.collider.bounds.Intersects(transf.collider.bounds)) {
                // An overlap only starts a fight when the object is tagged "orcTower"; otherwise
                // nothing else happens in this call.
                if (transf.tag == "orcTower") {
                    this.FightAfterCollision(transf.gameObject);
                }
            }
            else {

                this.anim.Play(this.walkAnim.name);

                try {
                    if (this.navMesh.isActiveAndEnabled) {
                        this.navMesh.destination = transf.position;
                        this.transform.LookAt(this.navMesh.destination);
                    }
                }
                catch {
                    if (gameObject.activeSelf) {
                        this.navMesh = this.GetComponent<NavMeshAgent>();
                        this.navMesh.destination = transf.position;
                    }
                }
                // Both branches leave transf.gameObject first in the list, present once, and set
                // as mydestination before tracking starts.
                if (!this.enemyesInRange.Contains(transf.gameObject)) {
                    this.enemyesInRange.Insert(0, transf.gameObject);
                    this.mydestination = transf.gameObject;
                    this.StartCoroutine("DestinationReached");
                } else {
                    this.enemyesInRange.RemoveAt(this.enemyesInRange.IndexOf(transf.gameObject));
                    this.enemyesInRange.Insert(0, transf.gameObject);
                    this.mydestination = transf.gameObject;
                    this.StartCoroutine("DestinationReached");
                }

                this.anim.Play(this.walkAnim.name);
            }


        }
    }

    /// <summary>
    /// Every 0.1 s, re-aims the agent at the target's current position so moving targets are
    /// followed. It attacks on contact if the target is an "orcTower", and stops once the target is
    /// gone, inactive or touched.
    /// </summary>
    IEnumerator DestinationReached() {
        while (mydestination != null && mydestination.activeSelf) {

            if (!this.collider.bounds.Intersects(this.mydestination.collider.bounds)) {
                try {
                    if (this.navMesh.isActiveAndEnabled) { 
                        this.navMesh.SetDestination(mydestination.transform.position);
                        this.transform.LookAt(navMesh.destination);
                    }
                    else {
                        // A disabled agent clears the target, which ends the loop on its next
                        // check.
                        this.mydestination = null;
                    }
                }
                catch {
                    Debug.Log("ovde puca");
                }
            }
            else {

                if (this.mydestination.tag == "orcTower") {
                    this.AttackEnemy();
                }
                // Clearing the target after contact ends this loop, so each tracking run starts at
                // most one attack.
                mydestination = null;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Ignores hits on a dead unit. Otherwise it spawns the hit effect and subtracts through
    /// HealthBar, so the bar updates and death fires: 1500 minus 135 leaves 1365, which shows 91
    /// percent.
    /// </summary>
    public void Hit(float damage) {
        // if health = 0 than we are deaded.. stop receiving damage
        if (this.HealthBar <= 0) {
            return;
        }

        // we are damaged if we are alive
        if (this.health > 0) {
            OnHit();
        }

        this.HealthBar = this.HealthBar - damage;
    }

    private void OnHit() {
        if (hitEffect) {
            PoolManager.Pools["Particles"].Spawn(hitEffect, this.transform.position, hitEffect.transform.rotation);
        }
    }


    #region CREATING_DAMAGE

    // called by animation
    public void CreateDamage() {
        // Strikes only the first entry of enemyesInRange, turning on the horizontal plane by
        // keeping this unit's own height.
        if (this.enemyesInRange.Count > 0) {
            this.transform.LookAt(new Vector3(this.enemyesInRange[0].transform.position.x, this.transform.position.y, this.enemyesInRange[0].transform.position.z));

            switch (this.enemyesInRange[0].gameObject.tag) {
                case "orcTower": {
                        Tower enemy = this.enemyesInRange[0].GetComponent<Tower>();

                        if (enemy != null) {
                            // The Tower takes the full 135, and this unit takes damage / 2 in
                            // integer division, so 67 per strike.
                            enemy.Hit(this.damage);
                            // take 50% damage from towers
                            this.Hit(this.damage / 2);
                        }
                        break;
                    }
            }
        }
    }

    #endregion

    #region ATTACKING
    /// <summary>
    /// Stops the agent and starts an attack only when the enemy is new to the list; an enemy
    /// already listed just stops the unit.
    /// </summary>
    public void StartAttack(GameObject enemy) {
        if (this.navMesh.isActiveAndEnabled) {
            this.navMesh.Stop();
        }

        if (this.enemyesInRange.Count == 0 || !this.enemyesInRange.Contains(enemy)) {
            this.enemyesInRange.Add(enemy);
            this.AttackEnemy();
        }
    }
    #endregion

    /// <summary>
    /// Clearing isDestReacherActive ends any DoRepathOnMesh loop. A fresh attack clip is then
    /// loaded at random and played at 0.8 speed.
    /// </summary>
    private void AttackEnemy() {
        isDestReacherActive = false;
        if (this.navMesh.isActiveAndEnabled) {
            this.navMesh.Stop();
        }
        int rndAnimation = Random.Range(0, 3);
        switch (rndAnimation) {
            case 0: {
                    this.attackAnim = (AnimationClip)Resources.Load("Prefabs/Characters/HumanBossAnimacije/knight_specal_attack_A");
                    break;
                }
            case 1: {
                    this.attackAnim = (AnimationClip)Resources.Load("Prefabs/Characters/HumanBossAnimacije/knight_swing_mid_left");
                    break;
                }
            case 2: {
                    this.attackAnim = (AnimationClip)Resources.Load("Prefabs/Characters/HumanBossAnimacije/knight_swing_mid_right");
                    break;
                }
            default:
                break;
        }
        this.anim[this.attackAnim.name].speed = 0.8f;
        this.anim.Play(this.attackAnim.name);
    }

    /// <summary>
    /// Handler for death and for the manager's onGameOver. The tag changes on every call so other
    /// units stop targeting this one, but the teardown runs only while the collider is still
    /// enabled.
    /// </summary>
    private void OnDeath() {
        this.gameObject.tag = "Untagged";
        // only stop courutine if we are active and not dead already (the collider is off then)
        if (this.gameObject.activeSelf && this.collider.enabled) {

            // Disabling the collider is both the one-time guard and the end of trigger contact.
            this.collider.enabled = false;

            // clearing list of all enemy
            this.enemyesInRange.Clear();

            this.mydestination = null;

            if (this.navMesh.isActiveAndEnabled) {
                this.navMesh.Stop();
                this.navMesh.enabled = false;
            }

            // Stops the movement and entrance coroutines before RemoveCharacter starts, so none of
            // them can act on the dying unit.
            this.StopAllCoroutines();

            this.dfManager.OnCharDied(this.gameObject);

            // player win
            if (this.name == "Golem") {
                // Victory is flagged only for an object whose name is exactly "Golem".
                this.dfManager.Victory = true;
            }

            // remove
            this.StartCoroutine("RemoveCharacter");

            // kad ubijes covek broda zlato
            if (!DfManagerInGame.Human) {
                // Reward given only for the AI's knight, when DfManagerInGame.Human is not set.
                this.dfManager.Food += 25;
            }
        }
    }
    /// <summary>
    /// Despawns the unit and its health bar at once, with no death animation or counter changes.
    /// The bar is reparented to its pool so it no longer follows this object.
    /// </summary>
    public void DeActivated() {
        // stop navmesh
        if (this.navMesh != null && this.navMesh.isActiveAndEnabled) {
            this.navMesh.Stop();
        }

        // return to pool
        // despawn progress also

        // cliar enemy list
        this.enemyesInRange.Clear();
        // Unsubscribing here and in RemoveCharacter balances the subscriptions made in every
        // StartHuman.
        this.dfManager.onCharDied -= this.CheckIfMyTargetDead;
        this.dfManager.onGameOver -= this.OnDeath;



        // remove from scene
        PoolManager.Pools["Characters"].Despawn(this.gameObject);



        // remove progress

        if (this.progress != null && this.progress.transform.gameObject.activeSelf) {
            // The bar is only released while it is still active, and progress is nulled so it is
            // not released twice.
            PoolManager.Pools["ProgressBars"].Despawn(this.progress.transform.gameObject);
            dfFollowObject fObject = this.progress.transform.GetComponent<dfFollowObject>();
            if (fObject != null) {
                fObject.attach = null;
                fObject.transform.parent = PoolManager.Pools["ProgressBars"].transform;
            }
            this.progress = null;
        }

    }


    #region REMOVE_FROM_SCENE
    /// <summary>
    /// Plays the death animation and effect if health ran out, or the defense pose if death came
    /// from game over. It then releases the bar, unsubscribes, updates counters, and despawns the
    /// unit 10 s later.
    /// </summary>
    IEnumerator RemoveCharacter() {

        // clear enemy list
        this.enemyesInRange.Clear();

        // if deaded
        if (this.health <= 0) {
            // The wait matches the clip's length, so the bar stays until the animation ends.
            if (deathEffect) {
                PoolManager.Pools["Particles"].Spawn(deathEffect, this.transform.position, Quaternion.identity);
            }
            // play death animation
            if (this.dieAnim) {
                this.anim.Play(this.dieAnim.name);
                yield return new WaitForSeconds(this.dieAnim != null ? this.dieAnim.length : 1f);
            }
            // if not dead
        }
        else {
            //play iddle animation
            if (this.defenseAnim) {
                this.transform.rotation = this.dfManager.orcHome.rotation;
                this.anim.Play(this.defenseAnim.name);
                yield return new WaitForSeconds(this.defenseAnim != null ? this.defenseAnim.length : 1f);
            }
        }

        // removing my progress
        PoolManager.Pools["ProgressBars"].Despawn(this.progress.transform.gameObject);
        // The bar returns under the pool's transform so it no longer follows this pooled unit.
        dfFollowObject fObject = this.progress.transform.GetComponent<dfFollowObject>();
        if (fObject != null) {
            fObject.attach = null;
            fObject.transform.parent = PoolManager.Pools["ProgressBars"].transform;
        }
        this.progress = null;

        // decrement character amount
        // unregistrate event because of effect optimization

        this.dfManager.onCharDied -= this.CheckIfMyTargetDead;
        this.dfManager.onGameOver -= this.OnDeath;

        // With Human set, a non-generated unit lowers the soldier counter chosen by propertis.id
        // (1, 2 or 3); any other id changes nothing.
        if (DfManagerInGame.Human && this.dfManager) {
            switch (this.propertis.id) {
                case 1: {
                        if (!this.isGenerate) {
                            this.dfManager.Soldier1--;
                        }
                        break;
                    }
                case 2: {
                        if (!this.isGenerate) {
                            this.dfManager.Soldier2--;
                        }
                        break;
                    }
                case 3: {
                        if (!this.isGenerate) {
                            this.dfManager.Soldier3--;
                        }
                        break;
                    }
            }
        }
        else {

            // logged in
            if (this.dfManager.LoggedIn) {
                // Killed only increases while logged in, but EnemyWasKilled and the AI's
                // live-soldier count change on every such death.
                this.dfManager.Killed++;
            }
            this.dfManager.EnemyWasKilled++;

            // ovaj deo samo za ai
            this.dfManager.ai.liveSoldiers--;
        }

        // The body stays in the scene for 10 s after the animation before it is despawned.
        yield return new WaitForSeconds(10.0f);



        PoolManager.Pools["Characters"].Despawn(this.gameObject);

    }
    #endregion

    #region GET_TOWER
    // get Transform from closers collider
    public Transform GetMeTargetTower() {
        // it is for human

        Transform target = null;

        //ako nameravate da funkcija vraca neki objekat onda morate proveriti da je stvarno postoji a ne da je onda jednaka nuli
        if (this.dfManager.allAliveTowers.Count > 0) {
            // Starts from the first tower's distance with a strict comparison, so ties keep the
            // earlier tower. With distances 5, 3 and 7, the first tower is taken while target is
            // null, the second replaces it, and the third is skipped, so the second is returned.
            float distance = Vector3.Distance(this.gameObject.transform.position, this.dfManager.allAliveTowers[0].transform.position);
            foreach (Tower item in this.dfManager.allAliveTowers) {
                float distanceNew = Vector3.Distance(this.gameObject.transform.position, item.transform.position);
                if (distanceNew < distance) {
                    distance = distanceNew;
                    target =  item.transform;
                }
                else if (target == null) {
                    target =  item.transform;
                }
            }
            return target;
        }
        else {
            // With no towers left the unit targets itself and stops, which StartControl treats as
            // holding position.
            target = this.transform;
            this.navMesh.Stop();
        }
        return target;

    }

    /// <summary>
    /// Finds the nearest tower in the AI's tower list, using the same tie and fallback rules as
    /// GetMeTargetTower.
    /// </summary>
    public Transform GetMeTargetTowerAI() {
        // it is for human

        //ako nameravate da funkcija vraca neki objekat onda morate proveriti da je stvarno postoji a ne da je onda jednaka nuli
        Transform target = null;
        if (this.dfManager.ai.listTower.Count > 0) {
            float distance = Vector3.Distance(this.gameObject.transform.position, this.dfManager.ai.listTower[0].transform.position);
            foreach (Tower item in this.dfManager.ai.listTower) {
                float distanceNew = Vector3.Distance(this.gameObject.transform.position, item.transform.position);
                if (distanceNew < distance) {
                    distance = distanceNew;
                    target =  item.transform;
                }
                else if (target == null) {
                    target =  item.transform;
                }
                // Every tower in the AI list is added once to enemyesInRange, and each is added at
                // the end.
                if (!this.enemyesInRange.Contains(item.gameObject)) {
                    this.enemyesInRange.Add(item.gameObject);
                }
            }
            return target;
        }
        else {
            // An empty AI list makes the unit target its own transform and stop moving.
            target = this.transform;
            this.navMesh.Stop();
        }
        return target;

    }
    #endregion
}
