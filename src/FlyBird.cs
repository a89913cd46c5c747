/*
 * Drives a flying unit, an eagle or a dragon by its tag, that flies toward a finish point, fights
 * the enemies reported to it and deactivates on arrival or death. EnemySpoted fills the enemy list
 * and sets focus. Update steers, climbs when too low and calls Attack when in range. MakeDamage,
 * forwarded from EagleAnim, applies damage, counts kills and picks the next target or resumes
 * flight. Deaths are also counted through the manager's onCharDied event, which is subscribed in
 * OnEnable and removed in OnDisable. targetOnWay is the state these methods share and rewrite.
 */
using UnityEngine;
using System.Collections.Generic;
	
public class FlyBird : MonoBehaviour {

	DfManagerInGame dfManager;
	public float horizontalSpeed=2f;
	/// <summary>
	/// The kill quota is rolled as 2, 3 or 4 in Start and OnEnable, because the integer
	/// Random.Range excludes its upper bound of 5.
	/// </summary>
	private int enemiesToKill=1;
	private int enemiesKilled = 0;
	/// <summary>
	/// Update starts a climb at or below this height; the climb ends 2 units above it, at 3.1.
	/// </summary>
	private float lowestHeight=1.1f;
	private float health=150f;
	private float myDamage=180f;
    private Transform finishPos;
    private Transform targetOnWay;
    private bool inFocus = false;
	private bool human=true;
	/// <summary>
	/// This stays true while a flying enemy is the target. It makes ResetTarget keep that target
	/// instead of the finish point, and it lets the climbing branch attack.
	/// </summary>
	private bool beastSpoted=false;
	GameObject tempPos;
	bool up=false;
	/// <summary>
	/// True while flying; false while hovering to attack, where Update only turns to face the
	/// target.
	/// </summary>
	bool inMove=true;
    private List<GameObject> enemyes = new List<GameObject>();

	private BirdColliderSmall smallCollider;
	private BirdCollider birdCollider;
    public Animation anim;
    public AnimationClip flyAnim;
    public AnimationClip dieAnim;
    public AnimationClip defenseAnim;
    public AnimationClip attackAnim;
    public Transform head;
	CameraAudio cAudio;
    public ParticleSystem dragonBreath;
	
	
	public float Health{
		get{
			return health;
		}
		set{
			health=value;
			}
	}
	
	void Start()
    {

		birdCollider=transform.GetChild(0).FindChild("colliderLarge").GetComponent<BirdCollider>();
        smallCollider = transform.GetChild(0).FindChild("colliderSmall").GetComponent<BirdColliderSmall>();

		tempPos= new GameObject();
		tempPos.name="tempPos";
		
		cAudio=FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
		
		if(transform.tag=="eagle")
		{
			human=true;
			finishPos=GameObject.Find("EagleFinish").transform;
		}
		else 
		{
			human=false;
			finishPos=GameObject.Find("DragonFinish").transform;
			dragonBreath.Stop();
		}
		targetOnWay=finishPos;
        anim.Play(defenseAnim.name);
        transform.LookAt(targetOnWay);
		// OnEnable runs before Start and also rolls this value, so the roll here replaces the
		// first one.
		enemiesToKill = Random.Range(2, 5);
		
	
    }
	//called when one enemy dies
    private void Enemydied(GameObject deadEnemy)
    {
        // Handler for the manager's onCharDied event. Only the death of the current target counts
        // toward the quota, and the follow-up matches the kill branch of MakeDamage.
        if (enemyes.Contains(deadEnemy))
        {
            enemyes.Remove(deadEnemy);
                if (targetOnWay == deadEnemy.transform)
                {
                    enemiesKilled++;
                    if (enemiesKilled >= enemiesToKill)
                    {
                        ResetTarget();
                        inFocus = false;
                        inMove = true;
                        Fly();
                    }
                    else
                    {
                        GameObject enemyTemp = smallCollider.GetRandomInRange(targetOnWay.gameObject);
                        if (enemyTemp != null)
                        {
                            targetOnWay = enemyTemp.transform;
                            Attack(targetOnWay);
                        }
                        else
                        {
                            GameObject spottedEnemy = birdCollider.GetRandomInRange(targetOnWay.gameObject);
                            if (spottedEnemy != null)
                            {
                                inFocus = false;
                                targetOnWay = spottedEnemy.transform;
                                anim.Play(defenseAnim.name);
                                transform.LookAt(targetOnWay);
                                Fly();
                            }
                            else
                            {
                                ResetTarget();
                                inFocus = false;
                                inMove = true;
                                Fly();
                            }
                        }
                    }

                }
        }
    }

    public void Attack(Transform enemy)
    {
        // Stopping movement here hands Update to its hover branch, which keeps facing the target
        // until Fly resumes flight.
        targetOnWay = enemy;
		if(!human)
		{
			dragonBreath.Play();
	cAudio.PlayGameEffect("Zmaj napad",cAudio.gameObject.transform.position);
		}
        anim.Play(attackAnim.name);
        inMove = false;
    }

