/*
 * Drives one pooled melee unit that marches toward a tower, fights whatever enters its trigger
 * range and shows its health on a pooled progress bar. StartOrc or StartSoldier must run after
 * each spawn: they find the scene's DfManagerInGame, subscribe to its events, pick animation
 * clips, attach a bar and make the first movement decision. enemyesInRange is a priority queue
 * whose element 0 is always the current target; trigger callbacks, death notifications and
 * DestinationReached reorder it, and DirectMe re-plans from its front. Health changes go through
 * HealthBar, which updates the bar and starts the death path (OnDeath, then RemoveCharacter) that
 * unsubscribes and returns the object to the pool.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// class for orcs control, progress bar control
/// </summary>
public class GolemCharacter : MonoBehaviour {
	
	/// <summary>
	/// Set true by AttackEnemy and cleared only when the front target is reported dead; while true,
	/// newly arriving units are queued instead of taking over as the target.
	/// </summary>
	private bool inFight;

    /// <summary>
    /// Found once per spawn in StartOrc or StartSoldier; every other method assumes it is already
    /// set.
    /// </summary>
    private DfManagerInGame dfManager;

    /// <summary>
    /// Current hit points; propertis.health is the maximum that the progress bar scales against.
    /// </summary>
    public float health = 3000f;

    public CharacterPropertis propertis;

    /// <summary>
    /// Object being chased by DestinationReached; setting it to null ends that coroutine's loop.
    /// </summary>
    public GameObject mydestination;
    //for finding enemy in radius
    public List<GameObject> enemyesInRange = new List<GameObject>();

    //NavMeshAgent class to move
    private NavMeshAgent navMesh;

    /// <summary>
    /// When true, the attack clip comes from the human clip set and RemoveCharacter does not
    /// decrement the per-type soldier counters.
    /// </summary>
    public bool isGenerate = false;

    public Animation anim;
    
    public AnimationClip  walkAnim;
    public AnimationClip dieAnim;
    public AnimationClip defenseAnim;
    public AnimationClip attackAnim;

    public GameObject deathEffect;
    public GameObject hitEffect;
	#region AnimationClips

    /// <summary>
    /// Each clip setter also registers the clip with the Animation component under its own name, so
    /// anim.Play(clip.name) works right after assignment.
    /// </summary>
    public AnimationClip AttackAnim
    {
        get
        {
            return attackAnim;
        }
        set
        {
            attackAnim = value;
            anim.AddClip(attackAnim, attackAnim.name);
        }
    }

    public AnimationClip WalkAnim
    {
        get
        {
            return walkAnim;
        }
        set
        {
            walkAnim = value;
            anim.AddClip(walkAnim, walkAnim.name);
            // Walk playback rate follows the unit's movement speed, so propertis must be assigned
            // before WalkAnim.
            anim[walkAnim.name].speed = this.propertis.speed;
        }
    }

    public AnimationClip DieAnim
    {
        get
        {
            return dieAnim;
        }
        set
        {
            dieAnim = value;
            anim.AddClip(dieAnim, dieAnim.name);
        }
    }
    public AnimationClip DefenseAnim
    {
        get
        {
            return defenseAnim;
        }
        set
        {
            defenseAnim = value;
            anim.AddClip(defenseAnim, defenseAnim.name);
        }
    }
    #endregion AnimationClips

    public float HealthBar {
        get
        {
            return health;
        }
        set
        {
            // Every damage path writes through this setter, so the bar and the death check stay in
            // step with health.
            health = value;
            if (progress != null) {
                // Bar shows a percentage of maximum: with propertis.health 3000 and a value of
                // 1500, the bar gets 100 * 1500 / 3000 = 50.
                progress.Value = (value != 0 ? (100 * value) / propertis.health : 0);
            }
            // OnDeath guards itself with the collider flag, so further writes at or below zero do
            // nothing more.
            if (health <= 0)
                OnDeath();
        }
    }

    public CharacterPropertis CharacterProper {
        get { return this.propertis; }
        set { this.propertis = value; }
    }
    public NavMeshAgent NavMesh {
        get { return navMesh; }
        set { navMesh = value; }
    }
	
	
	/// <summary>
	/// function that is calling tank when is day or night
	/// </summary>
	/// <param name="day"></param>
	public void DayNightControl(bool day)
    {
    }	
	
	#region ProgressBar
    /// <summary>
    /// function to initialize progress bar
    /// </summary>
    public void SetProgressBar()
    {
        // Bar comes from the "ProgressBars" pool and is reparented under the manager's GUI, so it
        // must later be despawned to that pool (DeActivated, RemoveCharacter).
        GameObject spawnedBar = PoolManager.Pools["ProgressBars"].Spawn(dfManager.progressBars[0], new Vector3(0, 0, 0), Quaternion.identity);
        dfFollowObject f = spawnedBar.GetComponent<dfFollowObject>();
        if (f != null)
        {
            f.attach = this.transform.gameObject;
            f.transform.parent = dfManager.GUI.transform;
            progress = spawnedBar.GetComponent<dfProgressBar>();
            progress.ProgressColor = Color.red;
            f.enabled = true;
        }
        // Resets health to the maximum, which also fills the new bar to 100.
        HealthBar = propertis.health;
    }
	#endregion


    #region EnemyControl
    /// <summary>
    /// function that intialize parameters for this enemy when it is created in pool manager
    /// </summary>
    public void StartOrc()
    {
        // Tag matters to other units, whose trigger switches decide by tag whether this object is
        // a target.
        this.gameObject.tag = "orc";
        dfManager = GameObject.FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
        // These subscriptions are removed in DeActivated and RemoveCharacter; a pooled object that
        // is respawned subscribes again here.
        dfManager.onDayNight += DayNightControl; 
        dfManager.onCharDied += CheckIfMyTargetDead;
        dfManager.onTimeOrAstral += TimeAstralEvents;
        enemyesInRange.Clear();
        navMesh =this.GetComponent<NavMeshAgent>();
        navMesh.enabled = true;
        collider.enabled =true;
        navMesh.speed =propertis.speed;
        dfManager.onGameOver += this.GameOverVictory;    
        
		// Integer Random.Range excludes its upper bound, so defense uses orcClip 3 or 4, die uses
		// 0 to 2, attack 5 to 7 and walk 8 to 10.
		DefenseAnim = dfManager.orcClip[UnityEngine.Random.Range(3, 5)];
		DieAnim = dfManager.orcClip[UnityEngine.Random.Range(0, 3)];
		if (!isGenerate)
			AttackAnim = dfManager.orcClip[UnityEngine.Random.Range(5, 8)];
		else
			AttackAnim = dfManager.humanClip[UnityEngine.Random.Range(5, 8)];
		WalkAnim = dfManager.orcClip[UnityEngine.Random.Range(8, 11)];

        // Registers all attack and walk variants (indices 5 to 10) so any of them can be played by
        // name later.
        for (int i = 5; i < 11; i++)
        {
            anim.AddClip(dfManager.orcClip[i], dfManager.orcClip[i].name);
        }
	
	
		// Bar and health are set up before DirectMe, which may start attacking or walking at once.
		anim.Play (defenseAnim.name);
        SetProgressBar();
        DirectMe();
    }

    /// <summary>
    /// Handler for the manager's death notification, raised for every character that dies, not only
    /// this unit's targets.
    /// </summary>
    private void CheckIfMyTargetDead(GameObject deadEnemy)
    {

        if (enemyesInRange.Contains(deadEnemy))
        {
            
           // Only the loss of the front target ends the fight; a queued enemy dying leaves inFight
           // as it was.
           if (enemyesInRange[0] == deadEnemy)
               inFight = false;

            mydestination = null;
            if (navMesh.isActiveAndEnabled)
            {
                navMesh.Stop();
                
                StopCoroutine("DestinationReached");
                // Removal happens only while the agent is active, so with a disabled agent the
                // dead object stays queued until DirectMe drops it as inactive.
                enemyesInRange.Remove(deadEnemy);
               
            }
        }
        else if (mydestination == deadEnemy)
        {
            mydestination = null;
            if (navMesh.isActiveAndEnabled)
            {
                navMesh.Stop();
                
                StopCoroutine("DestinationReached");
            }
        }

        // Whatever was removed, an active agent is stopped and the unit re-plans from the updated
        // queue.
        if (navMesh.isActiveAndEnabled)
        {
            navMesh.Stop();
            DirectMe();
        }
    }


    /// <summary>
    /// Chooses the next action: attack the front enemy if touching it, chase it if not, or fall
    /// back to marching on the home tower of the current side.
    /// </summary>
    private  void DirectMe()
    {
        // Only the first entry is checked; a dead object further back stays until it reaches the
        // front.
        if (this.enemyesInRange.Count > 0 && enemyesInRange[0].activeSelf==false)
        {
            this.enemyesInRange.RemoveAt(0);
            
        }
        if (this.enemyesInRange.Count > 0)
        {
            // Faces the agent's previous destination, since no new destination has been set yet at
            // this point.
            this.transform.LookAt(this.navMesh.destination);
            if (this.collider.bounds.Intersects(this.enemyesInRange[0].collider.bounds))
            {
                AttackEnemy();
            }
            else
            {   
                // Random start offset (integer 0 to 16) keeps several walking units from moving in
                // step.
                anim[walkAnim.name].time = UnityEngine.Random.Range(0, 17);
				anim.Play(walkAnim.name);
                
              
                // Null entries are skipped when choosing whom to chase; the first non-null entry
                // becomes the chase target.
                GameObject pera = this.enemyesInRange.Where(g => g != null).FirstOrDefault();

                if (pera != null)
                {
                    mydestination = pera;
                    StartCoroutine("DestinationReached");
                }
                else
                {			
                    // DfManagerInGame.Human picks which home transform is the march goal for both
                    // the empty-queue and all-null cases.
                    if (DfManagerInGame.Human)
                    {
                        this.StartControl(this.dfManager.humanHome);
                        
                        
                    }
                    else
                    {
                        this.StartControl(this.dfManager.orcHome);
                        
                    }
                }
            }
        }
        else
        {
            if (DfManagerInGame.Human)
            {
                this.StartControl(this.dfManager.humanHome);
               
            }
            else
            {
                this.StartControl(this.dfManager.orcHome);
                
            }
        }
    }
	

    /// <summary>
    /// function that intialize parameters for this enemy when it is created in pool manager
    /// </summary>
    public void StartSoldier()
    {      
		// Same setup as StartOrc except that clips are not chosen here, so the inspector-assigned
		// clips are used, and the bar is attached with a fixed offset.
		this.gameObject.tag = "orc";
        dfManager = GameObject.FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
        dfManager.onDayNight += DayNightControl;
        dfManager.onCharDied += CheckIfMyTargetDead;
        dfManager.onTimeOrAstral += TimeAstralEvents;
        collider.enabled =true;
        enemyesInRange.Clear();
        navMesh =this.GetComponent<NavMeshAgent>();
        navMesh.enabled = true;
        collider.enabled =true;
        navMesh.speed =propertis.speed;
        dfManager.onGameOver += this.GameOverVictory;
        anim.Play(defenseAnim.name);
        // Inline version of SetProgressBar that also sets the follow offset before enabling the
        // follower.
        GameObject spawnedBar = PoolManager.Pools["ProgressBars"].Spawn(dfManager.progressBars[0], new Vector3(0, 0, 0), Quaternion.identity);
        dfFollowObject f = spawnedBar.GetComponent<dfFollowObject>();
        if (f != null)
        {
            f.attach = this.transform.gameObject;
            f.transform.parent = dfManager.GUI.transform;
            f.offset = new Vector3(0.5f, 2.7f, 0f);
            progress = spawnedBar.GetComponent<dfProgressBar>();
            progress.ProgressColor = Color.red;
            f.enabled = true;
        }
      
        HealthBar = propertis.health;
    }
    
    /// <summary>
    /// function for checking if orc should stop or go
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        // Dead units ignore all triggers, so a dying body is never given new targets.
        if (HealthBar > 0)
        {
            switch (other.transform.tag)
            {			
			
                // Units outrank towers: a human arriving while a humanTower is the front target
                // takes over at once.
                case "human":			
			  		if (enemyesInRange.Count > 0)
                		{
								
							if (enemyesInRange[0].tag == "humanTower")
               			 	{
				   				FightAfterCollision(other.gameObject);
			    			}
			  				else if (inFight == false)
                			{
                    		FightAfterCollision(other.gameObject);                    
                			}
                			else if (!enemyesInRange.Contains(other.gameObject))
                			{
								enemyesInRange.Add(other.gameObject);
                			}
                		}
             		 	else
                		{
							FightAfterCollision(other.gameObject);                    
                		}  
			  	break;
			
                case "humanTower":
				  // A tower is engaged only when nothing else is queued, so it never displaces a
				  // unit fight.
				  if (enemyesInRange.Count == 0)
                	{
                    	FightAfterCollision(other.gameObject); 
                	}  
				 break;		
			
			case "orc":
				
                		// Orc arrivals follow the same priority over orcTower, but when in a fight
                		// they are not queued.
                		if (enemyesInRange.Count > 0 && enemyesInRange[0].tag == "orcTower")
               			 {
				   			FightAfterCollision(other.gameObject);
			    		}
			  			else if (inFight == false)
                		{
                    		FightAfterCollision(other.gameObject);                    
                		}
					break;
			
			// An orcTower entering range always becomes the front target.
			case "orcTower":
				FightAfterCollision(other.gameObject);        
				break;
			
            }        
        }
    }

    /// <summary>
    /// function for removing soldier from limited range
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerExit(Collider other)
    {
        // Towers are removed silently; units leaving range trigger a re-plan.
        switch (other.transform.tag)
        {
            case "humanTower":
                if (enemyesInRange.Contains(other.gameObject))
                {
                    enemyesInRange.Remove(other.gameObject);
                }
                break;
            case "human":
                enemyesInRange.Remove(other.gameObject);
                // DirectMe runs 0.02 s later through Invoke rather than directly inside the
                // physics callback.
                Invoke("DirectMe",0.02f);
                break;
			
			case "orcTower":
                if (enemyesInRange.Contains(other.gameObject))
                {
                    enemyesInRange.Remove(other.gameObject);
                }
                break;
			
			
			case "orc":
                enemyesInRange.Remove(other.gameObject);
                Invoke("DirectMe",0.02f);
                break;
        }
    }

    /// <summary>
    /// Moves the given enemy to the front of the queue (index 0), stops the agent, points it at the
    /// enemy and starts the attack animation.
    /// </summary>
    private void FightAfterCollision(GameObject enemy)
    {
        transform.LookAt(enemy.transform);
        // Contains check keeps the enemy from being listed twice; an existing entry is moved
        // rather than duplicated.
        if (!enemyesInRange.Contains(enemy))
        {
            enemyesInRange.Insert(0, enemy);
        }
        else
        {
            enemyesInRange.RemoveAt(enemyesInRange.IndexOf(enemy));
            enemyesInRange.Insert(0, enemy);
        }

        if (navMesh.isActiveAndEnabled)
        {
            navMesh.Stop();
 
        }
        navMesh.destination=new Vector3(enemy.transform.position.x,enemy.transform.position.y,enemy.transform.position.z);
        transform.LookAt(enemy.transform);
        AttackEnemy();
    }
	
	/// <summary>
	/// function for starting control over Orc
	/// </summary>
	/// <param name="transf"></param>
	public void StartControl(Transform transf)
	{
        if (this.gameObject.activeSelf)
        {
            if (this.collider.bounds.Intersects(transf.collider.bounds))
            {
                if (transf.tag == "orcTower")
                {
                    // A fresh random defense clip (orcClip 3 or 4) is chosen each time the unit
                    // settles at its tower.
                    DefenseAnim = dfManager.orcClip[UnityEngine.Random.Range(3, 5)];
                    anim.Play(defenseAnim.name);
                }
                else
                    FightAfterCollision(transf.gameObject);
            }

            else
            {
                {           
                    anim[walkAnim.name].time = UnityEngine.Random.Range(0, 17);
                    anim.Play(walkAnim.name);
                }
            
                // If setting the destination throws, the handler fetches the agent again and
                // retries once, without the walk-facing step.
                try
                {
                
                    if (navMesh != null)
                    {
                        // Clearing mydestination stops any running DestinationReached loop from
                        // steering the agent back to an enemy.
                        mydestination = null;
                        navMesh.Stop();
                        // For a transform tagged as neither tower, the agent is stopped and keeps
                        // its old destination.
                        if (transf.tag == "orcTower")
                            navMesh.destination = Helpers.PointOnCircleOrc(Constants.POINT_ON_CIRCLE, transf.position);
                        else if (transf.tag == "humanTower")
                            navMesh.destination = Helpers.PointOnCircleHuman(Constants.POINT_ON_CIRCLE, transf.position);

                        transform.LookAt(navMesh.destination);
                    
                    }                
                }
                catch
                {
                    if (this.gameObject.activeSelf)
                    {
                        navMesh =this.GetComponent<NavMeshAgent>();
                        mydestination = null;
                        NavMesh.Stop();

                        if (transf.tag == "orcTower")                    
                            navMesh.destination = Helpers.PointOnCircleOrc(Constants.POINT_ON_CIRCLE, transf.position);
                        else if (transf.tag == "humanTower")
                            navMesh.destination = Helpers.PointOnCircleHuman(Constants.POINT_ON_CIRCLE, transf.position);
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// funtion for starting control over asking golem
	/// </summary>
	/// <param name="transf"></param>
	public void StartControlPosition(Transform transf)
	{
        if (this.gameObject.activeSelf)
        {
            if (this.collider.bounds.Intersects(transf.collider.bounds))
            {
                if (transf.tag == "humanTower" || transf.tag == "human")
                    FightAfterCollision(transf.gameObject);
            }

            else
            {
            
                anim[walkAnim.name].time = UnityEngine.Random.Range(0, 17);
				anim.Play(walkAnim.name);
            
                try
                {
                
                    if (navMesh != null)
                    {
                        // Steers to the transform's exact position, unlike StartControl, which
                        // targets a point on a circle.
                        navMesh.destination = transf.position;
                        transform.LookAt(navMesh.destination);
                    
                    }                
                }
                catch
                {
                    if (this.gameObject.activeSelf)
                    {
                        navMesh =this.GetComponent<NavMeshAgent>();
                        navMesh.destination = transf.position;
                    }
                }

                // Either way the transform ends up at index 0 and becomes the chase target for
                // DestinationReached.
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
				
				
                anim[walkAnim.name].time = UnityEngine.Random.Range(0, 17);
                anim.Play(walkAnim.name);
            }
        }
    }

    /// <summary>
    /// function for destination controll
    /// </summary>
    /// <returns></returns>
    IEnumerator DestinationReached()
    {
        while (mydestination != null && mydestination.activeSelf)
        {
            // Overlapping colliders, not agent arrival, define reaching the target.
            if (!collider.bounds.Intersects(mydestination.collider.bounds))
            {
                if (navMesh != null)
                {
                    navMesh.SetDestination(mydestination.transform.position);
                    transform.LookAt(navMesh.destination);
                }
                else
                {
                    mydestination = null;
                    Debug.Log("DestinationReached jos se krece");
                }
            }
            else
            {
                // Humans and humanTowers are attacked on contact; any other target makes the unit
                // stand and defend instead.
                if (mydestination.tag == "humanTower" || mydestination.tag == "human")
                {
                    AttackEnemy();
                }
                else
                {
                    StartDefend();
                    
                }
                // Clearing the target ends the loop after this tick, so contact is handled once.
                mydestination = null;

            }           
            yield return new WaitForSeconds(0.1f);
        }
    }
	#endregion


    #region HealthBarControl
    /// <summary>
    /// Method that before hit look at hit orc and play "hurt" mechanimation for that orc
    /// </summary>
    /// <param name="damage"></param>
    public void Hit(float damage)
    {
		if (HealthBar <= 0 || (dieAnim && anim.IsPlaying(dieAnim.name))) {
			return;
		}
		
		if (health > 0) OnHit();
        
        // Subtracting through HealthBar updates the bar and calls OnDeath when health reaches zero
        // or below.
        HealthBar -= damage;
		
    }
	
	void OnHit()
    {
       if (hitEffect)
        {
            PoolManager.Pools["Particles"].Spawn(hitEffect, transform.position, hitEffect.transform.rotation);
        }
    }	
	
    /// <summary>
    /// Method that cause damage to enemy in fight "animation"
    /// </summary>
    public void CreateDamage()
    {
		if (enemyesInRange.Count > 0)
        {
            // Keeps this unit's own height so turning to the enemy does not tilt it.
            this.transform.LookAt(new Vector3(enemyesInRange[0].transform.position.x, this.transform.position.y, enemyesInRange[0].transform.position.z));
            switch (enemyesInRange[0].gameObject.tag)
            {
                case "human":
                    // Damage is rolled between damage - 1 and damage, for example between 9 and 10
                    // when damage is 10.
                    enemyesInRange[0].GetComponent<HumanCharacter>().Hit(UnityEngine.Random.Range(CharacterProper.damage - 1, CharacterProper.damage));
					break;
				case "humanTower":
                    Tower humanTower = enemyesInRange[0].GetComponent<Tower>();
                    // Towers are hit only when they carry a Tower component; units are assumed to
                    // carry theirs.
                    if (humanTower != null)
                        humanTower.Hit(UnityEngine.Random.Range(CharacterProper.damage - 1, CharacterProper.damage));
                    break;
				case "orc":
					 	enemyesInRange[0].GetComponent<OrcCharacter>().Hit(UnityEngine.Random.Range(CharacterProper.damage - 1, CharacterProper.damage));
					break;
				case "orcTower":
                    Tower orcTower = enemyesInRange[0].GetComponent<Tower>();
                    if (orcTower != null)
                        orcTower.Hit(UnityEngine.Random.Range(CharacterProper.damage - 1, CharacterProper.damage));
                    break;
            }
        }
		
    }
	#endregion


    /// <summary>
    /// Method that check If orc should attack some enemy or defend  enemy and follow Defense path
    /// </summary>
    /// <param name="enemy"></param>
    public void StartAttack(GameObject enemy)
	{		
		if (navMesh.isActiveAndEnabled)
        {
            navMesh.Stop();           
            
        }
		
		if (enemyesInRange.Count == 0 || !enemyesInRange.Contains(enemy))
        {
            enemyesInRange.Add(enemy);
		
			AttackEnemy();
        }
		
	}
	
	/// <summary>
	/// function for attack
	/// </summary>
	void AttackEnemy()
    {
        // Stops movement, marks the unit as fighting and plays the attack clip; the actual damage
        // comes from CreateDamage.
        if (navMesh.isActiveAndEnabled)
        {
            navMesh.Stop();  
        }
        inFight = true;
		
		anim.Play(attackAnim.name);
    }
	
	
	
	#region DefendControll
    /// <summary>
    /// Function for defend against enemy soldiers
    /// </summary>
    public void StartDefend()
    {
        if (this.gameObject.activeSelf && navMesh != null)
        {
            
            enemyesInRange.Clear();
            if (navMesh.isActiveAndEnabled)
            {
                navMesh.Stop();   
            }
            transform.rotation = this.dfManager.orcHome.rotation;
            anim.Play(DefenseAnim.name);
        }
    }
	#endregion
    
    /// <summary>
    /// Lowers agent speed to propertis.speed * slowFactor unless a stronger slow is already in
    /// effect.
    /// </summary>
    public void Slow(float slowTime,float slowFactor)
    {
        if (health <= 0 || !this.gameObject.activeSelf || (dieAnim && anim.IsPlaying(dieAnim.name))) {
			return;
		}
		
		float mojTrenutni=this.propertis.speed;
        // With speed 4 and factor 0.5 the new speed is 2; if the agent already runs at 1.5, then
        // 1.5 >= 2 is false and the weaker slow is ignored.
        if (navMesh.speed >= mojTrenutni * slowFactor)
        {
            
            this.navMesh.speed = mojTrenutni * slowFactor;
            StopCoroutine("Slow");
            StartCoroutine("Slow",slowTime);
        }
    }

    /// <summary>
    /// function for damage over time (poison for example)
    /// </summary>
    /// <param name="vars"></param>
    /// <returns></returns>
    public IEnumerator DamageOverTime(float[] vars)
    {
        // Tick count minus one gives the number of gaps between ticks, with 1 as the floor so the
        // division below never divides by zero.
        float del = vars[2] - 1 > 0 ? vars[2] - 1 : 1;

        // Tick count floored at 1: for vars {30, 4, 3}, gaps = 2 and ticks = 3, so each tick deals
        // 10 and ticks come 2 s apart, 30 damage over 4 s.
        float dtdmg = vars[2] > 0 ? vars[2] : 1;
        float delay = vars[1] / del;
        float dotDmg = vars[0] / dtdmg;
        this.Hit(dotDmg);
        // With a tick count of 0 or 1 the loop never runs and the single first hit deals the full
        // damage.
        for (int i = 0; i < vars[2]-1; i++)
        {
            yield return new WaitForSeconds(delay);
            this.Hit(dotDmg);
        } 
    }

    /// <summary>
    /// progress bar of this character
    /// </summary>
    public dfProgressBar progress;

    #region Events
    /// <summary>
    /// Runs once per life: disabling the collider is the guard, and the "Untagged" tag keeps
    /// GameOverVictory and other units' triggers from treating this object as alive.
    /// </summary>
    private void OnDeath()
    {
        this.gameObject.tag = "Untagged";
        if (this.collider.enabled)
        {
            this.collider.enabled = false;
            enemyesInRange.Clear();
            mydestination = null;
            if (this.navMesh.isActiveAndEnabled)
            {
                navMesh.Stop();
                this.navMesh.enabled = false;
            }
            // StopAllCoroutines comes before starting RemoveCharacter so chase, slow or
            // damage-over-time coroutines cannot act on the corpse, and the removal is not
            // cancelled.
            StopAllCoroutines();
            // Notifies every subscriber, including other GolemCharacters, which drop this object
            // from their queues in CheckIfMyTargetDead.
            dfManager.OnCharDied(gameObject); // game manager removes me from list
            dfManager.Victory = true; // check game state
            StartCoroutine("RemoveCharacter");
            if (DfManagerInGame.Human)
            {

                // When DfManagerInGame.Human is set, each kill of this unit grants 10 food.
                dfManager.Food = dfManager.Food + 10;
            }
        }
    }
    #endregion

    #region GameOverEvents

    /// <summary>
    /// Method that call RemoveCharacter for orc
    /// </summary>
    private void GameOverVictory()
    {
        if (this.tag != "Untagged")
        {
            mydestination = null;
            if (this.navMesh.isActiveAndEnabled)
            {
                navMesh.Stop();
                this.navMesh.enabled = false;
            }

            StopAllCoroutines();

            StartCoroutine("RemoveCharacter");
        }
    }	
	#endregion

    /// <summary>
    /// De-activation for instantiated this soldier to be able to use pool manager
    /// </summary>
    public void DeActivated()
    {
        if (navMesh != null && navMesh.isActiveAndEnabled)
        {
            navMesh.Stop();
        }
        this.enemyesInRange.Clear();
        dfManager.onDayNight -= DayNightControl;
        dfManager.onCharDied -= CheckIfMyTargetDead;
        dfManager.onTimeOrAstral -= TimeAstralEvents;
        dfManager.onGameOver -= this.GameOverVictory;
        // Unit is despawned before its bar is returned, so the bar reference must stay valid after
        // despawn.
        PoolManager.Pools["Characters"].Despawn(this.gameObject);
        if (this.progress != null && progress.transform.gameObject.activeSelf)
        {
            PoolManager.Pools["ProgressBars"].Despawn(this.progress.transform.gameObject);
            dfFollowObject f = this.progress.transform.GetComponent<dfFollowObject>();
            if (f != null)
            {
                f.attach = null;
                f.transform.parent = PoolManager.Pools["ProgressBars"].transform;
            }
            this.progress = null;
        }
    }
	
    /// <summary>
    /// Removing orc from pool manager and bringing it back to live
    /// </summary>
    /// <returns></returns>
    IEnumerator RemoveCharacter() {
		
		enemyesInRange.Clear();

        // Only a real death spawns the death effect; a game-over removal plays the die clip
        // without it.
        if (health <= 0)
        {
            if (deathEffect)
            {
                PoolManager.Pools["Particles"].Spawn(deathEffect, transform.position, Quaternion.identity);
            }
			
			if (dieAnim) {
				anim.Play(dieAnim.name);
				// A missing die clip skips the animation and its wait entirely, so the bar is
				// returned at once.
				yield return new WaitForSeconds(dieAnim!=null ? dieAnim.length : 1);
			}
		}
		else
			
			if (dieAnim) {
				anim.Play(dieAnim.name);
				yield return new WaitForSeconds(dieAnim!=null ? dieAnim.length : 1);
			}

        PoolManager.Pools["ProgressBars"].Despawn(this.progress.transform.gameObject);
        dfFollowObject f = this.progress.transform.GetComponent<dfFollowObject>();
        if (f != null)
        {
            f.attach = null;
            f.transform.parent = PoolManager.Pools["ProgressBars"].transform;
        }
        this.progress = null;
        dfManager.onDayNight -= DayNightControl; 
        dfManager.onCharDied -= CheckIfMyTargetDead;
        dfManager.onTimeOrAstral -= TimeAstralEvents;
        dfManager.onGameOver -= this.GameOverVictory;
        // Counter update depends on side: outside Human mode the per-type count for propertis.id 1
        // to 3 is decremented (ids beyond 3 change nothing), otherwise the kill tally rises and
        // the AI's live count falls.
        if (!DfManagerInGame.Human && dfManager) {
            switch(propertis.id)
            {
                case 1:
                    if(!isGenerate)
                        dfManager.Soldier1--;
					break;
                case 2:
                    if (!isGenerate)
                        dfManager.Soldier2--;
					break;
                case 3:
                    if(!isGenerate)
                        dfManager.Soldier3--;
					break;
            }
        }
        else
        {
            dfManager.EnemyWasKilled++;
            dfManager.ai.liveSoldiers--;
        }
        // Body stays in the scene for 10 s after the bar is gone before the pool takes it back.
        yield return new WaitForSeconds(10);
        PoolManager.Pools["Characters"].Despawn(this.gameObject);
    }
	#region EventsTimeAndAstral

    /// <summary>
    /// Reacts to timed or astral events from the manager; only ids 1 and 2 have an effect, both
    /// changing walking speed.
    /// </summary>
    public void TimeAstralEvents(int idEvent, bool valueChange)
    {        
        switch (idEvent)
        {
            case 1:
                {
                    if (this.transform.gameObject.activeSelf)
                    {
                        if (valueChange)
                        {
                            // Integer Random.Range(70, 90) yields 70 to 89, so the speed becomes a
                            // fixed 0.70 to 0.89, independent of propertis.speed.
                            navMesh.speed = UnityEngine.Random.Range(70, 90) / 100f;
                        }
                        else
                        {
                            // Ending the event restores the normal speed, which also replaces any
                            // slow applied in the meantime.
                            navMesh.speed = this.propertis.speed;
                        }
                    }
                    break;
                }
            case 2:
                {
                    if (this.transform.gameObject.activeSelf)
                    {
                        if (valueChange)
                        {
                            navMesh.speed = UnityEngine.Random.Range(70, 90) / 100f;
                        }
                        else
                        {
                            navMesh.speed = this.propertis.speed;
                        }
                    }
                    break;
                }
            case 3:
                {
                    break;
                }
            case 4:
                {                   
                    break;
                }
            case 5:
                {                    
                    break;
                }
            case 6:
                {
                    break;
                }
            case 7:
                {                    
                    break;
                }
            case 8:
                {                    
                    break;
                }
        }
    }
	
	/// <summary>
	/// coroutine for earthquake
	/// </summary>
	/// <param name="valueEvent"></param>
	/// <returns></returns>
	IEnumerator StartZemljotres(bool valueEvent)
	{
		if (navMesh.isActiveAndEnabled)
        {
            navMesh.Stop();                 
        }
		anim.Play(dieAnim.name);
		yield return new WaitForSeconds(6);
        DirectMe();
	}

    #endregion    
}
