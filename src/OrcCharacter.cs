/*
 * Runs one pooled orc unit from spawn to despawn. StartOrc or StartSoldier hook it to
 * DfManagerInGame events, pick random clips, spawn a health bar and, unless isGenerate is set,
 * choose a first target through DirectMe. enemyesInRange is the target list, with index 0 as the
 * current target; triggers, death broadcasts and manager commands reorder it, and the unit then
 * attacks, walks by NavMeshAgent under the DestinationReached and DoRepathOnMesh coroutines, or
 * defends. Damage lowers HealthBar, whose setter calls OnDeath at zero; RemoveCharacter then
 * unsubscribes, updates counters and despawns the unit later, while DeActivated despawns it at
 * once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class OrcCharacter : MonoBehaviour {
	private DfManagerInGame dfManager;
	public CharacterPropertis propertis;
	public GameObject mydestination;
	private NavMeshAgent navMesh;
	/// <summary>
	/// isDestReacherActive keeps the DoRepathOnMesh loop alive; isDestReacherActiveSliding records
	/// that the loop was on when StartZemljotres halted the unit, so it can be restarted
	/// afterwards.
	/// </summary>
	public bool isDestReacherActive, isDestReacherActiveSliding;
	/// <summary>
	/// Destination that DoRepathOnMesh sends again when the unit has not moved.
	/// </summary>
	private Vector3 posTargeta = Vector3.zero;
	private Vector3 lastPos = Vector3.zero;
	/// <summary>
	/// When true the unit does not pick a target at start, uses human attack clips, heads to
	/// humanHome when idle, ignores StartControlPosition and is left out of the soldier counters.
	/// </summary>
	public bool isGenerate;
	public Animation anim;
	public AnimationClip walkAnim;
	public AnimationClip dieAnim;
	public AnimationClip defenseAnim;
	public AnimationClip attackAnim ;
	/// <summary>
	/// Each clip setter also registers the clip with anim under its own name, so that anim[name]
	/// and Play work later; anim must be assigned before any setter runs.
	/// </summary>
	public AnimationClip AttackAnim {
		get {
			return attackAnim;
		}
		set {
			attackAnim = value;			
			anim.AddClip(attackAnim, attackAnim.name);
		}
	}
	public AnimationClip WalkAnim {
		get {
			return walkAnim;
		}
		set {
			walkAnim = value;
			anim.AddClip(walkAnim, walkAnim.name);
			// Walk playback speed follows unit speed: a speed of 1.5 plays the walk clip at 1.5
			// times normal rate.
			anim[walkAnim.name].speed = propertis.speed;	
		}
	}
	public AnimationClip DieAnim {
		get {
			return dieAnim;
		}
		set {
			dieAnim = value;
			anim.AddClip(dieAnim, dieAnim.name);
		}
	}
	public AnimationClip DefenseAnim {
		get {
			return defenseAnim;
		}
		set {
			defenseAnim = value;
			anim.AddClip(defenseAnim, defenseAnim.name);
		}
	}
	public GameObject deathEffect;
	public GameObject hitEffect;
	public dfProgressBar progress;
	/// <summary>
	/// Grows by 0.1 on each DoRepathOnMesh check where the unit moved 0.5 or less, and goes back to
	/// 1.2 otherwise.
	/// </summary>
	float repathTime = 1.2f;
	public float health=100;
	public  float HealthBar {
		get {
			return health;
		}
		set {
			health =value;
			if(progress != null){
				// Bar shows a percentage of full health: 50 of 200 gives 25.
				progress.Value = value != 0 ? (100f * value / propertis.health) : 0f;
			}
			// Any value at or below zero calls OnDeath again; OnDeath only acts while the collider
			// is still enabled.
			if(health <=0f){
				OnDeath();
			}
		}
	}
	public CharacterPropertis CharacterProper{
		get{
			return propertis;
		}
		set{
			propertis=value;
		}
	}
	public NavMeshAgent NavMesh{
		get{return navMesh;}
		set{navMesh=value;}
	}
	/// <summary>
	/// Only entry 0 is attacked by CreateDamage; a target is promoted by removing it and inserting
	/// it at 0, so it is never listed twice.
	/// </summary>
	public List<GameObject> enemyesInRange=new List<GameObject>();
	public void DayNightControl(bool day){
	}
	/// <summary>
	/// The bar is spawned from the ProgressBars pool and set to follow this unit under the GUI;
	/// progress is only assigned when the spawned object has a dfFollowObject.
	/// </summary>
	public void SetProgressBar(){

		var progress_go = PoolManager.Pools["ProgressBars"].Spawn(dfManager.progressBars[0],new 						Vector3 (0, 0, 0), 						
		                                       Quaternion.identity);
		var follow = progress_go.GetComponent<dfFollowObject>();
		if (follow != null)
		{
			follow.attach = transform.gameObject;
			follow.transform.parent =dfManager.GUI.transform;
			progress = progress_go.GetComponent<dfProgressBar>();
			progress.ProgressColor =Color.red;
			follow.enabled = true;
		}
		// Refills health, which also sets the bar to 100.
		HealthBar=propertis.health;
	}
	public void StartOrc(){

		gameObject.tag = "orc";
		
		dfManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
		// Commands come from the manager itself when the player side is not human, and from its ai
		// object otherwise; DeActivated and RemoveCharacter remove them by the same rule.
		if(!DfManagerInGame.Human){
			dfManager.onDefenceAttackChanged+=StartControl;
			dfManager.onAttackObject+=StartControlPosition;
		}else{
			dfManager.ai.onDefenceAttackChanged+=StartControl;
			dfManager.ai.onAttackObject+=StartControlPosition;
		}
		dfManager.onDayNight+=DayNightControl;
		dfManager.onCharDied+=CheckIfMyTargetDead;
		dfManager.onTimeOrAstral+=TimeAstralEvents;
		
		enemyesInRange.Clear();
		mydestination=null;
		navMesh= GetComponent<NavMeshAgent>();
		// The agent must be enabled before isActiveAndEnabled can pass; setting the destination to
		// the current position keeps the unit in place.
		navMesh.enabled=true;
		if(navMesh.isActiveAndEnabled){
			navMesh.destination=transform.position;
			posTargeta=transform.position;
			isDestReacherActive=false;
			navMesh.Stop();
		}
		// OnDeath turns the collider off and relies on it as its guard, so a reused unit needs it
		// on again.
		gameObject.collider.enabled=true;
		navMesh.speed=propertis.speed;
		dfManager.onGameOver+=OnDeath;
		
		// Random.Range with ints excludes the upper bound: defense clips 3–4, death 0–2, attack
		// 5–7, walk 8–10, so orcClip needs at least 11 entries.
		DefenseAnim=dfManager.orcClip[Random.Range (3, 5)];
		DieAnim=dfManager.orcClip[Random.Range (0, 3)];
		if(!isGenerate){
			AttackAnim=dfManager.orcClip[Random.Range(5, 8)];
		}else{
			AttackAnim=dfManager.humanClip[Random.Range(5, 8)];
		}
		WalkAnim=dfManager.orcClip[Random.Range (8, 11)];
		// Clips 5 to 10 are all registered so any attack or walk clip picked later can be played
		// by name.
		for (int i= 5; i<11;i++){
			
			anim.AddClip(dfManager.orcClip[i], dfManager.orcClip[i].name);
		}
		anim.Play(defenseAnim.name);
		SetProgressBar();
		if(!isGenerate){
			DirectMe();
		}
	}
	/// <summary>
	/// Handles every death the manager broadcasts: if the dead unit was listed or chased, the chase
	/// stops and the unit picks again.
	/// </summary>
	private void CheckIfMyTargetDead(GameObject deadEnemy){
		if(enemyesInRange.Contains(deadEnemy)){
			mydestination=null;
			if(navMesh.isActiveAndEnabled){
				StopCoroutine("DestinationReached");
				// Removal only happens while the agent is active; DirectMe separately drops a
				// leading entry tagged Untagged, the tag OnDeath gives dead units.
				enemyesInRange.Remove(deadEnemy);
			}
		}else if(mydestination==deadEnemy){
			mydestination=null;
			if(navMesh.isActiveAndEnabled){
				StopCoroutine("DestinationReached");
			}
		}
		if(navMesh.isActiveAndEnabled){
			DirectMe();
		}
	}
	/// <summary>
	/// Drops at most one dead head entry, then attacks the head if its collider already overlaps,
	/// otherwise walks toward it; with an empty list it asks for a new destination.
	/// </summary>
	private void DirectMe(){
		if(enemyesInRange.Count>0){
			if(enemyesInRange[0].tag=="Untagged"){
				enemyesInRange.RemoveAt(0);
			}
		}
		if(enemyesInRange.Count>0){
				transform.LookAt(navMesh.destination);
			if(transform.collider.bounds.Intersects(enemyesInRange[0].collider.bounds)){
						AttackEnemy();
				}else{
					// Starts the walk clip at a random whole second from 0 to 16, so units started
					// together do not move in step.
					anim[walkAnim.name].time=Random.Range(0, 17);
					anim.Play(walkAnim.name);
						if(enemyesInRange.Count>0){
							mydestination=enemyesInRange[0];
							StartCoroutine("DestinationReached");
						}else{
							if(!isGenerate){
								NobodyInRange();
							}else{
								NobodyInRangeReinforsment();
							}
						}
					
				}
		}else{
			if(!isGenerate){
				NobodyInRange();
			}else{
				NobodyInRangeReinforsment();
			}
		}
	}
	private void NobodyInRangeReinforsment(){
		StartControl(dfManager.humanHome);
	}
	/// <summary>
	/// The manager fills first through the ref argument. When first is true the place becomes the
	/// head target and is attacked or chased; when false a tower is approached or defended and any
	/// other place is fought on contact.
	/// </summary>
	private void NobodyInRange(){
		bool first=false;
		Transform destinationPlace;
		
		if(!DfManagerInGame.Human){
			destinationPlace=dfManager.TellMeWhereToGo(ref first);
		}else{
			destinationPlace=dfManager.ai.TellMeWhereToGo (ref first);
		}	
		
		if(destinationPlace!=null){
			if(first){
				if(!enemyesInRange.Contains(destinationPlace.gameObject)){
					
					enemyesInRange.Insert(0, destinationPlace.gameObject);
				}else{

					// Moves an existing entry to the front instead of adding a duplicate.
					enemyesInRange.RemoveAt(enemyesInRange.IndexOf(destinationPlace.gameObject));
					enemyesInRange.Insert(0, destinationPlace.gameObject);
				}
			}
			
			try{
				if(navMesh!=null){
					if (!first) {
						transform.LookAt(navMesh.destination);
						// Touching an own tower only leads to defending when it is the townhall;
						// touching another orc tower does nothing here.
						if (destinationPlace.tag == "orcTower") {
							if (!DfManagerInGame.Human) {
								if (transform.collider.bounds.Intersects(destinationPlace.collider.bounds)) {
									Tower hometh = destinationPlace.GetComponent("Tower") as Tower;
									if (hometh != null) {
										if (hometh.townhall) {
											StartDefend();
										}
									}
								} else {
									StartControl (destinationPlace);
								}
							} else {
								if (transform.collider.bounds.Intersects(destinationPlace.collider.bounds)) {
									Tower hometh = destinationPlace.GetComponent("Tower") as Tower;
									if (hometh != null) {
										if (hometh.townhall) {
											StartDefend();
										}
									}
								}else {
									StartControl (destinationPlace);
								}
							}
						} else {
							if (!DfManagerInGame.Human) {
								if (transform.collider.bounds.Intersects(destinationPlace.collider.bounds)) {
									FightAfterCollision (destinationPlace.gameObject);
								} else {
									StartControl (destinationPlace);
								}
							} else {
								if (transform.collider.bounds.Intersects(destinationPlace.collider.bounds)) {
									FightAfterCollision(destinationPlace.gameObject);
								}
								else {
									StartControl (destinationPlace);
								}
							}
						}
					} else {
						transform.LookAt(navMesh.destination);
						if (transform.collider.bounds.Intersects (destinationPlace.collider.bounds)) {
							StartAttack (destinationPlace.gameObject);
						} else {
							anim [walkAnim.name].time = Random.Range (0, 17);
							anim.Play (walkAnim.name);
							mydestination = destinationPlace.gameObject;
							StartCoroutine ("DestinationReached");
						}
					}
				}
			}catch{
				// Any exception above lands here: the unit forgets its targets and heads for
				// humanHome when its side is attacking, or orcHome when not, defending in place if
				// that transform is missing.
				NavMesh.Stop();
				enemyesInRange.Clear();
				Debug.Log ("Orc navMesh Error ");
				
				if(!DfManagerInGame.Human){
					if(dfManager.Home.Attack){
						if(dfManager.humanHome){
							StartControl (dfManager.humanHome);
						}else{
							StartDefend();
						}
					}else{
						if(dfManager.orcHome){
							StartControl (dfManager.orcHome);
						}else{
							StartDefend();
						}
					}
				}else{
					if(dfManager.ai.myHome.Attack){
						if(dfManager.humanHome){
							StartControl (dfManager.humanHome);
						}else{
							StartDefend();
						}
					}else{
						if(dfManager.orcHome){
							StartControl (dfManager.orcHome);
						}else{
							StartDefend();
						}
					}
				}
			}
			
		}else{
			// With no place given the unit returns to orcHome.
			StartControl (dfManager.orcHome);
		}

	}	
	/// <summary>
	/// Sets up a unit like StartOrc but without listening to defence or attack commands, so it
	/// reacts only to triggers, deaths, day/night and time events, and it always uses orc attack
	/// clips.
	/// </summary>
	public void StartSoldier(){
		gameObject.tag = "orc";
		dfManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;

		dfManager.onDayNight+=DayNightControl;
		dfManager.onCharDied+=CheckIfMyTargetDead;
		dfManager.onTimeOrAstral+=TimeAstralEvents;
		
		enemyesInRange.Clear();
		mydestination=null;
		navMesh= GetComponent<NavMeshAgent>();
		navMesh.enabled=true;
		navMesh.Stop();
		gameObject.collider.enabled=true;
		navMesh.speed=propertis.speed;
		dfManager.onGameOver+=OnDeath;
		DefenseAnim=dfManager.orcClip[Random.Range (3, 5)];
		DieAnim=dfManager.orcClip[Random.Range (0, 3)];
		AttackAnim=dfManager.orcClip[Random.Range(5, 8)];
		WalkAnim=dfManager.orcClip[Random.Range (8, 11)];
		for (int i= 5; i<11;i++){
			
			anim.AddClip(dfManager.orcClip[i], dfManager.orcClip[i].name);
		}
		anim.Play(defenseAnim.name);
		SetProgressBar();
		if(!isGenerate){
			DirectMe();
		}
		
	}
	/// <summary>
	/// Dead units ignore triggers. Human towers are engaged only while the home side is attacking,
	/// humans always, and an own townhall makes a self-directed unit defend when the tower has no
	/// enemies, or pick again when it has some.
	/// </summary>
	private void OnTriggerEnter(Collider other){
		if(!(HealthBar <=0)){
			switch(other.transform.tag){
			case "humanTower":
				if ((!DfManagerInGame.Human && dfManager.Home.Attack) || (DfManagerInGame.Human && dfManager.ai.myHome.Attack)) {
					FightAfterCollision(other.gameObject);
				}
				break;
			case "human":
				FightAfterCollision(other.gameObject);
				break;
			case "orcTower":
				if(!isGenerate){
					if ((DfManagerInGame.Human && !dfManager.ai.Attack) || (!DfManagerInGame.Human && !dfManager.Attack)){
						Tower comp=other.transform.GetComponent("Tower") as Tower;
						if(comp!=null){
							if(comp.townhall){
								enemyesInRange.Clear();
								if(comp.enemyesInRange.Count==0){
									StartDefend ();
								}else{
									DirectMe ();
								}
							}
						}
					}
				}
				break;
			}
		}
	}
	private void OnTriggerExit(Collider other){
		// Leaving targets are removed only on difficulty 1; on 2 and 3 they stay listed after
		// leaving the trigger.
		switch (dfManager.Difficulty){
		case 1:		
			switch( other.transform.tag){
			case "humanTower":
				if(enemyesInRange.Contains(other.gameObject)){
					enemyesInRange.Remove(other.gameObject);
				}
				break;
			case "human":
				enemyesInRange.Remove(other.gameObject);
				// Re-chooses a target 0.02 seconds later by method name.
				Invoke ("DirectMe", 0.04f/2);
				break;
			}
			break;
		case 2:
			
			break;
		case 3:
			break;
		}
	}	
	/// <summary>
	/// Makes the enemy the head target, halts the agent, faces the enemy and starts the attack
	/// clip; no chase coroutine is started.
	/// </summary>
	private void FightAfterCollision(GameObject enemy){
		if(!enemyesInRange.Contains(enemy)){
			
			enemyesInRange.Insert(0, enemy);
		}else{
			
			enemyesInRange.RemoveAt(enemyesInRange.IndexOf(enemy));
			enemyesInRange.Insert(0, enemy);
		}
		
		mydestination=enemy;
		if (navMesh.isActiveAndEnabled){
			navMesh.Stop();
		}
		transform.LookAt(enemy.transform);
		AttackEnemy();
	}
	/// <summary>
	/// Every 1.2 seconds, if the unit moved 0.5 or less since the previous check, the stored target
	/// is sent to the agent again. The loop ends once AttackEnemy, StartDefend or StartZemljotres
	/// clear isDestReacherActive.
	/// </summary>
	IEnumerator DoRepathOnMesh () {
		while (isDestReacherActive) {
			if (Vector3.Distance(lastPos, transform.position) <= 0.5f) {
				navMesh.destination = posTargeta;
				repathTime = repathTime + 0.1f;
			} else {
				repathTime = 1.2f;
			}		
			lastPos= transform.position;
			yield return new WaitForSeconds(1.2f);
		}
	}
	/// <summary>
	/// Sends the unit to a tower or target after clearing its target list and stopping both chase
	/// coroutines. Already overlapping means stopping and defending at an own tower, or fighting
	/// anything else. Otherwise towers get a point around them, with Constants.POINT_ON_CIRCLE for
	/// one named MainTower and 0.5 for the rest.
	/// </summary>
	public void StartControl(Transform transf){

		if(transform.gameObject.activeSelf){
			enemyesInRange.Clear();
			StopCoroutine("DestinationReached");
			StopCoroutine("DoRepathOnMesh");
			if(transform.collider.bounds.Intersects(transf.collider.bounds)){
				if(navMesh.isActiveAndEnabled){
					navMesh.destination=transform.position;
					posTargeta=transform.position;
					isDestReacherActive=false;
					navMesh.Stop();
				}
				if(transf.tag=="orcTower"){
					DefenseAnim=dfManager.orcClip[UnityEngine.Random.Range (3, 5)];
					// Defending units all face the same way as orcHome.
					transform.rotation=dfManager.orcHome.rotation;
					anim.Play(defenseAnim.name);
				}else{
					FightAfterCollision(transf.gameObject);

				}
			}else{
				anim[walkAnim.name].time=Random.Range(0, 17);
				anim.Play(walkAnim.name);
				try{
				if (navMesh.isActiveAndEnabled){
					mydestination=null;
					if(transf.tag=="orcTower"){
						if(transf.name=="MainTower"){
								navMesh.destination=	Helpers.PointOnCircleOrc(Constants.POINT_ON_CIRCLE, transf.position);
						}else{
								navMesh.destination=	Helpers.PointOnCircleOrc(0.5f, transf.position);
						}

							posTargeta=navMesh.destination;
							isDestReacherActive=true;
							// DoRepathOnMesh resends posTargeta if the unit stalls on the way to
							// the tower.
							StartCoroutine("DoRepathOnMesh");
					}else if(transf.tag=="humanTower"){
						if(transf.name=="MainTower"){
							navMesh.destination=Helpers.PointOnCircleHuman(Constants.POINT_ON_CIRCLE, transf.position);
						}else{
							navMesh.destination=Helpers.PointOnCircleHuman(0.5f, transf.position);
						}

							posTargeta=navMesh.destination;
							isDestReacherActive=true;
							StartCoroutine("DoRepathOnMesh");
				}
					transform.LookAt(navMesh.destination);
				}
				}catch{
					// Fallback fetches the agent again and uses Constants.POINT_ON_CIRCLE for
					// either kind of tower.
					if(transform.gameObject.activeSelf){
						navMesh= GetComponent<NavMeshAgent>();
						mydestination=null;
						if(transf.tag=="orcTower"){
							navMesh.destination=	Helpers.PointOnCircleOrc(Constants.POINT_ON_CIRCLE, transf.position);
						}else if(transf.tag=="humanTower"){
							navMesh.destination=Helpers.PointOnCircleHuman(Constants.POINT_ON_CIRCLE, transf.position);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Unlike StartControl, keeps the target list and puts the commanded object at its head, then
	/// chases it; on contact only humans and human towers are fought.
	/// </summary>
	public void StartControlPosition(Transform transf){		
		if(transform.gameObject.activeSelf && !isGenerate){

			StopCoroutine("DoRepathOnMesh");
			StopCoroutine("DestinationReached");
				
			if(transform.collider.bounds.Intersects(transf.collider.bounds)){
					
					if(transf.tag=="humanTower"||transf.tag=="human"){
						FightAfterCollision(transf.gameObject);
					}
				}else{
					
					anim[walkAnim.name].time=Random.Range(0, 17);
					anim.Play(walkAnim.name);
					try{
						if (navMesh.isActiveAndEnabled){
							navMesh.destination=transf.position;
							transform.LookAt(navMesh.destination);
						}
					}catch{
						if(transform.gameObject.activeSelf){
							navMesh= GetComponent<NavMeshAgent>();
							navMesh.destination=transf.position;
						}
					}
					if(!enemyesInRange.Contains(transf.gameObject)){
						
						enemyesInRange.Insert(0, transf.gameObject);
						mydestination=transf.gameObject;
						StartCoroutine("DestinationReached");
					}else{
						
						enemyesInRange.RemoveAt(enemyesInRange.IndexOf(transf.gameObject));
						enemyesInRange.Insert(0, transf.gameObject);
						mydestination=transf.gameObject;
						StartCoroutine("DestinationReached");
					}
					anim[walkAnim.name].time=Random.Range(0, 17);
					anim.Play(walkAnim.name);
				}
		}
	}
	
	/// <summary>
	/// Every 0.1 seconds, while the target exists and is active, the agent is pointed at the
	/// target's current position, so moving targets are followed. On contact it attacks humans and
	/// human towers, defends against anything else, and clears mydestination, which ends the loop.
	/// </summary>
	IEnumerator DestinationReached(){
		while(!(mydestination==null) && mydestination.activeSelf){
			if(!transform.collider.bounds.Intersects(mydestination.collider.bounds)){
				try{
					if (navMesh.isActiveAndEnabled){
						
						navMesh.SetDestination(mydestination.transform.position);
						transform.LookAt(navMesh.destination);
						
					}else{
						// A disabled agent ends the chase.
						mydestination=null;
					}
				}catch{
					Debug.Log("ovde puca");
				}
			}else{
				if(mydestination.tag=="human" || mydestination.tag=="humanTower"   ){
					AttackEnemy();
				}else{
					StartDefend();
				}
				mydestination=null;
			}
			yield return new WaitForSeconds(0.1f);
		}

	}
	/// <summary>
	/// Hits are ignored once health is at or below zero. Health 10 and damage 12 give -2, and the
	/// HealthBar setter then calls OnDeath.
	/// </summary>
	public void Hit (float damage)
	{		
		if (HealthBar <= 0f)
			return;
		if(health>0){
			OnHit();
		}
		HealthBar -=damage;
		
	}
	private void OnHit(){
		
		if (hitEffect) {
			PoolManager.Pools["Particles"].Spawn(hitEffect, transform.position, hitEffect.transform.rotation);
		}
	}
	
	/// <summary>
	/// Damages only the head target, turning to it around the vertical axis by keeping its own
	/// height. Random.Range with floats includes both bounds, so damage 10 deals 9 to 10, rolled
	/// once for each human component found.
	/// </summary>
	public void CreateDamage(){
		if(enemyesInRange.Count>0){
			transform.LookAt(new Vector3(enemyesInRange[0].transform.position.x, transform.position.y, enemyesInRange[0].transform.position.z));
			switch(enemyesInRange[0].gameObject.tag){
				case "human":
				HumanCharacter character=null;
					HumanBossCharacter humanBoss=null;
					if (enemyesInRange[0].GetComponent("HumanCharacter") != null) {
						character = enemyesInRange[0].GetComponent("HumanCharacter") as HumanCharacter;
					}
					if (enemyesInRange[0].GetComponent("HumanBossCharacter") != null) {
						humanBoss = enemyesInRange[0].GetComponent("HumanBossCharacter") as HumanBossCharacter;
					}
				if(character!=null){
					character.Hit(Random.Range(CharacterProper.damage-1,CharacterProper.damage));
				}
					if(humanBoss!=null){
						humanBoss.Hit(Random.Range(CharacterProper.damage-1,CharacterProper.damage));
					}
				break;
				case "humanTower":
					Tower comp=enemyesInRange[0].GetComponent("Tower") as Tower;
					if(comp!=null){
						comp.Hit(Random.Range(CharacterProper.damage-1,CharacterProper.damage));
					}
					break;
			}
		}
	}	
	/// <summary>
	/// Adds the enemy at the end of the list and attacks only when it is not listed yet; the agent
	/// is stopped either way.
	/// </summary>
	public void StartAttack(GameObject enemy){
		if(navMesh.isActiveAndEnabled){
			navMesh.Stop();
		}
		if(enemyesInRange.Count==0 || !enemyesInRange.Contains (enemy)){
			enemyesInRange.Add(enemy);
			AttackEnemy();
		}
	}
	
	/// <summary>
	/// Ends the repath loop and halts the agent, then picks a fresh random attack clip started 0 to
	/// 15 seconds in.
	/// </summary>
	private void AttackEnemy(){

		isDestReacherActive=false;
		if (navMesh.isActiveAndEnabled){
			navMesh.Stop();
		}
			if(!isGenerate){
				AttackAnim=dfManager.orcClip[Random.Range(5, 8)];
			}else{
				AttackAnim=dfManager.humanClip[Random.Range(5, 8)];
			}
		anim[attackAnim.name].time=Random.Range(0, 16);
		anim.Play(attackAnim.name);
	}
	
	public void StartDefend(){
		// Cleared even when the unit is inactive, so a pending repath loop always ends.
		isDestReacherActive=false;

		if(transform.gameObject.activeSelf && navMesh!=null){
			enemyesInRange.Clear();
			if (navMesh.isActiveAndEnabled){
				navMesh.Stop();
			}

				transform.rotation=dfManager.orcHome.rotation;			
				anim.Play(DefenseAnim.name);
			
		}
		
	}
	/// <summary>
	/// Tag and collider change first so other units stop targeting this one before OnCharDied tells
	/// them it died; a unit already dead (its collider off) is not taken through its death again.
	/// </summary>
	private void OnDeath(){
		
		gameObject.tag="Untagged";
		if(transform.gameObject.activeSelf && gameObject.collider.enabled){
			gameObject.collider.enabled=false;
		enemyesInRange.Clear();
		mydestination=null;
			if (navMesh.isActiveAndEnabled){
				navMesh.Stop();
                navMesh.enabled = false;
			}
		StopAllCoroutines();

		// The tag and collider have already changed before other units hear of this death.
		dfManager.OnCharDied(gameObject);
			
		// Death of a unit named Golem sets Victory.
		if(name=="Golem"){
			dfManager.Victory=true;
		}
		// Started after StopAllCoroutines so the removal sequence is not stopped with the rest.
		StartCoroutine("RemoveCharacter");
				// With a human player each orc death adds 25 Food.
				if(DfManagerInGame.Human){
					dfManager.Food+=25;
				}
		}
	}
	/// <summary>
	/// Sends the unit and its health bar straight back to their pools without the death clip or
	/// counter updates; every event is unsubscribed, as StartOrc and StartSoldier subscribe again.
	/// </summary>
	public void DeActivated(){

		if(navMesh!=null){
		if (navMesh.isActiveAndEnabled){
			navMesh.Stop();
		}
		}
		if(DfManagerInGame.Human){
			dfManager.ai.onDefenceAttackChanged-=StartControl;
			dfManager.ai.onAttackObject-=StartControlPosition;
		}else{
			dfManager.onDefenceAttackChanged-=StartControl;
			dfManager.onAttackObject-=StartControlPosition;
		}
		dfManager.onDayNight-=DayNightControl;
		dfManager.onCharDied-=CheckIfMyTargetDead;
		dfManager.onTimeOrAstral-=TimeAstralEvents;
		dfManager.onGameOver-=OnDeath;
		
		
		enemyesInRange.Clear();
		PoolManager.Pools["Characters"].Despawn(gameObject);
		if(progress != null && progress.transform.gameObject.activeSelf){
			PoolManager.Pools["ProgressBars"].Despawn (progress.transform.gameObject);
			var follow = progress.transform.GetComponent<dfFollowObject>();
			if(follow != null){
				follow.attach = null;
				
				// The bar goes back under its pool instead of staying under the GUI.
				follow.transform.parent =PoolManager.Pools["ProgressBars"].transform;
			}
			progress = null;
		}
	}
	/// <summary>
	/// Command events are dropped at once; the other events, the bar and the counters are handled
	/// after the clip, and the unit is despawned 10 seconds later.
	/// </summary>
	IEnumerator RemoveCharacter(){
		enemyesInRange.Clear();
		if(DfManagerInGame.Human){
			dfManager.ai.onDefenceAttackChanged-=StartControl;
			dfManager.ai.onAttackObject-=StartControlPosition;
		}else{
			dfManager.onDefenceAttackChanged-=StartControl;
			dfManager.onAttackObject-=StartControlPosition;
		}

		if(health<=0){
			if (deathEffect) {
				PoolManager.Pools["Particles"].Spawn(deathEffect, transform.position, Quaternion.identity);
			}
			if(dieAnim){
				anim.Play(dieAnim.name); 	
				yield return new WaitForSeconds(dieAnim != null ?  dieAnim.length : 1f);
		 }
		}else{
			// A unit removed with health left, as on game over, plays its defense clip facing the
			// way orcHome faces instead of dying.
			if(defenseAnim){
				transform.rotation=dfManager.orcHome.rotation;
				anim.Play(defenseAnim.name);
				yield return new WaitForSeconds(defenseAnim != null ?  defenseAnim.length : 1f);
			}
		}
		
		PoolManager.Pools["ProgressBars"].Despawn (progress.transform.gameObject);
		var fObject = progress.transform.GetComponent<dfFollowObject>();
		if(fObject != null){
			fObject.attach = null;
			fObject.transform.parent =PoolManager.Pools["ProgressBars"].transform;
		}
		progress = null;
		dfManager.onDayNight-=DayNightControl;
		dfManager.onCharDied-=CheckIfMyTargetDead;
		dfManager.onTimeOrAstral-=TimeAstralEvents;
		dfManager.onGameOver-=OnDeath;
		if(!DfManagerInGame.Human &&  dfManager){
			// Without a human player, a self-directed unit lowers the soldier counter that matches
			// propertis.id 1 to 3; other ids change nothing.
			switch(propertis.id){	
			case 1:
				if(!isGenerate){
					dfManager.Soldier1--;
				}
				break;
			case 2:
				if(!isGenerate){
					dfManager.Soldier2--;
				}
				break;
			case 3:
				if(!isGenerate){
					dfManager.Soldier3--;
				}
				break;
			}
		}else{
			// With a human player each death counts as a killed enemy, and the ai loses one live
			// soldier.
			if(dfManager.LoggedIn){
				dfManager.Killed++;
			}
			dfManager.EnemyWasKilled++;
			dfManager.ai.liveSoldiers--;
		}
		yield return new WaitForSeconds(10.0f);
		PoolManager.Pools["Characters"].Despawn(gameObject);
	}
	//event time/astral
	public void TimeAstralEvents(int idEvent, bool valueChange){
		switch(idEvent){
		case 1:
			if(transform.gameObject.activeSelf){
				if(valueChange){
					navMesh.speed=Random.Range(70, 90)/100f;
				}else{
					navMesh.speed=propertis.speed;
				}
			}
			break;
		case 2:
			if(transform.gameObject.activeSelf){
				if(valueChange){
					navMesh.speed=Random.Range(70, 90)/100f;
				}else{
					navMesh.speed=propertis.speed;
				}
			}
			break;
		case 3:
			{
				if(transform.gameObject.activeSelf){
					StartCoroutine(StartZemljotres(valueChange));
				}
			}
			break;
		default: 
			break;
		}
		
	}
	/// <summary>
	/// Halts the unit and plays the death clip for 7 seconds, remembering whether the repath loop
	/// was running; a unit still alive then walks again, resumes that loop and picks a target.
	/// </summary>
	IEnumerator StartZemljotres(bool valueEvent){
		if(navMesh.isActiveAndEnabled){
			navMesh.Stop();
			if(isDestReacherActive){
				isDestReacherActive=false;
				isDestReacherActiveSliding=true;
			}
			
		}
		anim.Play(dieAnim.name);
		yield return new WaitForSeconds(7f);
		if(health >0){
			anim[walkAnim.name].time=Random.Range(0, 17);
			anim.Play(walkAnim.name);
			if(isDestReacherActiveSliding){
				isDestReacherActiveSliding=false;
				isDestReacherActive=true;
				StartCoroutine("DoRepathOnMesh");
			}
			DirectMe ();
		}
	}

	
	public void Slow(float slowTime, float slowFactor){
		// Dead, inactive or dying units are not slowed.
		if(health<=0 || !transform.gameObject.activeSelf || dieAnim && anim.IsPlaying(dieAnim.name)){
			return;
		}
		// oldSpeed is the unit's own speed, so slows do not compound: two 0.5 calls leave half of
		// it, and a weaker slow does not undo a stronger one.
		float oldSpeed=propertis.speed;
		if(navMesh.speed>=oldSpeed*slowFactor){
			navMesh.speed= oldSpeed*slowFactor;
			StopCoroutine("Slow");
			StartCoroutine("Slow", slowTime);
		}
	}
	/// <summary>
	/// vars holds total damage, total duration and tick count. {30, 4, 5} deals 6 now and 6 after
	/// each 1 second wait, five hits in all; a tick count of 1 or less gives one hit.
	/// </summary>
	public IEnumerator DamageOverTime( float[] vars){
		float del=(vars[2]-1)>0?(vars[2]-1):1;
		float dtdmg=(vars[2])>0?(vars[2]):1;
		float delay=(vars[1])/del;
		float dotDmg=(vars[0])/dtdmg;
		Hit(dotDmg);		
		for(int i=0; i<vars[2]-1;i++){
			yield return new WaitForSeconds(delay);
			Hit(dotDmg);		
		}
	}
}
