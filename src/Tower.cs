/*
 * Runs a defensive tower. It registers with its side's manager: the local dfManager when
 * humanTower matches DfManagerInGame.Human, otherwise dfManager.ai. It keeps enemies reported by
 * EnemySpoted and EnemyEscaped in arrival order, and while any remain the AttackEnemy coroutine
 * fills a shoot bar every 0.1 s and then spawns pooled projectiles at the head of that list.
 * Health goes through the HealthBar property, whose setter updates the pooled progress bar and
 * calls OnDeath at zero. OnDeath either hands a capturable tower to the other side, or settles
 * townhall outcomes, unsubscribes events and sinks the tower before despawning it and reopening
 * its terrain slot. TowerStart must run before any attack, because it fetches the upgrade and
 * dfManager references that most methods read.
 */
using System.Collections;
using System.Collections.Generic; //za u orde collection
using UnityEngine;
using System.Linq;

public class Tower : MonoBehaviour 
{
	public Animation shootAnim;
	#region Important Variables

	public enum ShootOrder
	{
		FirstIn,
		LastIn,
		Strongest,
		Weakest
	}

	public enum EnemyType
	{
		Ground,
		Air,
		Both
	}
	public bool humanTower = true;
	public float damageMultiplier = 1;
	public bool winningTheTower = false;
	/// <summary>
	/// Distance between neighbouring projectiles in the fan that SelfAttack fires.
	/// </summary>
	public float projSpacing = 3;
	[HideInInspector]
	public Upgrade upgrade;
	[HideInInspector]
	public Transform currentTarget;
	/// <summary>
	/// Minimum horizontal angle in degrees, measured from shotPos.forward, that CheckShootAngle
	/// needs before an archer tower may fire.
	/// </summary>
	private float shotAngle=145f;
	public GameObject projectile;
	public GameObject rangeInd;
	public GameObject shotEffect;
	public GameObject deathEffect;
	public Transform shotPos;
	/// <summary>
	/// Order matters: index 0 is the earliest arrival still in range, and AutoAttack always aims at
	/// it.
	/// </summary>
	public List<GameObject> enemyesInRange;
	/// <summary>
	/// Filled only for capturable towers, and created in Start only in that case. OnDeath swaps it
	/// with enemyesInRange when the tower changes sides.
	/// </summary>
	public List<GameObject> friendsInRange;
	public ArcherRotation archerRotation;
	public bool built = false;
	/// <summary>
	/// Acts as a lock while a shoot bar is filling, so only one StartShootBar charge runs at a
	/// time. It is released either at the end of the charge or by ShowEffect.
	/// </summary>
	private bool startShoot;
	private DfManagerInGame dfManager;
	[HideInInspector]
	public GameObject positionObject;
	public EnemyType myTargets = EnemyType.Both;
	public bool townhall = false;
	public ShootOrder shootOrder = ShootOrder.FirstIn;
	#endregion
	
	#region Outside Variables