    public void Fly()
    {
		// This uses the object name rather than the human flag, so only instantiated dragon clones
		// stop their breath here.
		if(gameObject.name.Contains("Dragon(Clone)"))
		{
		dragonBreath.Stop();
		}
        anim.Play(flyAnim.name);
        inMove = true;
    }

  
    void Update()
    {
        if (inMove)
        {
			if(!up)
			{
				if(transform.position.y<=lowestHeight)
				GoUpperLevel();
				if(Vector3.Distance(transform.position,finishPos.position)<=1.2f)
				{
					gameObject.SetActive(false);
				}
				var direction = (targetOnWay.position - transform.position).normalized;
				
				var lookRotation = Quaternion.LookRotation(direction);
				transform.rotation = Quaternion.Slerp(transform.rotation,lookRotation,Time.deltaTime*0.5f);
				
				transform.position+=transform.forward*Time.deltaTime*horizontalSpeed;
			
				if (inFocus)
				{
					// SortEnemyes runs only once the current target is within 1.5 units, and it
					// may swap targetOnWay before Attack uses it.
					if (Vector3.Distance(transform.position, targetOnWay.position) <= 1.5f&& SortEnemyes())
					{
						
						Attack(targetOnWay);
					}
					
					
					// Slerp clamps its factor to 1, so once Time.time passes 0.01 the head snaps
					// fully toward the target each frame.
					head.rotation = Quaternion.Slerp(head.rotation, lookRotation, Time.time * 100);
				}
			}
			else
			{
				if(transform.position.y>=(lowestHeight+2))
				up=false;
	
					if(beastSpoted && Vector3.Distance(transform.position, targetOnWay.position) <= 1.5f&& SortEnemyes())
					{
						Attack(targetOnWay);
					}
				
				var direction = (tempPos.transform.position - transform.position).normalized;
				var lookRotation = Quaternion.LookRotation(direction);
				// It turns ten times faster than in normal flight and moves at 1.3 times the
				// speed, heading for tempPos at height 7.
				transform.rotation = Quaternion.Slerp(transform.rotation,lookRotation,Time.deltaTime*5);
				transform.position+=transform.forward*Time.deltaTime*horizontalSpeed*1.3f;	
			}
        }

        else
        {
		
			var direction = (targetOnWay.position - transform.position).normalized;
			var lookRotation = Quaternion.LookRotation(direction);
			// The factor Time.time*2 reaches 1 after half a second of play, so from then on the
			// body faces the target fully every frame.
			transform.rotation = Quaternion.Slerp(transform.rotation,lookRotation,Time.time*2);
			head.rotation = Quaternion.Slerp(head.rotation, lookRotation, Time.time*100);	
		}
		
    }
	