	public float health;
	public float maxHealth = 100;
	public dfProgressBar progress;
	public dfProgressBar shootbar;
	public int towerID; //polje sadrzi id tower koji se instancira
	#endregion
	#region Properties For Outside
	public float HealthBar
	{
		get {return health;}
		 // Setting health also refreshes the bar as a percentage and may kill the tower. For
		 // example, health 50 with maxHealth 200 shows 25.
		 set 
		{ 
			health = value;
			if(progress!=null)
			{
				progress.Value = maxHealth != 0 ? health/maxHealth*100 : 0;
			}
			if(health<=0)
			{
				
				// OnDeath runs before the food reward, and a capturable tower flips humanTower
				// inside OnDeath. The check below therefore reads the tower's new side.
				OnDeath();
				if(humanTower)
				{
					// Food is given only when the tower that fell belongs to the side the player
					// is not on: a human tower while the player is not human, or an orc tower
					// while the player is human.
					if(!DfManagerInGame.Human)
					{
						dfManager.Food = dfManager.Food + 500;
					}
				}
				else
				{
					if(DfManagerInGame.Human)
					{
						dfManager.Food = dfManager.Food+500;
					}
				}
			}
		}
	}
	public DfManagerInGame DfManager
	{
		get{return dfManager;}
		set{dfManager=value;}
	}
	#endregion
	#region Start
	void Start() {
		// Only capturable towers track friendly units, so friendsInRange exists only for them.
		if(winningTheTower)
		{
			friendsInRange = new List<GameObject>();
		}
	
		TowerStart();
	}
	public void TowerStart()
	{
		// The bar reference doubles as an "already started" flag. DeActivateProgresBar nulls it,
		// so a tower that is spawned again from the pool runs this setup again.
		if(progress==null)
		{
			upgrade = transform.GetComponent<Upgrade>();
			dfManager = FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
			// Towers with these IDs are turned to a fixed yaw, mirrored for the two sides.
			if(towerID == 2 || towerID == 5 || towerID == 8)
			{
				if(transform.tag == "humanTower")
					transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x,273,transform.localRotation.eulerAngles.z);
				else
					transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x,-273,transform.localRotation.eulerAngles.z);
			}
			dfManager.onCharDied+=CheckIfMyEnemyDead;
			// The tower joins the alive list of the manager that owns its side, either the local
			// one or the AI's.
			if(DfManagerInGame.Human == humanTower) dfManager.AddTowerToAlive(this);
			else dfManager.ai.AddTowerToAlive(this);
			if (dfManager != null)
			{
				SetProgressBar();
				startShoot=false;
				dfManager.onGameOver+=DeActivateProgresBar;
			}
			if(!townhall)
			{
				// Non-townhall towers take their maximum health from level 0 of their upgrade
				// options. Assigning HealthBar below then fills the bar to 100.
				maxHealth = upgrade.options[0].maxhealth;
			}
			HealthBar = maxHealth;
			dfManager.onDayNight+=DayNightControl;
			dfManager.onTimeOrAstral+=TimeAstralEvents;
			this.transform.collider.enabled = true;
		}
	}
	public void SetProgressBar()
	{
		
		// Takes a pooled bar, makes it follow this tower under the GUI root, and colours it by
		// side. The child named "Progress" becomes the shoot bar that StartShootBar fills.
		GameObject go=PoolManager.Pools["ProgressBars"].Spawn(dfManager.progressBars[1],new Vector3(0,0,0),Quaternion.identity);
		dfFollowObject follow = go.GetComponent<dfFollowObject>();
		if (follow != null)
		{
			follow.attach = transform.gameObject;
			follow.transform.parent = dfManager.GUI.transform;
			follow.enabled = true;
			progress = go.GetComponent<dfProgressBar>();
			if(humanTower)
				progress.ProgressColor = new Color32(0,255,255,255);
				
			else
				progress.ProgressColor = Color.red;
			progress.IsEnabled = true;
			progress.IsVisible = false;
			progress.IsVisible = true;
			shootbar = go.transform.FindChild("Progress").GetComponent<dfProgressBar>();
			shootbar.Value=0;
		}
	}
	#endregion
	#region All Collision Methods
	public void EnemySpoted(GameObject enemy)
	{
		// The first enemy to arrive in an empty list starts the AttackEnemy loop. Later arrivals
		// are only appended, with duplicates skipped, because the running loop picks them up. A
		// capturable tower also sends each new enemy to contest its position.
		if(enemyesInRange.Count==0)
		{
			enemyesInRange.Add(enemy);
			if(winningTheTower)
			{
				AttackTower(enemy);
			}
			AttackTarget(enemy.transform);
			StartCoroutine("AttackEnemy");
		}
		else 
		{
			if(!enemyesInRange.Contains(enemy))
			{
				enemyesInRange.Add(enemy);
				if(winningTheTower)
				{
					AttackTower(enemy);
				}
			}
		}
	}
	public void EnemyEscaped(GameObject enemy)
	{
		// The tower's side manager is told after every removal, whether or not the list is now
		// empty.
		enemyesInRange.Remove(enemy);
		if(DfManagerInGame.Human == humanTower)dfManager.AllEnemyEscaped();
		else dfManager.ai.AllEnemyEscaped();
	}
	public void FriendSpoted(GameObject friend)
	{
		if(winningTheTower)
		{
			// Duplicates are ignored. This runs only for capturable towers, whose list exists.
			if(!friendsInRange.Contains(friend))
			{
				friendsInRange.Add(friend);
			}
		}
	}
	public void CurikMajstore(GameObject mySoldier)
	{
		if(winningTheTower)
		{
			// Releases a friendly soldier from a capturable tower's list and lets the side's
			// manager decide whether to send it back.
			friendsInRange.Remove(mySoldier);
		}
		if(DfManagerInGame.Human == humanTower) dfManager.ReturnIfNeeded(mySoldier);
		else dfManager.ai.ReturnIfNeeded(mySoldier);
	}
	#endregion
	#region Attacking Methods
	void AttackTower(GameObject mojEnemy)
	{
		// A human tower sends orcs to contest its position, and an orc tower sends humans. An
		// enemy without the matching component is skipped.
		if(humanTower)
		{
			OrcCharacter enemy=mojEnemy.GetComponent<OrcCharacter>();
			if(enemy!=null)enemy.StartControlPosition(transform);
		}
		else
		{
			HumanCharacter enemy=mojEnemy.GetComponent<HumanCharacter>();
			if(enemy!=null)enemy.StartControlPosition(transform);
		}
	}
	/// <summary>
	/// Fires at a fixed point rather than following a unit. Damage is the current level's damage
	/// scaled by damageMultiplier, so for example 40 with a multiplier of 1.5 gives 60.
	/// </summary>
	void InstantiateProjectile(Vector3 targetPos)
	{
		GameObject newProjectile = PoolManager.Pools["Projectiles"].Spawn(
			this.projectile, shotPos.position, shotPos.rotation); //Prvo se instantiira projektil
		
		Projectile projComponent = newProjectile.GetComponent<Projectile>();
		projComponent.impactSound = dfManager.CameraAudio;
		projComponent.human = humanTower;
		projComponent.damage = upgrade.options[upgrade.curLvl].damage;
		projComponent.followEnemy = false;
		projComponent.endPos = targetPos;
		projComponent.damage *= damageMultiplier;
	}
	/// <summary>
	/// Aimed at a unit: the projectile gets the target Transform instead of an end point, and the
	/// current level's damage without damageMultiplier. A null target spawns nothing.
	/// </summary>
	void InstantiateProjectile(Transform target)
	{
		if(target!=null)
		{
			GameObject newProjectile = PoolManager.Pools["Projectiles"].Spawn(
			this.projectile, shotPos.position, shotPos.rotation); //Prvo se instantiira projektil
		
			Projectile projComponent = newProjectile.GetComponent<Projectile>();
			projComponent.impactSound = dfManager.CameraAudio;
			projComponent.human = humanTower;
			projComponent.damage = upgrade.options[upgrade.curLvl].damage;
			projComponent.target = target;
		}
	}
	void OnMouseEnter() {
		// Shows the range indicator only while the cursor is over the tower's collider.
		if (rangeInd != null)
		{
			rangeInd.renderer.enabled = true;
		}
	}
	
	void OnMouseExit() {
		if (rangeInd != null)
		{
			rangeInd.renderer.enabled = false;
		}
	}
	public void SellDialog()
	{
		// Selling is offered only for a built, non-capturable, non-townhall tower that belongs to
		// the local player's side. The refund depends on the current level's option id, and an id
		// outside 1–9 keeps whatever sellTowerFood already held.
		if(!townhall)
		{
			if((DfManagerInGame.Human && humanTower) || (!DfManagerInGame.Human && !humanTower))
			{
				if(!winningTheTower&&built)
				{
					switch(upgrade.options[upgrade.curLvl].id)
					{
						case 1:
						case 4:
						case 7:
							dfManager.sellTowerFood = 250;
							break;
						case 2:
						case 5:
						case 8:
							dfManager.sellTowerFood = 300;
							break;
						case 3:
						case 6:
						case 9:
							dfManager.sellTowerFood = 350;
							break;
					}
					dfManager.sellTower=gameObject;
					dfManager.SellFromUi();
				}
			}
		}
	}
	public void DayNightControl(bool day)
	{
	}
	#endregion
	void CheckIfMyEnemyDead(GameObject deadEnemy)
	{
		// Subscribed to onCharDied in TowerStart. It drops units that die elsewhere so that they
		// are never aimed at.
		if(enemyesInRange.Contains(deadEnemy))
		{
			enemyesInRange.Remove(deadEnemy);
		}
	}
	#region Automat for Attacks

	//Napad na prvog koji se pojavio u nizu koje kula ima u opsegu
	IEnumerator AttackEnemy()
	{
		// Archer towers first check the firing arc. Outside the arc they only turn the archer
		// toward the enemy at the head of the list and poll again. Every branch yields 0.1 s, so
		// the loop never spins within one frame.
		if(archerRotation!=null)
		{
			dfManager.CameraAudio.PlayBackgroundEffect("Borba");
			archerRotation.InFight=true;
			// The coroutine ends once the list is empty. The next EnemySpoted call into an empty
			// list starts a new one.
			while(enemyesInRange.Count>0)
			{
				if(built)
				{
					if(CheckShootAngle(enemyesInRange[0].transform))
					{
						//Moze da puca
						yield return new WaitForSeconds(.1f);
						// A shot is not started while another charge holds startShoot or after the
						// tower has died.
						if(health>0&&startShoot==false)
						{
							AutoAttack();
						}
					}
					else
					{
						archerRotation.Enemy=enemyesInRange[0].transform;
						yield return new WaitForSeconds(.1f);
					}
				}
				else
				{
					yield return new WaitForSeconds(.1f);
				}
			}
			archerRotation.InFight=false;
			dfManager.IsEmptyEnemyOfRange(humanTower);
		}
		else
		{
			dfManager.CameraAudio.PlayBackgroundEffect("Borba");
			
			while(enemyesInRange.Count>0)
			{
				if(built)
				{
					yield return new WaitForSeconds(.1f);
					if(health>0&&startShoot==false)
					{
						AutoAttack();
					}
				}
				else
				{
					yield return new WaitForSeconds(.1f);
				}
			}
			dfManager.IsEmptyEnemyOfRange(humanTower);
		}
	}
	void AutoAttack()
	{
		// The head of the list is the target. An untagged object is dropped without a shot, and
		// the next tick moves on to the new head.
		if(enemyesInRange.Count>0)
		{
			currentTarget=enemyesInRange[0].transform;			
			if(archerRotation!=null)
			{
				archerRotation.Enemy=currentTarget;
			}
			
			if(currentTarget.tag=="Untagged")
			{
				enemyesInRange.RemoveAt(0);
			}
			else
			{
				StartCoroutine(StartShootBar(currentTarget));
			}
		}
	}
	IEnumerator StartShootBar(Transform target)
	{
		// The range check uses the level-0 radius, whatever the current level is. A target outside
		// it starts nothing, and startShoot stays false.
		if(startShoot==false && Vector3.Distance(target.transform.position,transform.position)<upgrade.options[0].radius)
		{
			startShoot = true;
			float count=0;
			// The bar gains perSent every 0.1 s tick. With shootDelay 2, perSent is 5 and the loop
			// runs about 20 ticks, so the bar ends near 100. A delay of 0 gives one tick that adds
			// nothing.
			float perSent=upgrade.options[upgrade.curLvl].shootDelay!= 0 ? 10f/upgrade.options[upgrade.curLvl].shootDelay:0;
			while (count <= upgrade.options[upgrade.curLvl].shootDelay)
			{
				yield return new WaitForSeconds(0.1f);
				shootbar.Value += perSent;
				count += 0.1f;
			}

			// If the tower has a shoot animation, resetting the bar, firing and releasing
			// startShoot are left to HideEffect and ShowEffect. Without one, all of it happens
			// here.
			if (shootAnim != null)
			{
				shootAnim.Play("shoot");
			}
			else
			{
				shootbar.Value = 0;
				// The list is checked again because the enemy may have died or escaped while the
				// bar was filling.
				if (built && enemyesInRange.Count > 0)
				{
					InstantiateProjectile (target);
					ShotEffect (target.position);
				}
				startShoot = false;
			}
		}
	}
	bool CheckShootAngle(Transform enemy)
	{
		// Only the horizontal plane is compared. Vector2.Angle returns 0–180, so with shotAngle
		// 145 this accepts a 35-degree cone around the direction opposite shotPos.forward. An
		// enemy at 180° passes, and one at 90° does not.
		Vector2 enemyVec = new Vector2(enemy.position.x,enemy.position.z);
		Vector2 shotPosVec = new Vector2(shotPos.position.x,shotPos.position.z);
		Vector2 dir = enemyVec - shotPosVec;
		Vector2 forwardDir = new Vector2(shotPos.forward.x,shotPos.forward.z);
		float angle = Vector2.Angle(forwardDir, dir);
		if(angle>=shotAngle)
		{
			return true;
		}
		return false;
	}
	#endregion
	#region Order
	List<Transform> GetTargets()
	{
		// Builds up to targetCount targets following shootOrder, and also sets currentTarget to
		// the first choice.
		int targetCount = upgrade.options[upgrade.curLvl].targetCount;
		List<Transform> targetsNow = new List<Transform>();
		switch(shootOrder)
		{
			case ShootOrder.FirstIn:
				if(enemyesInRange.Count>0)
				{
					currentTarget=enemyesInRange[0].transform;
					for(int i=0;i< enemyesInRange.Count;i++)
					{
						if(targetsNow.Count==targetCount)
						{
							break;
						}
						targetsNow.Add(enemyesInRange[i].transform);
					}
				}
				break;
			case ShootOrder.LastIn:
				//prodji kroz niz od kraja i uzmi sve mete dok ne dodjes do targetCount
				currentTarget=enemyesInRange[enemyesInRange.Count-1].transform;
				// Walks the list backwards, so the newest arrivals come first.
				for(int i=0;i< enemyesInRange.Count;i++)
				{
					if(targetsNow.Count==targetCount)
					{
						break;
					}
					targetsNow.Add(enemyesInRange[enemyesInRange.Count-i-1].transform);
				}
				break;
			case ShootOrder.Strongest:
			case ShootOrder.Weakest:
				// Strongest and Weakest are handled only when the local player is human, with
				// targets read as OrcCharacter. Otherwise the returned list is empty.
				if(DfManagerInGame.Human)
				{
					List<OrcCharacter> mobList = new List<OrcCharacter>();
					for(int j=0;j<enemyesInRange.Count;j++)
					{
						mobList.Add(enemyesInRange[j].GetComponent<OrcCharacter>());
					}
					if(shootOrder == ShootOrder.Strongest)
					{
						// A selection sort by HealthBar: each pass takes the highest remaining
						// value and removes it from mobList. Because the comparison is strict, the
						// earlier entry wins a tie. For example, healths 30, 80, 50 with
						// targetCount 2 give 80, 50.
						for(int i=0;i<enemyesInRange.Count;i++)
						{
							float maximumHealth = 0;
							Transform newTarget=null;
							int idTemp=0;
							for(int j=0;j<mobList.Count;j++)
							{
								
								float healthTemp=mobList[j].HealthBar;
								if(healthTemp>maximumHealth)
								{
									newTarget=mobList[j].transform;
									maximumHealth = healthTemp;
									idTemp = j;
								}
							}
							targetsNow.Add(newTarget);
							mobList.RemoveAt(idTemp);
						}
					}	
				    else
					{
						for(int i=0;i<enemyesInRange.Count;i++)
						{
							float minimumHealth = 999999;
							
							Transform newTarget=null;
							int idTemp=0;
							for(int j=0;j<mobList.Count;j++)
							{
								
								float healthTemp=mobList[j].HealthBar;
								if(healthTemp<minimumHealth)
								{
									newTarget=mobList[j].transform;
									minimumHealth = healthTemp;
									idTemp = j;
								}
							}

							targetsNow.Add(newTarget);
							mobList.RemoveAt(idTemp);
						}
					}
					currentTarget = targetsNow[0].transform;
					//Da li niz targets now ima veci broj od targetCount ukoliko ima onda removeRange
					if(targetsNow.Count>targetCount)
					{
						// Trims the ordered list down to targetCount entries.
						targetsNow.RemoveRange(targetCount,(targetsNow.Count-targetCount));
					}
				}
				break;
		}
		
		return targetsNow;
	}
	#endregion
	#region tower shot effect
	
	void ShotEffect(Vector3 targetPos)
	{
		// The tower ID picks one of two sound effects: one when it divides evenly by 3, the other
		// otherwise. The optional particle is spawned at shotPos, facing the target.
		if(towerID % 3 == 0)
			dfManager.CameraAudio.PlayGameEffect("okidanjeStrele", transform.position);
		else
			dfManager.CameraAudio.PlayGameEffect("okidanjeTopa", transform.position);
		if(shotEffect)
		{
			Vector3 dir=targetPos-shotPos.position;
			Quaternion rotationDir = Quaternion.LookRotation(dir);
			PoolManager.Pools["Particles"].Spawn(shotEffect,shotPos.position,rotationDir);
		}
	}
	#endregion
	#region Hero attack function
	//Funckcija za napad na eksplicitno izabranu lokaciju koju izabrani hero treba da napadne,
	//kao i za uzimanje u obzir targetCount promenljive svake kule.
	public void SelfAttack(Vector3 targetPos)
	{
		// An odd count puts one projectile at the centre point. Each remaining pair is placed
		// symmetrically to its sides. With targetCount 3 and projSpacing 3 there is the centre,
		// one 3 units left and one 3 units right. With 4 there is no centre, and two go on each
		// side at 3 and 6 units.
		int numOfTargets = upgrade.options[upgrade.curLvl].targetCount;
		//Prvo hendlaa sve ostale vrednosti za targetCount
		if(numOfTargets  >= 1 && numOfTargets % 2 != 0)
		{
			//Prvo instanciram projektil koji nastaje na sredini
			InstantiateProjectile(targetPos);
		}
		//Prvo odredi pravub koja je ociglenda od trenutne tacke gde se gadja neprijatelj ka kuli koja je
		//u pitanju
		Vector3 directionFromCenterTargetToTower = (targetPos - transform.position).normalized;
		// Turning the tower-to-target direction 90° about the vertical axis makes the fan lie
		// across the line of fire. Zeroing y afterwards keeps the offsets horizontal.
		directionFromCenterTargetToTower = Quaternion.AngleAxis(-90, Vector3.up)*directionFromCenterTargetToTower;

		directionFromCenterTargetToTower.y = 0;
		if(numOfTargets > 1)
		{
			for(int i=0;i<numOfTargets/2;i++)
			{
				InstantiateProjectile(targetPos + -directionFromCenterTargetToTower*projSpacing*(i+1));
			}
			for(int i=0;i<numOfTargets/2;i++)
			{
				InstantiateProjectile(targetPos + directionFromCenterTargetToTower*projSpacing*(i+1));
			}
		}
		ShotEffect(targetPos);

	}
	#endregion

	public void OnDeath()
	{
		// built is cleared first so that attack loops stop firing. A capturable tower sets it
		// again once it has changed sides.
		built=false;
		if(DfManagerInGame.Human == humanTower)
			dfManager.RemoveTowerToAlive(this);
		else
			dfManager.ai.RemoveTowerToAlive(this);
		// Capture path: the tower moves to the other manager's alive list, swaps tag and side, and
		// swaps its enemy and friend lists. Units that were friends become its targets. It then
		// refills its health and recolours the bar. Because maxHealth is positive, setting
		// HealthBar here does not call OnDeath again.
		if(winningTheTower)
		{
			dfManager.OnCharDied(this.gameObject);
			if(DfManagerInGame.Human == humanTower)
				dfManager.ai.AddTowerToAlive(this);
			else
				dfManager.AddTowerToAlive(this);
			if(transform.tag == "humanTower")
			{
				transform.tag = "orcTower";
				humanTower=false;
			}
			else 
			{
				transform.tag="humanTower";
				humanTower=true;
			}
			built=true;
			List<GameObject> tempSamoUZaMenjanje;
			// The two lists are swapped by reference, so after this each name holds the other
			// side's units.
			tempSamoUZaMenjanje=enemyesInRange;
			enemyesInRange=friendsInRange;
			friendsInRange=tempSamoUZaMenjanje;
			AttackToTower();
			HealthBar=maxHealth;
			if(humanTower)
				progress.ProgressColor = new Color32(0, 255, 255, 255);
			else
				progress.ProgressColor = Color.red;
		}
		else
		{
			transform.collider.enabled = false;
			dfManager.OnCharDied(this.gameObject);
			StopAllCoroutines();
			// Death particles and sound appear only when health actually reached zero. The
			// earthquake path calls OnDeath with health still above zero and skips them.
			if(health<=0)
			{
				if(deathEffect)
				{
					PoolManager.Pools["Particles"].Spawn(deathEffect,transform.position,Quaternion.identity);
				}
				dfManager.CameraAudio.PlayGameEffect("towerDestroyed", transform.position);
			}
			if(townhall)
			{
				// Losing the opposing side's townhall means victory for the player. On level 5,
				// when the orc townhall falls and a golem exists, the AI instead sends the golem
				// at the human home. Losing the player's own townhall sets Victory to false.
				if(DfManagerInGame.Human != humanTower)
				{
					if(DfManagerInGame.gameLevel == 5 && !humanTower)
					{
						dfManager.Defence();
						GolemControl golem = FindObjectOfType(typeof(GolemControl)) as GolemControl;
						if(golem!=null)
						{
							dfManager.ai.StopAllCoroutines();
							dfManager.ai.AttackEnemyHome(dfManager.humanHome);
							dfManager.lblAnouncement.Text = "Look out Golem is comeing! Defend your main tower!";
							dfManager.lblAnouncement.GetComponent<dfTweenFloat>().Play();
							golem.StartGolem();
						}
						else
						{
							dfManager.Victory=true;
						}
					}
					else
					{
						dfManager.Victory=true;
					}
					dfManager.MainTowerDestroyed = true;
				}
				else
				{
					dfManager.Victory = false;
				}
			}
			else
			{
				dfManager.AttackToMainTower(humanTower);
				// When a tower on the player's side falls, it is counted in the AI's towersDestroy
				// tally.
				if(DfManagerInGame.Human == humanTower) dfManager.ai.towersDestroy++;
			}
			DeActivateProgresBar();
			if(transform.gameObject.activeSelf)
			{
				dfManager.OnCharDied(this.gameObject);
				StartCoroutine(DestroyTower());
			}
		}
	}
	public IEnumerator DestroyTower()
	{
		GameObject dust = PoolManager.Pools["Particles"].Spawn(this.DfManager.dustGO, new Vector3(transform.position.x,
					0.4f,transform.position.z), Quaternion.identity);
		// Steps every 0.1 s by Time.deltaTime*10. At 60 fps that is about 0.17 units per step,
		// roughly 1.7 units per second, until the tower passes -2.
		while(transform.position.y>-2f)
		{
			transform.position=Vector3.MoveTowards(transform.position,
				new Vector3(transform.position.x,
					-2.1f,transform.position.z), Time.deltaTime*10);
			yield return new WaitForSeconds(0.1f);
		}
		enemyesInRange = new List<GameObject>();
		if(townhall)
		{
			gameObject.SetActive(false);
		}
		else
		{
			PoolManager.Pools["Towers"].Despawn(this.gameObject);
			if(humanTower)
			{
				// The terrain slot directly under the tower, matched by exactly equal x and z, is
				// made visible and clickable again, and its PositionId is reset to -1 so it can be
				// built on.
				GameObject[] humanTeren = GameObject.FindGameObjectsWithTag("humanTeren");
				foreach(GameObject pozicija in humanTeren)
				{
					if(pozicija.transform.position.x==transform.position.x&&
					   pozicija.transform.position.z==transform.position.z)
					{
					   Debug.Log("Upalio sam teren game object");
						pozicija.GetComponent<BoxCollider>().enabled = true;
						pozicija.GetComponent<MeshRenderer>().enabled = true;
						pozicija.GetComponent<CSlotId>().PositionId = -1;
						break;
					}
				}
			}	
			else
			{
				GameObject[] orcTeren = GameObject.FindGameObjectsWithTag("orcTeren");
				foreach(GameObject pozicija in orcTeren)
				{
					if(pozicija.transform.position.x==transform.position.x&&
					   pozicija.transform.position.z==transform.position.z)
					{
						pozicija.GetComponent<MeshRenderer>().enabled = true;
					    pozicija.GetComponent<BoxCollider>().enabled = true;
						pozicija.GetComponent<CSlotId>().PositionId = -1;
						break;
					}
				}
					
			}
		}
		PoolManager.Pools["Particles"].Despawn(dust);
	}
	public void DeActivateProgresBar()
	{
		// Also unsubscribes every event that TowerStart added. Nulling progress lets TowerStart
		// run again after the tower is spawned from the pool.
		enemyesInRange.Clear();
		dfManager.onDayNight -= DayNightControl;
		dfManager.onCharDied-=CheckIfMyEnemyDead;
		dfManager.onTimeOrAstral-=TimeAstralEvents;
		dfManager.onGameOver-=DeActivateProgresBar;
		if (progress != null)
		{
			progress.IsEnabled = false;
			PoolManager.Pools["ProgressBars"].Despawn(progress.transform.gameObject);
			dfFollowObject follow = progress.transform.gameObject.GetComponent<dfFollowObject>();
			if (follow != null)
			{
				follow.attach = null;
			}
			progress = null;
		}
	}

	#region Can be damaged
	public void Hit(float damage)
	{
		// Hits on a tower that is already dead are ignored, so OnDeath is not triggered twice by
		// damage.
		if(HealthBar<=0)return;
		HealthBar-=damage;
	}
	#endregion

	#region Animations vepor control
	public void ShowEffect()
	{
		shotEffect.SetActive(true);
		// Releases the startShoot lock set in StartShootBar for towers that use shootAnim.
		startShoot = false;
	}
	public void HideEffect()
	{
		shotEffect.SetActive(false);
		shootbar.Value = 0;
		// Fires at currentTarget as AutoAttack last set it.
		InstantiateProjectile (currentTarget);
		ShotEffect (currentTarget.position);
	}
	#endregion
	#region events

	public void TimeAstralEvents(int idEvent,bool changeValue)
	{
		switch(idEvent)
		{
			case 1: //Vetar
				// Events 1 and 2 both switch the range change on or off through the upgrade. Event
				// 3 starts an earthquake on an active tower, and the other ids do nothing.
				if(transform.gameObject.activeSelf)
				{
					if(changeValue)
					{	
						upgrade.RangeChange(true);
					}
					else
					{
						upgrade.RangeChange(false);
					}
				}
				break;
			case 2: //Svetlost
				if(transform.gameObject.activeSelf)
				{
					if(changeValue)
					{
						upgrade.RangeChange(true);
					}
					else
					{
						upgrade.RangeChange(false);
					}
				}
				break;
			case 3: //Zemljotres
				if(transform.gameObject.activeSelf)
				{
					StartCoroutine(StartZemljotres(changeValue));
				}
				break;
			case 4: //Vatra
				break;
			case 5: //Noc
				break;
			case 6: //Dan
				break;
			case 7: //Tama
				break;
			case 8: //Kisa
				break;
		}
	}
	IEnumerator StartZemljotres(bool changeValue)
	{
		if(changeValue)
		{
			// Six ticks, one second apart. Each tick deals 50 damage while health is above 200,
			// and otherwise destroys the tower through OnDeath and exits. Health 400 goes 350,
			// 300, 250, 200, and the fifth tick calls OnDeath. Nothing happens when changeValue is
			// false.
			for(int i=0;i<6;i++)
			{
				yield return new WaitForSeconds(1f);
				if(health>200f)
				{
					Hit(50f);
				}
				else
				{
					OnDeath();
					i=6;
				}
			}
		}
		
	}
	#endregion

	void AttackToTower()
	{
		// After a capture, the units now in enemyesInRange are redirected toward the tower with
		// the other name. If that tower belongs to the other side it becomes their goal; if not,
		// they head for their opponent's home. On Tower1, units that are not generated always go
		// home. Any other tower name redirects no one, but the list is still cleared.
		switch(transform.name)
		{
			case "Tower1":
				Tower mojCilj = FindObjectsOfType(typeof(Tower)).Where(t=>t.name=="Tower2").FirstOrDefault() as Tower;
				 if(mojCilj!=null)
				{
					int count = enemyesInRange.Count;
					for(int i=0;i<count;i++)
					{
						if(enemyesInRange[i].tag=="human")
						{
							HumanCharacter tempMyEnemy = enemyesInRange[i].GetComponent<HumanCharacter>();
							if(mojCilj.humanTower != humanTower)
							{
								if(tempMyEnemy.isGenerate)
								{
									tempMyEnemy.StartControl(mojCilj.transform);
								}
								else
								{
									enemyesInRange[i].GetComponent<HumanCharacter>().StartControl(dfManager.orcHome);
								}
							}
							else
							{
								enemyesInRange[i].GetComponent<HumanCharacter>().StartControl(dfManager.orcHome);
							}
						}
						else if(enemyesInRange[i].tag=="orc")
						{
							OrcCharacter tempMyEnemy = enemyesInRange[i].GetComponent<OrcCharacter>();
							if(mojCilj.humanTower != humanTower)
							{
								if(tempMyEnemy.isGenerate)
								{
									tempMyEnemy.StartControl(mojCilj.transform);
								}
								else
								{
									enemyesInRange[i].GetComponent<OrcCharacter>().StartControl(dfManager.humanHome);
								}
							}
							else
							{
								enemyesInRange[i].GetComponent<OrcCharacter>().StartControl(dfManager.humanHome);
							}
						}
					}
				}
				break;
			case "Tower2":
				Tower mojCilj2 = FindObjectsOfType(typeof(Tower)).Where(t=>t.name=="Tower1").FirstOrDefault() as Tower;
				if(mojCilj2!=null)
				{
					int count = enemyesInRange.Count;
					for(int i=0;i<count;i++)
					{
						if(enemyesInRange[i].tag=="human")
						{
							if(mojCilj2.humanTower != humanTower)
							{
								enemyesInRange[i].GetComponent<HumanCharacter>().StartControlPosition(mojCilj2.transform);
							}
							else
							{
								enemyesInRange[i].GetComponent<HumanCharacter>().StartControl(dfManager.orcHome);
							}
						}
						else if(enemyesInRange[i].tag=="orc")
						{
							if(mojCilj2.humanTower != humanTower)
							{
								enemyesInRange[i].GetComponent<OrcCharacter>().StartControlPosition(mojCilj2.transform);
							}
							else
							{
								enemyesInRange[i].GetComponent<OrcCharacter>().StartControl(dfManager.humanHome);
							}
						}
					}
				}
				break;
		}
		// Clearing the list lets EnemySpoted restart the attack loop when the next enemy arrives.
		enemyesInRange.Clear();
	}
	
	void AttackTarget(Transform target)
	{
		// Sends the target to the manager of the tower's own side: dfManager when humanTower
		// matches DfManagerInGame.Human, otherwise the AI manager.
		if(humanTower)
		{
			if(DfManagerInGame.Human)
			{
				dfManager.AttackOtherTarget(target);
			}
			else
			{
				dfManager.ai.AttackOtherTarget(target);
			}
		}
		else
		{
			if(DfManagerInGame.Human)
			{
				dfManager.ai.AttackOtherTarget(target);
			}
			else
			{
				dfManager.AttackOtherTarget(target);
			}
		}
	}
}