	public void MakeDamage()
	{
		// This starts as true, so a target whose tag or component matches none of the cases below
		// counts as a kill.
		bool killed=true;

		if(human)
		{
			if (targetOnWay != null)
			{
		
				if (targetOnWay.tag == "orc")
				{
					OrcCharacter enemy = targetOnWay.GetComponent<OrcCharacter>();
					if (enemy != null)
					{
						enemy.Hit(myDamage);
						if (enemy.HealthBar > 0)
						killed=false;
					}
					else
					{
						GolemCharacter enemyGolem = targetOnWay.GetComponent<GolemCharacter>();
						if (enemyGolem != null)
						{
							enemyGolem.Hit(myDamage);
							if (enemyGolem.HealthBar > 0)
							killed=false;
						}
					}
				}
				else if (targetOnWay.tag == "dragon")
				{
					FlyBird enemyDragon = targetOnWay.GetComponent<FlyBird>();
					if (enemyDragon != null)
					{
						enemyDragon.Hit(myDamage, transform);
						// A dead flying enemy clears beastSpoted, so ResetTarget can fall back to
						// the finish point.
						if (enemyDragon.Health > 0)
							killed = false;
						else
							beastSpoted = false;
					}
				}
			}
		}
		else if(targetOnWay.tag=="human")
		{
			if (targetOnWay.GetComponent<HumanCharacter>()!=null)
			{
				
				HumanCharacter enemy = targetOnWay.GetComponent<HumanCharacter>();
				if (enemy != null)
				{
					enemy.Hit(myDamage);
					if (enemy.HealthBar > 0)
					killed=false;
				}
			}
                dragonBreath.Stop();
		}
		else if (targetOnWay.tag == "eagle")
		{
                
			FlyBird enemyEagle = targetOnWay.GetComponent<FlyBird>();
			if (enemyEagle != null)
			{
				enemyEagle.Hit(myDamage, transform);
				if (targetOnWay.GetComponent<FlyBird>().Health > 0)
					killed = false;
				else
					beastSpoted = false;
			}
		}
		if(killed)
		{
		
			// Example: with a quota of 3, the third kill makes enemiesKilled 3 and the bird
			// returns to flight. Earlier kills look for another enemy, first in the small
			// collider's range, then in the large one's.
			enemiesKilled++;
			if(enemiesKilled>=enemiesToKill)
			{
				ResetTarget();
				inFocus = false;
				inMove = true;
				Fly();
			}
			else
			{
			
				GameObject enemyTemp = smallCollider.GetRandomInRange(targetOnWay.gameObject);
			
				if (enemyTemp != null)
				{
					targetOnWay = enemyTemp.transform;
					Attack(targetOnWay);
				}
				else
				{

					GameObject spottedEnemy = birdCollider.GetRandomInRange(targetOnWay.gameObject);
					if (spottedEnemy != null)
					{
						inFocus = false;
						targetOnWay = spottedEnemy.transform;
						// An enemy found only in the large range is approached in flight rather
						// than attacked at once, and inFocus stays cleared until EnemySpoted sets
						// it again.
						anim.Play(defenseAnim.name);
						transform.LookAt(targetOnWay);
						Fly();
					}
					else
					{
						ResetTarget();
						inFocus = false;
						inMove = true;
						Fly();
					}
				}
			}
		}
		else
		{
			Attack(targetOnWay);
		}
	}
	/// <summary>
	/// Returns true when the attack should start. The first flying enemy in the list decides the
	/// result at once: it becomes the target, and the result is whether it is closer than 1.5
	/// units. Otherwise the nearest ground enemy becomes the target and the result is true. Null
	/// entries are pruned from the list.
	/// </summary>
	private bool SortEnemyes()
	{

        bool end = false;
        // Ground enemies 100 units or farther away never become closest, yet the result is still
        // true if the list is not empty.
        float closestDistance = 100;
   
		GameObject closest=null;
		// The loop iterates a copy, so removing destroyed entries does not change the list being
		// enumerated.
		foreach(GameObject enemyCharacter in new List<GameObject>(enemyes))
		{
			if(enemyCharacter==null)
				enemyes.Remove(enemyCharacter);
			
			else
			{
	
				float distance=Vector3.Distance(transform.position,enemyCharacter.transform.position);
				if(enemyCharacter.tag!="dragon" && enemyCharacter.tag!="eagle")
				{
					if (distance < closestDistance)
					 {
						closestDistance = distance;
						closest = enemyCharacter;
					}
				}
				else
				{
					targetOnWay=enemyCharacter.transform;
					if (distance < 1.5f)
					{
	
						return true;
					}
					else
					{
						return false;
					}
				}
			}
		}
		if(enemyes.Count>0)
		{
			end=true;
			if(closest!=null)
			targetOnWay=closest.transform;
		}
		return end;
	}
	public void EnemySpoted(Transform enemy)
	{

		if (enemiesKilled < enemiesToKill)
		{

			if (enemy.tag == "dragon" || enemy.tag == "eagle")
			{
				targetOnWay = enemy;
				beastSpoted = true;
			}
			inFocus = true;
			// A ground enemy becomes the target only while no flying enemy is; every spotted enemy
			// joins the list for SortEnemyes.
			if (!beastSpoted)
				targetOnWay = enemy;
			enemyes.Add(enemy.gameObject);
		}
	}

	public void ResetTarget()
	{
		if(!beastSpoted)
		targetOnWay =finishPos;
	}
	void GoUpperLevel()
	{
		up=true;
		// The x and z terms cancel, so tempPos sits above the finish point at height 7; a finish
		// at (10, 0, -4) gives (10, 7, -4).
		tempPos.transform.position=new Vector3(transform.position.x+finishPos.position.x-transform.position.x,7f,transform.position.z+finishPos.position.z-transform.position.z);
	}
	public void Hit(float damage, Transform hitingMe)
	{
		Health-=damage;
		targetOnWay=hitingMe;
		if(Health<=0)
		{
			
			gameObject.SetActive(false);
		}
	}
	public void KillMe()
	{
		Health=0;
		gameObject.SetActive(false);
	}
	void OnEnable()
	{

		enemiesToKill = Random.Range(2, 5);

		enemiesKilled = 0;
		
		// OnEnable runs before Start on first activation, so the manager may not have been found
		// yet.
		if(dfManager==null)
		{
			dfManager=FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
		}
			// The side follows the tag, as in Start, so a pooled dragon re-enabled stays a dragon.
			human = transform.tag == "eagle";
	
		dfManager.isAITrumpetActive=true;
		// This pairs with the removal in OnDisable, so a pooled bird that is disabled and enabled
		// again holds one subscription.
		dfManager.onCharDied+=Enemydied;
		
	}
	void OnDisable()
	{
		if(dfManager==null)
		{
			dfManager=FindObjectOfType(typeof(DfManagerInGame)) as DfManagerInGame;
		}
		if(dfManager!=null)
		{
			dfManager.isAITrumpetActive=false;
			
			dfManager.onCharDied-=Enemydied;
		}
		
	}
}
